/*
 * Builds the cell from its XAML, where its layout and bindings are defined.
 */
using Xamarin.Forms;

namespace Bellenex.XForm.DataTemplates
{
    public partial class IncomingMessageSimpleTextTemplate : ViewCell
    {
        public IncomingMessageSimpleTextTemplate()
        {
            InitializeComponent();
        }
    }
}
