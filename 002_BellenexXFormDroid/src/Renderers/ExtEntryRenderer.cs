/*
 * Android renderer for ExtEntry that, on first attach, applies a non-default background colour,
 * greys the hint text when a placeholder is set, and records the element's RemoveBorder setting.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Bellenex.XForm.Controls;
using Bellenex.XForm.Droid.Renderers;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Android.Text;
using Android.Views;

[assembly: ExportRenderer(typeof(ExtEntry), typeof(ExtEntryRenderer))]
namespace Bellenex.XForm.Droid.Renderers
{
    public class ExtEntryRenderer : EntryRenderer
    {
        private bool RemoveBorder { get; set; }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            var oldElement = e.OldElement;
            var element = Element as ExtEntry;

            // The cast to ExtEntry must succeed; plain Entry elements, a detach, or a renderer
            // reused for another element leave the control unchanged.
            if (oldElement != null || element == null || Control == null)
                return;

            if (Element.BackgroundColor != Color.Default)
            {
                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
            }
            if (!string.IsNullOrEmpty(Element.Placeholder))
            {
                Control.SetHintTextColor(Color.Gray.ToAndroid());
            }

            RemoveBorder = element.RemoveBorder;
        }
    }
}
