/*
 * Backs the profile screen. It copies the stored user's fields into local state, lets the user
 * edit them, and sends changes to the user data service. Any profile field edit sets HasChanges,
 * which enables SaveCommand, and the three password fields re-query ChangePasswordCommand.
 * SaveProfile updates the server first, then the local App.Settings.User copy and the stored
 * account, and may switch the locale, which ends in a restart. Both operations report success
 * through the Saved event with the operation's name.
 */
using System;
using System.Collections.Generic;
using Bellenex.Core.Services;
using Bellenex.XForm;
using GalaSoft.MvvmLight.Ioc;
using GALVANIX.VirtualAssistant.Api.Parameters;
using CommonServiceLocator;
using Prism.Commands;
using System.Globalization;
using GalaSoft.MvvmLight;
using Xamarin.Forms.Internals;
using GALVANIX.VirtualAssistant.Api.Models;

namespace Bellenex.Core.ViewModels
{
    public sealed class ProfilPageViewModel : ViewModelBaseExt
    {
        [Preserve]
        public ProfilPageViewModel()
        {
            // SaveCommand's and ChangePasswordCommand's predicates are re-evaluated by the setters
            // that affect them.
            ChangePasswordCommand = new DelegateCommand(ChangePassword, CanChangePassword);
            SaveCommand = new DelegateCommand(SaveProfile, () => HasChanges);
            LogoutCommand = new DelegateCommand(Logout, IsLoggedIn);

            // The backing fields are set directly so that loading the user does not set
            // HasChanges, and Save starts disabled. App.Settings.User is read without a null
            // check, so a user must be loaded before construction.
            _email = App.Settings.User.Email;
            _firstName = App.Settings.User.FirstName;
            _lastName = App.Settings.User.LastName;
            _phoneNumber = App.Settings.User.PhoneNumber1;
            
            // Any culture whose name starts with "fr", such as "fr-CA", selects index 0
            // "Français", and every other culture selects index 1 "English".
            if(CurrentCulture.Name.StartsWith("fr"))
                _language = Languages[0];
            else
                _language = Languages[1];
        }

        public DelegateCommand LogoutCommand { get; }

        private string _password;

