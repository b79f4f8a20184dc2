// Stand-in for the Xamarin.Forms Android platform assembly: Forms.Init / Forms.Context,
// ExportRendererAttribute, FormsApplicationActivity (LoadApplication; OnStart/OnResume/OnPause forwarded
// to the Forms application), ViewRenderer<,> with the Entry, Editor and WebView renderers, FormsEditText,
// ElementChangedEventArgs<T> and ColorExtensions.ToAndroid. The Forms wiring is in AndroidStandIn.FormsPlatform.
using System;
using AndroidStandIn;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static global::Android.Content.Context Context { get; internal set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            FormsPlatform.Init();
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : global::Android.App.Activity
    {
        Xamarin.Forms.Application _application;
        bool _started, _asleep;

        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.SetCurrentApplication(application);
            FormsPlatform.Attach(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!_started && _application != null)
            {
                _started = true;
                _application.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_asleep)
            {
                _asleep = false;
                _application.SendResume();
            }
        }

        protected override void OnPause()
        {
            if (_application != null)
            {
                _asleep = true;
                _application.SendSleep();
            }
            base.OnPause();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class ViewRenderer<TView, TNativeView> : IRenderer where TView : View where TNativeView : global::Android.Views.View
    {
        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        /// <summary>
        /// Being internal and abstract, this keeps classes in other assemblies from deriving from
        /// ViewRenderer&lt;,&gt; directly, though they can still extend EntryRenderer,
        /// EditorRenderer or WebViewRenderer. Xamarin.Forms lets custom renderers derive from
        /// ViewRenderer&lt;,&gt; itself.
        /// </summary>
        internal abstract TNativeView CreateNativeControl(global::Android.Content.Context context);

        /// <summary>Creates the native control on first use, then raises OnElementChanged.</summary>
        public void SetElement(TView element)
        {
            var oldElement = Element;
            Element = element;
            if (Control == null)
            {
                Control = CreateNativeControl(Forms.Context);
            }
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }

        void IRenderer.SetElement(VisualElement element) => SetElement((TView)element);

        global::Android.Views.View IRenderer.NativeView => Control;
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        /// <summary>
        /// The constructor is internal here, while Xamarin.Forms makes it public, so other
        /// assemblies can neither create nor subclass a FormsEditText.
        /// </summary>
        internal FormsEditText(global::Android.Content.Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        internal override FormsEditText CreateNativeControl(global::Android.Content.Context context) => new FormsEditText(context);
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        internal override FormsEditText CreateNativeControl(global::Android.Content.Context context) => new FormsEditText(context);
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        internal override global::Android.Webkit.WebView CreateNativeControl(global::Android.Content.Context context) => new global::Android.Webkit.WebView(context);
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((byte)(byte.MaxValue * self.A) << 24 | (byte)(byte.MaxValue * self.R) << 16 | (byte)(byte.MaxValue * self.G) << 8 | (byte)(byte.MaxValue * self.B));
    }
}
