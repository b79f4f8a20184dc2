/*
 * Renders ExtWebView on Android with a WebView client that routes non-file links to
 * Device.OpenUri. Once a page finishes, the client copies the content height to the element's
 * HeightRequest and reports it through RaiseHeightChanged. The client is installed only when the
 * new element is an ExtWebView.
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
using Android.Webkit;

[assembly: ExportRenderer(typeof(ExtWebView), typeof(ExtWebViewRenderer))]
namespace Bellenex.XForm.Droid.Renderers
{
    public class ExtWebViewRenderer : WebViewRenderer
    {
        private ExtWebView extWebView = null;
        private global::Android.Webkit.WebView webView;

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
                        
            extWebView = e.NewElement as ExtWebView;
            webView = Control;

            if (extWebView != null)
            {
                webView.SetWebViewClient(new ExtendedWebViewClient(extWebView));
            }
        }

        class ExtendedWebViewClient : global::Android.Webkit.WebViewClient
        {
            private readonly ExtWebView extWebView;

            public ExtendedWebViewClient(ExtWebView extWebView)
            {
                this.extWebView = extWebView;
            }

            public override bool ShouldOverrideUrlLoading(global::Android.Webkit.WebView view, string url)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    // Returning true after handing the URL off stops the WebView from navigating
                    // itself; empty URLs and those starting with "file" get the default behaviour.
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
                    // Polls while ContentHeight is still 0. With i starting at 10 and tested
                    // before the decrement, the body runs at most ten times, about one second of
                    // 100 ms waits.
                    while (view.ContentHeight == 0 && i-- > 0)
                    {
                        await Task.Delay(100);
                    }

                    extWebView.HeightRequest = view.ContentHeight;
                    // Raised after HeightRequest is set, so listeners see the new height already
                    // applied.
                    extWebView.RaiseHeightChanged(view.ContentHeight);
                }

                base.OnPageFinished(view, url);
            }
        }
    }
}