        /// <summary>
        /// SaveProfile requires this to be non-empty and sends it with UpdateUser. Setting it
        /// leaves HasChanges alone, so typing it alone never enables Save.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (_password == value) return;
                _password = value;
                RaisePropertyChanged();
            }
        }

        public DelegateCommand SaveCommand { get; }

        private bool IsLoggedIn()
        {
            return App.Settings.User != null;
        }
        /// <summary>
        /// The service logout runs only when the service reports a user, but local settings are
        /// cleared either way. Changed then becomes true, which a later SaveProfile also reads.
        /// </summary>
        private void Logout()
        {
            var login = SimpleIoc.Default.GetInstance<ILoginService>();

            if (login.GetUser() != null)
            {
                login.Logout();
            }

            App.Settings.Clean();
            Changed = true;
        }

        private bool _hasChanges;

        /// <summary>
        /// This is the only thing that changes SaveCommand's CanExecute. Nothing in this class sets
        /// it back to false, so Save stays enabled after a successful save.
        /// </summary>
        public bool HasChanges
        {
            get { return _hasChanges; }
            set
            {
                if (_hasChanges == value) return;
                _hasChanges = value;
                RaisePropertyChanged();
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        private string _email;

        /// <summary>
        /// Like the other profile field setters, this marks HasChanges only on a real change, so
        /// assigning the same string again leaves Save as it was.
        /// </summary>
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value) return;
                _email = value;
                RaisePropertyChanged();
                HasChanges = true;
            }
        }

        private string _firstName;
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                if (_firstName == value) return;
                _firstName = value;
                RaisePropertyChanged();
                HasChanges = true;
            }
        }

        private string _lastName;
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                if (_lastName == value) return;
                _lastName = value;
                RaisePropertyChanged();
                HasChanges = true;
            }
        }

        private string _phoneNumber;
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                if (_phoneNumber == value) return;
                _phoneNumber = value;
                RaisePropertyChanged();
                HasChanges = true;
            }
        }

        private string _language;

        /// <summary>
        /// Holds the chosen Languages entry, which SaveProfile maps to the language name it sends
        /// to the server.
        /// </summary>
        public string Language
        {
            get { return _language; }
            set
            {
                if (_language == value) return;
                _language = value;
                RaisePropertyChanged();
                HasChanges = true;
            }
        }

        public DelegateCommand ChangePasswordCommand { get; }
        private string _oldPassword;

        /// <summary>
        /// All three password setters re-query ChangePasswordCommand, so the button follows
        /// CanChangePassword as the user types.
        /// </summary>
        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                if (_oldPassword == value) return;
                _oldPassword = value;
                RaisePropertyChanged();
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }
        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (_newPassword == value) return;
                _newPassword = value;
                RaisePropertyChanged();
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }

        private string _confirmNewPassword;

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set
            {
                if (_confirmNewPassword == value) return;
                _confirmNewPassword = value;
                RaisePropertyChanged();
                ChangePasswordCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Only checks that the three fields are filled. A mismatch between the new and confirmed
        /// passwords still enables the button, and ChangePassword reports it.
        /// </summary>
        private bool CanChangePassword()
        {
            if (string.IsNullOrEmpty(OldPassword))
                return false;
            if (string.IsNullOrEmpty(NewPassword))
                return false;
            if (string.IsNullOrEmpty(ConfirmNewPassword))
                return false;

            return true;
        }

        /// <summary>
        /// Repeats the emptiness checks because the method can also be called directly, then
        /// requires the new password and its confirmation to match. Each failure shows its own
        /// message and returns before IsLoading is set.
        /// </summary>
        internal async void ChangePassword()
        {
            if (string.IsNullOrEmpty(OldPassword))
            {
                await ServiceDialog.ShowMessage(AppResources.ChangePassword_OldPasswordEmpty, AppResources.Error);
                return;
            }

            if (string.IsNullOrEmpty(NewPassword))
            {
                await ServiceDialog.ShowMessage(AppResources.ChangePassword_NewPasswordEmpty, AppResources.Error);
                return;
            }

            if (string.IsNullOrEmpty(ConfirmNewPassword))
            {
                await ServiceDialog.ShowMessage(AppResources.ChangePassword_NewPasswordConfirmationEmpty, AppResources.Error);
                return;
            }

            if (NewPassword != ConfirmNewPassword)
            {
                await ServiceDialog.ShowMessage(AppResources.ChangePassword_NewPasswordMatch, AppResources.Error);
                return;
            }

            // Set only after validation passes, and cleared at the end whatever the service
            // returns.
            IsLoading = true;
            
            var result = await DataServiceUser.ChangePassword(new ChangePasswordParameters
            {
                CredentialType = CredentialType.USERNAME_PASSWORD,
                OldPassword = OldPassword,
                NewPassword = NewPassword,
                AssistantId = App.Settings.AssistantId,
                UserId = App.Settings.UserId
            });

            // A failed call and a refusal from the server show the same message; offline, the
            // result is null.
            if (result == null || !result.IsSuccess)
            {
                await ServiceDialog.ShowMessage(AppResources.CheckSettings, AppResources.Error);
            }
            else if (!result.Value)
            {
                await ServiceDialog.ShowMessage(AppResources.CheckSettings, AppResources.Error);
            }
            else
            {
                // Clearing through the properties re-queries the command, so the button turns off
                // again with the now empty fields.
                OldPassword = string.Empty;
                NewPassword = string.Empty;
                ConfirmNewPassword = string.Empty;
                Saved?.Invoke("ChangePassword");
            }

            IsLoading = false;
        }

        /// <summary>
        /// Order: check the password, update the server, switch the locale if needed, update and
        /// persist the local user, then either restart or raise Saved.
        /// </summary>
        internal async void SaveProfile()
        {
            if (string.IsNullOrEmpty(Password))
            {
                await ServiceDialog.ShowMessage(AppResources.ProfilPageViewModel_Save_PasswordEmpty, AppResources.Error);
                return;
            }
            
            IsLoading = true;
            // Maps the displayed name to the value sent to the server: "Français" becomes
            // "French", "English" stays as it is, and any "-1" is removed.
            var preferedLanguage = Language
                .Replace("Français", "French")
                .Replace("-1", "");

            var result = await DataServiceUser.UpdateUser(new UpdateUserParameters
            {
                UserId = App.Settings.User.UserId,
                AssistantId = App.Settings.AssistantId,
                CredentialType = CredentialType.USERNAME_PASSWORD,
                Email = Email,
                FirstName = FirstName,
                LastName = LastName,
                PhoneNumber = PhoneNumber,
                Password = Password,
                Language = preferedLanguage
            });

            // As in ChangePassword, a failed call and a missing Value both end in the same message
            // and leave the local data unchanged.
            if (result == null || !result.IsSuccess)
            {
                await ServiceDialog.ShowMessage(AppResources.CheckSettings, AppResources.Error);
            }
            else if (result.Value == null)
            {
                await ServiceDialog.ShowMessage(AppResources.CheckSettings, AppResources.Error);
            }
            else
            {
                // The locale changes only when the language differs from the stored one and the UI
                // culture does not match it yet. Example: stored "English", UI in "en-US", and the
                // user picks "Français". "French" differs from the stored value and the culture is
                // not French, so the locale becomes "fr" and Changed takes SetLocale's result.
                if (App.Settings.User.PreferedLanguage != preferedLanguage)
                {
                    if (preferedLanguage == "French")
                    {
                        if (!CurrentCulture.Name.StartsWith("fr"))
                        {
                            Changed =  LocalizationService.SetLocale(new CultureInfo("fr"));
                        }
                    }
                    else
                    {
                        if (CurrentCulture.Name.StartsWith("fr"))
                        {
                            Changed = LocalizationService.SetLocale(new CultureInfo("en"));
                        }
                    }
                }
                // The local copy is updated only after the server accepts the change, and is then
                // saved through the login service.
                App.Settings.User.Email = Email;
                App.Settings.User.FirstName = FirstName;
                App.Settings.User.LastName = LastName;
                App.Settings.User.PhoneNumber1 = PhoneNumber;
                if(preferedLanguage != "-1")
                    App.Settings.User.PreferedLanguage = preferedLanguage;
                else
                    App.Settings.User.PreferedLanguage = null;

                var login = ServiceLocator.Current.GetInstance<ILoginService>();
                login.SaveAccount(App.Settings.User);
                // Cleared so that the next save needs the password entered again.
                Password = string.Empty;

                // The dialog is awaited before Restart so the user sees it, and on this path Saved
                // is not raised.
                if (Changed)
                {
                    await ServiceDialog.ShowMessage(AppResources.ProfilPageViewModel_ChangeLanguage, AppResources.RequiredAttention);
                    LoginService.Restart();
                }
                else
                {
                    Saved?.Invoke("SaveProfile");
                }
            }

            IsLoading = false;
        }

        /// <summary>
        /// Raised with "ChangePassword" or "SaveProfile" after that operation succeeds, except when
        /// SaveProfile restarts.
        /// </summary>
        public event Action<string> Saved;

        /// <summary>
        /// Set by Logout and by a locale switch. Nothing in this class resets it, so once it is
        /// true a later successful save takes the restart path.
        /// </summary>
        public bool Changed { get; set; }
        /// <summary>
        /// The order matters: the constructor uses index 0 for French and index 1 for English, and
        /// SaveProfile looks for the exact text "Français".
        /// </summary>
        public List<string> Languages { get; } = new List<string>
        {
            "Français",
            "English"
        };
    }
}
