/*
 * The page binds Email and SendResetLinkCommand. The command checks the address, posts it with the
 * assistant id from settings through DataServiceUser, and ends with one of three dialogs: empty
 * address, link sent, or link not sent.
 */
using System.Windows.Input;
using Bellenex.XForm;
using GalaSoft.MvvmLight.Command;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms.Internals;

namespace Bellenex.Core.ViewModels
{
    /// <summary>
    /// Asks the server to e-mail a password reset link to the address typed.
    /// </summary>
    public sealed class PasswordForgottenPageViewModel : ViewModelBaseExt
    {
        private string _email;

        [Preserve]
        public PasswordForgottenPageViewModel()
        {
            // The command is disabled while IsLoading is true, so a second tap cannot post a
            // second request while the first is pending.
            SendResetLinkCommand = new RelayCommand(SendResetLink, () => CanExecute);
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value) return;
                _email = value;
                RaisePropertyChanged();
            }
        }

        public ICommand SendResetLinkCommand { get; }

        internal async void SendResetLink()
        {
            // Null and "" stop here without a request; a whitespace-only address passes and is
            // sent as typed.
            if (string.IsNullOrEmpty(Email))
            {
                await ServiceDialog.ShowMessage(AppResources.PasswordForgotten_EmailEmpty, AppResources.Error);
                return;
            }

            // Setting IsLoading also raises CanExecute, which disables the command until the call
            // below returns.
            IsLoading = true;
            var result = await DataServiceUser.SendResetLink(new SendResetLinkParameters
            {
                AssistantId = App.Settings.AssistantId,
                ContactType = ContactType.EMAIL,
                Contact = Email
            });
            IsLoading = false;

            // A null result counts as a failure like IsSuccess false, so offline and error
            // statuses both show the not-sent message.
            if (result != null && result.IsSuccess)
            {
                await ServiceDialog.ShowMessage(AppResources.PasswordForgotten_LinkSent, AppResources.PasswordForgottenPage_Title);
            }
            else
            {
                await ServiceDialog.ShowMessage(AppResources.PasswordForgotten_LinkNotSent, AppResources.Error);
            }
        }
    }
}
