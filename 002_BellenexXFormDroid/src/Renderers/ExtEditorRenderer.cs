/*
 * Android renderer for ExtEditor that copies its background colour, placeholder text and colour,
 * and read-only flag onto the native edit control when an element is first attached.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Bellenex.XForm.Controls;
using Bellenex.XForm.Droid.Renderers;

[assembly: ExportRenderer(typeof(ExtEditor), typeof(ExtEditorRenderer))]
namespace Bellenex.XForm.Droid.Renderers
{
    public class ExtEditorRenderer : EditorRenderer
    {

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);


            var oldElement = e.OldElement;
            // Styling applies only on a first attach, not when the renderer is reused for another
            // element, and only once both the element and the native control exist.
            if (oldElement != null || Element == null || Control == null)
                return;

            if (Element.BackgroundColor != Color.Default)
            {
                Control.SetBackgroundColor(Element.BackgroundColor.ToAndroid());
            }

            var element = e.NewElement as ExtEditor;
            
            if (!string.IsNullOrEmpty(element?.Placeholder))
            {
                Control.Hint = element.Placeholder;
                Control.SetHintTextColor(element.PlaceholderColor.ToAndroid());                
            }

            if (element?.IsReadOnly ?? false)
            {
                Control.Enabled = false;
            }
        }
    }
}
