/*
 * Builds the page from XAML and gives it a new AuthenticationPageViewModel of its own, not one
 * from the locator.
 */
using Bellenex.Core.ViewModels;
using Bellenex.XForm.Controls;

namespace Bellenex.XForm.Views
{
    public partial class AuthenticationPage : ExtContentPage
    {
        public AuthenticationPage()
        {
            InitializeComponent();

            BindingContext = new AuthenticationPageViewModel();
        }
    }
}
