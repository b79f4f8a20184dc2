/*
 * Builds the view from its XAML, where its layout and bindings are defined.
 */
using Xamarin.Forms;

namespace Bellenex.XForm.Views.DataTemplates
{
    public partial class AttachmentsImageTemplate : ContentView
    {
        public AttachmentsImageTemplate()
        {
            InitializeComponent();
        }
    }
}
