/*
 * Renders ExtLabelForHtml through an Android WebView. Its client sends non-file links to
 * Device.OpenUri and, after a page loads, sizes the Forms element to the page's content height. A
 * new client is installed each time the renderer gets a non-null element.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Text;
using Android.Views;
using Bellenex.XForm.Controls;
using Bellenex.XForm.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ALabel = Android.Widget.TextView;

[assembly: ExportRenderer(typeof(ExtLabelForHtml), typeof(ExtLabelForHtmlRenderer))]
namespace Bellenex.XForm.Droid.Renderers
{

    public class ExtLabelForHtmlRenderer : WebViewRenderer
    {
        private WebView extWebView = null;
        private global::Android.Webkit.WebView webView;

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            extWebView = e.NewElement;
            webView = Control;

            if (extWebView != null)
            {
                webView.SetWebViewClient(new ExtendedWebViewClient(extWebView));
            }
        }

        class ExtendedWebViewClient : global::Android.Webkit.WebViewClient
        {
            private readonly WebView extWebView;

            public ExtendedWebViewClient(WebView extWebView)
            {
                this.extWebView = extWebView;
            }

            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string url)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    // Any URL not starting with "file" is handed off, and true is returned so the
                    // WebView does not navigate itself; local file URLs keep the default handling.
                    if (!url.StartsWith("file"))
                    {
                        Device.OpenUri(new Uri(url));
                        return true;
                    }
                }
                return base.ShouldOverrideUrlLoading(view, url);
            }

            public override async void OnPageFinished(global::Android.Webkit.WebView view, string url)
            {
                if (extWebView != null)
                {
                    int i = 10;
                    // ContentHeight can still be 0 right after load. Because i starts at 10 and is
                    // tested before the decrement, the loop waits at most ten 100 ms delays, about
                    // one second, before using whatever height is there, possibly 0.
                    while (view.ContentHeight == 0 && i-- > 0)
                    {
                        await Task.Delay(100);
                    }

                    extWebView.HeightRequest = view.ContentHeight;
                }

                base.OnPageFinished(view, url);
            }
        }
    }
}
