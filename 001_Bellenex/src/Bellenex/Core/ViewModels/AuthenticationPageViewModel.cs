/*
 * Drives a login screen: Login and Password are bound fields, and two commands either sign the
 * user in or open the password-forgotten page. Signing in sends the credentials and the assistant
 * id from app settings to the user data service. On an authorized result, it stores the user in
 * settings, saves the account through the login service, sets the culture from the user's
 * preferred language and makes a loading page the app's root page. Any other outcome shows an
 * error dialog. IsLoading stops a second sign-in from starting while one is still running.
 */
using System;
using GalaSoft.MvvmLight;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using Bellenex.Core.Services;
using Xamarin.Forms;
using Bellenex.Core.Views;
using Bellenex.Core.Models;
using Bellenex.Core.Extensions;
using Bellenex.XForm.Views;
using System.Threading.Tasks;

namespace Bellenex.Core.ViewModels
{
    public sealed class AuthenticationPageViewModel : ViewModelBaseExt
    {
        private string login;
        public string Login
        {
            get { return login; }
            set
            {
                // Notifying only on a real change means writing back the same value raises no
                // event.
                if (login != value)
                {
                    login = value;
                    RaisePropertyChanged(() => Login);
                }
            }
        }

        private string password;
        public string Password
        {
            get { return password; }
            set
            {
                if (password != value)
                {
                    password = value;
                    RaisePropertyChanged(() => Password);
                }
            }
        }

        private RelayCommand cmdAuthentication;
        public ICommand CmdAuthentication
        {
            get
            {
                // The command is built on first access and then reused, and it is enabled through
                // the inherited CanExecute.
                return cmdAuthentication ?? (cmdAuthentication = new RelayCommand(AuthenticationAction, () => CanExecute));
            }
        }

        private RelayCommand cmdResetPassword;
        public ICommand CmdResetPassword
        {
            get
            {
                return cmdResetPassword ?? (cmdResetPassword = new RelayCommand(ResetPasswordAction, () => CanExecute));
            }
        }

        [Xamarin.Forms.Internals.Preserve]
        public AuthenticationPageViewModel()
        {
        }

        public override void InitializeViewModel()
        {
        }

        private async void ResetPasswordAction()
        {
            await ServiceNavigation.PushAsync<IPasswordForgottenPage>(null, false);
        }

        private async void AuthenticationAction()
        {
            // A second tap while a request is pending returns here, because this async void
            // handler has already set IsLoading.
            if (IsLoading)
                return;
            IsLoading = true;

            var assistantId = XForm.App.Settings.AssistantId;
            var result = await DataServiceUser.Authenticate(new GALVANIX.VirtualAssistant.Api.Parameters.AuthenticateParameters
            {
                Email = Login,
                Passkey = Password,
                CredentialType = GALVANIX.VirtualAssistant.Api.Parameters.CredentialType.USERNAME_PASSWORD,
                AssistantId = assistantId
            });
            // IsLoading is cleared before the result is checked, so the failure path also lets the
            // user try again.
            IsLoading = false;
            // Every level must be non-null and authorized, so a null result, a failed call or an
            // unauthorized user all lead to the error dialog.
            if (result != null && result.IsSuccess && result.Value != null && result.Value.IsAuthorized)
            {
                XForm.App.Settings.UserId = result.Value.UserId;
                // Settings.User must be set before SetLocale runs, because SetLocale reads the
                // preferred language from it.
                XForm.App.Settings.User = result.Value;

                var serviceLogin = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILoginService>();
                serviceLogin.SaveAccount(result.Value);

                XForm.App.Settings.DateRemoteConfig = result.Value.CreationDate;
                SetLocale();
                await NavigateToSuccessPage();
            }
            else await ServiceDialog.ShowMessage(XForm.AppResources.AuthenticationPageViewModel_AuthenticationAction_Error, XForm.AppResources.RequiredAttention);
        }

        private void SetLocale()
        {
            // A null or empty preferred language leaves the current locale as it is.
            if (XForm.App.Settings.User.PreferedLanguage.IsNullOrEmpty()) { return; }
            System.Globalization.CultureInfo locale;
            switch (XForm.App.Settings.User.PreferedLanguage)
            {
                // Only the exact string "French" selects "fr". Any other non-empty value, such as
                // "German", falls through to "en".
                case "French": locale = new System.Globalization.CultureInfo("fr"); break;
                default: locale = new System.Globalization.CultureInfo("en"); break;
            }
            CommonServiceLocator.ServiceLocator.Current.GetInstance<ILocalizationService>().SetLocale(locale);
        }

        public async Task NavigateToSuccessPage()
        {
            // Replacing MainPage makes the loading page the new root, so the login page is not
            // kept underneath it to go back to.
            Xamarin.Forms.Application.Current.MainPage = new LoadingPage(XForm.App.Current.DependencyRegistrator);
        }
    }
}
