// Stand-in for Mono.Android's Android.Views (ContextThemeWrapper, View, Window, the menu and key types),
// Android.Widget (Toast, recorded by AndroidStandIn.Phone; TextView, EditText), Android.Webkit (WebView,
// WebViewClient) and Android.Text (IEditable, Html.ITagHandler).
using Android.Content;
using Android.Content.Res;
using AndroidStandIn;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        Resources.Theme _theme;

        public override Resources.Theme Theme => _theme ?? base.Theme;

        internal void ApplyTheme(int resid)
        {
            _theme = new Resources.Theme(Resources);
            OnApplyThemeResource(_theme, resid, true);
        }

        protected virtual void OnApplyThemeResource(Resources.Theme theme, int resid, bool first)
        {
            if (resid != 0)
            {
                theme.ApplyStyle(resid);
            }
        }
    }

    public class View : Java.Lang.Object
    {
        internal View(Context context)
        {
            Context = context;
        }

        internal Context Context { get; }
        internal Graphics.Color? BackgroundColor;
        public bool Enabled { get; set; } = true;
        public void SetBackgroundColor(Graphics.Color color) => BackgroundColor = color;
    }

    public interface IMenuItem { }

    public enum Keycode { Menu = 82 }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(bool down, Keycode keyCode)
        {
            Down = down;
            KeyCode = keyCode;
        }

        internal bool Down { get; }
        internal Keycode KeyCode { get; }
    }

    public class Window : Java.Lang.Object
    {
        readonly Context _context;
        View _content;

        internal Window(Context context)
        {
            _context = context;
        }

        // No view of the stand-in ever takes input focus.
        public View CurrentFocus => null;

        // The decor, with its content frame, is installed on first use, as a phone window does.
        internal View Content => _content ??= new View(_context);
    }
}

namespace Android.Widget
{
    public enum ToastLength { Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly ToastRecord _record;

        Toast(ToastRecord record)
        {
            _record = record;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            if (!Phone.HasLooper)
            {
                throw new Java.Lang.RuntimeException("A toast needs a thread that runs a looper");
            }
            var record = new ToastRecord(text);
            Phone.Add(Phone.ToastList, record);
            return new Toast(record);
        }

        public void Show() => _record.Shown = true;
    }

    public class TextView : Views.View
    {
        internal TextView(Context context) : base(context) { }
        internal Graphics.Color? HintTextColor;

        public string Hint { get; set; }

        public void SetHintTextColor(Graphics.Color color) => HintTextColor = color;
    }

    public class EditText : TextView
    {
        internal EditText(Context context) : base(context) { }
    }
}

namespace Android.Webkit
{
    public class WebView : Views.View
    {
        internal WebView(Context context) : base(context) { }
        /// <summary>
        /// Without a client set, this stub uses a default WebViewClient whose
        /// ShouldOverrideUrlLoading answers false, so every URL stays in the view, while Android,
        /// with no client set, asks the activity manager to pick a handler for the URL.
        /// </summary>
        internal WebViewClient Client { get; private set; } = new WebViewClient();

        public int ContentHeight { get; internal set; }

        public void SetWebViewClient(WebViewClient client) => Client = client;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
    }
}

namespace Android.Text
{
    public interface IEditable
    {
        IEditable Append(string text);
    }

    public static class Html
    {

        public interface ITagHandler
        {
            void HandleTag(bool opening, string tag, IEditable output, Org.Xml.Sax.IXMLReader xmlReader);
        }
    }
}
