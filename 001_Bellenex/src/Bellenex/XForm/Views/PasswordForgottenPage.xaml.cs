/*
 * Loads the password-recovery page's XAML and binds it to its view model.
 */
using Bellenex.Core.ViewModels;
using Xamarin.Forms;

namespace Bellenex.XForm.Views
{
    public partial class PasswordForgottenPage : Controls.ExtContentPage, Core.Views.IPasswordForgottenPage
    {
        [Xamarin.Forms.Internals.Preserve]
        public PasswordForgottenPage()
        {
            InitializeComponent();

            // Each page builds its own view model, so no state is shared between page instances.
            BindingContext = new PasswordForgottenPageViewModel();
        }
    }
}
