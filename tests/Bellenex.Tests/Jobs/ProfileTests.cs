/*
 * Opens the signed-in user's profile page from menu entry 1 and drives ProfilPageViewModel through
 * profile saving, password change, language change and the panel links. Run performs an action on
 * the UI thread and waits for idle. It returns the last alert only if a new one appeared, so null
 * means the step raised no alert. Outcomes are checked in App.Settings, in the user stored by
 * ILoginService, in Phone's toasts and alerts, and by signing in again with a separate ApiClient
 * against session.Api, which proves the change reached the server. Tests that switch to French
 * restore English in finally, so later tests start in English.
 */
using System;
using System.Globalization;
using System.Linq;
using AndroidStandIn;
using Bellenex.Core.Services;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.Controls;
using Bellenex.XForm.Views;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Jobs
{
    /// <summary>
    /// The profile page of a signed-in user, opened from the menu.
    /// </summary>
    public class ProfileTests
    {
        private static ProfilPage OpenProfile()
        {
            AppSession.SignIn();
            AppSession.OpenMenuEntry(1);
            return (ProfilPage)AppSession.Shown;
        }

        private static string Run(Action action)
        {
            // Alerts are counted before the action, so older alerts are never mistaken for a
            // result of this step.
            var alerts = Phone.Alerts.Count;
            Phone.Invoke(action);
            Phone.RunUntilIdle();
            return Phone.Alerts.Count > alerts ? AppSession.LastAlert : null;
        }

        [Fact]
        public void SaveProfile_OnTheSecondVisit_UpdatesTheServerTheSettingsAndTheStoredAccountWithOneToast()
        {
            using (var session = new AppSession().Launch())
            {
                var page = OpenProfile();
                // Visiting another entry and coming back yields the same page instance. Its view
                // model therefore carries over between visits.
                AppSession.OpenMenuEntry(2);
                AppSession.OpenMenuEntry(1);
                Assert.Same(page, AppSession.Shown);
                var profile = (ProfilPageViewModel)page.BindingContext;
                // The seeded account starts as Jane Doe in English.
                Assert.Equal(("Jane", "Doe", "English"), (profile.FirstName, profile.LastName, profile.Language));

                var alert = Run(() =>
                {
                    profile.FirstName = "Janet";
                    // Saving requires the current password. After the save the field is checked to
                    // be empty again.
                    profile.Password = AppSession.Password;
                    profile.SaveCommand.Execute(null);
                });

                // A successful save raises no alert. It updates the settings and the stored user,
                // and shows exactly one toast.
                Assert.Null(alert);
                Assert.Equal("Janet", App.Settings.User.FirstName);
                Assert.Equal("Janet", ServiceLocator.Current.GetInstance<ILoginService>().GetUser().FirstName);
                Assert.Equal(AppResources.ProfilPage_ProfilOnSaved_SaveProfile, Phone.Toasts.Single(toast => toast.Shown).Text);
                Assert.Empty(profile.Password);
                // A fresh client signs in with the unchanged password and gets the new first name
                // back from the server.
                var signedIn = new ApiClient(new Uri(session.Api.BaseUrl)).Users.AuthenticateAsync(new AuthenticateParameters
                {
                    AssistantId = App.Settings.AssistantId, Email = AppSession.Email, Passkey = AppSession.Password
                }).Result;
                Assert.Equal("Janet", signedIn.Value.FirstName);
            }
        }

        [Fact]
        public void SaveProfile_WithoutPasswordRefusedOrOffline_TellsTheUser()
        {
            using (new AppSession().Launch())
            {
                var profile = (ProfilPageViewModel)OpenProfile().BindingContext;
                profile.LastName = "Smith";

                // Checks follow a fixed order. An empty password fails locally; a wrong password
                // gets CheckSettings from the server; going offline also ends in CheckSettings.
                Assert.Equal(AppResources.ProfilPageViewModel_Save_PasswordEmpty, Run(() => profile.SaveCommand.Execute(null)));
                profile.Password = "wrong";
                Assert.Equal(AppResources.CheckSettings, Run(() => profile.SaveCommand.Execute(null)));
                Phone.NetworkConnected = null;
                Assert.Equal(AppResources.CheckSettings, Run(() => profile.SaveCommand.Execute(null)));

                // Offline, the save raises two alerts: first the connection problem, then
                // CheckSettings. So the connection alert is the one before last.
                Assert.Equal("Problème de connexion", Phone.Alerts[Phone.Alerts.Count - 2].Title);
                // None of the three failed saves touched the stored last name.
                Assert.Equal("Doe", App.Settings.User.LastName);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void SaveProfile_InTheOtherLanguage_SetsItAndRestarts()
        {
            using (new AppSession().Launch())
            {
                var profile = (ProfilPageViewModel)OpenProfile().BindingContext;
                try
                {
                    var alert = Run(() =>
                    {
                        // "Français" is the display name that is picked. It switches AppResources
                        // to "fr" and is stored on the user as "French".
                        profile.Language = "Français";
                        profile.Password = AppSession.Password;
                        profile.SaveCommand.Execute(null);
                    });

                    Assert.Equal("fr", AppResources.Culture.Name);
                    Assert.Equal(AppResources.ProfilPageViewModel_ChangeLanguage, alert);
                    Assert.Equal("French", App.Settings.User.PreferedLanguage);
                    // After the language-change alert, no activity is left open, which is how the
                    // app restarts.
                    Assert.Empty(Phone.Activities);
                }
                finally
                {
                    // Restores English whether or not the asserts passed, so later tests do not
                    // run in French.
                    ServiceLocator.Current.GetInstance<ILocalizationService>().SetLocale(new CultureInfo("en"));
                }
            }
        }

        [Fact]
        public void ChangePassword_ChecksEachFieldInOrderThenAsksTheServer()
        {
            using (var session = new AppSession().Launch())
            {
                var profile = (ProfilPageViewModel)OpenProfile().BindingContext;
                // Sets all three fields, then runs the command, and returns the alert raised if
                // there was one.
                string Change(string oldPassword, string newPassword, string confirmation) => Run(() =>
                {
                    profile.OldPassword = oldPassword;
                    profile.NewPassword = newPassword;
                    profile.ConfirmNewPassword = confirmation;
                    profile.ChangePasswordCommand.Execute(null);
                });

                // Validation stops at the first failing field in this order: old password empty,
                // new password empty, confirmation empty, then new password and confirmation
                // differing. Only after that is the server asked. There a wrong old password, or
                // no network, ends in CheckSettings.
                Assert.Equal(AppResources.ChangePassword_OldPasswordEmpty, Change("", "", ""));
                Assert.Equal(AppResources.ChangePassword_NewPasswordEmpty, Change("a", "", ""));
                Assert.Equal(AppResources.ChangePassword_NewPasswordConfirmationEmpty, Change("a", "b", ""));
                Assert.Equal(AppResources.ChangePassword_NewPasswordMatch, Change("a", "b", "c"));
                Assert.Equal(AppResources.CheckSettings, Change("wrong", "Changed456?", "Changed456?"));
                Phone.NetworkConnected = null;
                Assert.Equal(AppResources.CheckSettings, Change(AppSession.Password, "Changed456?", "Changed456?"));
                Phone.NetworkConnected = true;
                // With the network back and the right old password, the change goes through with
                // no alert.
                Assert.Null(Change(AppSession.Password, "Changed456?", "Changed456?"));

                // A successful change clears all three fields and shows exactly one toast.
                Assert.Equal(new[] { "", "", "" }, new[] { profile.OldPassword, profile.NewPassword, profile.ConfirmNewPassword });
                Assert.Equal(AppResources.ProfilPage_ProfilOnSaved_ChangePassword, Phone.Toasts.Single(toast => toast.Shown).Text);
                var signedIn = new ApiClient(new Uri(session.Api.BaseUrl)).Users.AuthenticateAsync(new AuthenticateParameters
                {
                    AssistantId = App.Settings.AssistantId, Email = AppSession.Email, Passkey = "Changed456?"
                }).Result;
                // The server now accepts the new password, so the change was stored there and not
                // only locally.
                Assert.True(signedIn.IsSuccess);
            }
        }

        [Fact]
        public void Links_TurnBetweenTheProfileAndThePasswordPanels()
        {
            using (new AppSession().Launch())
            {
                var page = OpenProfile();
                var edit = page.FindByName<StackLayout>("EditProfilePanel");
                var password = page.FindByName<StackLayout>("ChangePasswordPanel");
                // Taps the single link label inside a panel through its only tap recognizer. Run
                // waits for idle, so any turn has finished when the state is read.
                void Click(StackLayout panel) => Run(() =>
                    ((TapGestureRecognizer)panel.Children.OfType<ExtLinkLabel>().Single().GestureRecognizers.Single()).Command.Execute(null));
                // At first the edit panel is shown unturned and the password panel is hidden.
                Assert.Equal((true, 0.0, false), (edit.IsVisible, edit.RotationY, password.IsVisible));

                Click(edit);
                // The edit panel's link hides it and shows the password panel, with RotationY back
                // at 0.
                Assert.Equal((false, true, 0.0), (edit.IsVisible, password.IsVisible, password.RotationY));

                Click(password);
                // The password panel's link brings back the original state.
                Assert.Equal((true, 0.0, false), (edit.IsVisible, edit.RotationY, password.IsVisible));
            }
        }
    }
}
