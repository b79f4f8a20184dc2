/*
 * Drives the app from launch through sign-in, password reset, the main menu, a process restart and
 * logout. At each step the tests check what the app stores and shows. Server state that the app
 * should find is prepared first with a direct ApiClient against session.Api, for example setting
 * the user's language to French before Launch. MenuTitles reads the menu ListView's items and
 * compares them with French to tell which language the UI came up in. Tests that end in French
 * restore English in finally.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Views;
using AndroidStandIn;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.Views;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Jobs
{
    /// <summary>
    /// Sign in, password forgotten, loading and menu, restart and logout, from the launcher.
    /// </summary>
    public class SignInTests
    {
        /// <summary>
        /// This is the id of the account that AppSession.SignIn signs in with.
        /// </summary>
        private static readonly Guid UserId = new Guid("6b1e2f47-3c8a-4d95-a0e7-52f9c4d81b36");

        /// <summary>
        /// The service is resolved again on every access, so after a relaunch it reflects the
        /// registration in effect at that moment.
        /// </summary>
        private static ILoginService LoginService => ServiceLocator.Current.GetInstance<ILoginService>();

        /// <summary>
        /// The French titles listed in menu order. Their positions match the indices passed to
        /// OpenMenuEntry.
        /// </summary>
        private static readonly string[] French = { "Actualités", "Profil", "Aide", "Avis", "Service client" };

        /// <summary>
        /// The titles of the main page's menu.
        /// </summary>
        private static string[] MenuTitles => ((MenuPage)((MasterDetailPage)AppSession.MainPage).Master)
            .FindByName<ListView>("MenuList").ItemsSource.Cast<MenuPageItem>().Select(item => item.Title).ToArray();

        /// <summary>
        /// Updates the user's language directly on the server, which needs the account's password.
        /// Wait blocks until the update is done, so a Launch that follows sees it.
        /// </summary>
        private static void SetLanguage(AppSession session, string language)
        {
            new ApiClient(new Uri(session.Api.BaseUrl)).Users.UpdateUserAsync(new UpdateUserParameters
            {
                AssistantId = App.Settings.AssistantId, UserId = UserId, Password = AppSession.Password, Language = language
            }).Wait();
        }

        [Fact]
        public void SignIn_StoresTheUserSetsTheLanguageAndOpensTheMainPage()
        {
            using (var session = new AppSession())
            {
                // The language is set before Launch, so sign-in receives French from the server.
                SetLanguage(session, "French");
                session.Launch();
                try
                {
                    AppSession.SignIn();

                    Assert.Equal(UserId, App.Settings.UserId);
                    Assert.Equal(AppSession.Email, App.Settings.User.Email);
                    // The remote config timestamp returned at sign-in is compared in UTC, so the
                    // device's time zone does not affect the result.
                    Assert.Equal(new DateTime(2024, 1, 15, 9, 30, 0), App.Settings.DateRemoteConfig.ToUniversalTime());
                    Assert.Equal(UserId, LoginService.GetUser().UserId);
                    // French menu titles show that the server's language was applied during
                    // sign-in.
                    Assert.Equal(French, MenuTitles);
                }
                finally
                {
                    ServiceLocator.Current.GetInstance<ILocalizationService>().SetLocale(new CultureInfo("en"));
                }
            }
        }

        [Fact]
        public void SignIn_Refused_ShowsTheErrorAndStaysOnThePage()
        {
            using (new AppSession().Launch())
            {
                var page = AppSession.Shown;

                // A wrong password raises the error alert titled RequiredAttention. It clears
                // IsLoading, keeps the same page, and stores no user.
                AppSession.SignIn(AppSession.Email, "wrong");

                Assert.Equal(AppResources.AuthenticationPageViewModel_AuthenticationAction_Error, AppSession.LastAlert);
                Assert.Equal(AppResources.RequiredAttention, Phone.Alerts.Single().Title);
                Assert.False(((AuthenticationPageViewModel)page.BindingContext).IsLoading);
                Assert.Same(page, AppSession.Shown);
                Assert.Null(LoginService.GetUser());
            }
        }

        [Fact]
        public void PasswordForgotten_SendsTheLinkForTheAddressTyped()
        {
            using (var session = new AppSession().Launch())
            {
                // The reset command on the authentication view model opens PasswordForgottenPage.
                Phone.Invoke(() => ((AuthenticationPageViewModel)AppSession.Shown.BindingContext).CmdResetPassword.Execute(null));
                Phone.RunUntilIdle();
                var viewModel = (PasswordForgottenPageViewModel)Assert.IsType<PasswordForgottenPage>(AppSession.Shown).BindingContext;
                // Each attempt raises exactly one alert, so LastAlert is that attempt's result.
                string Send(string email)
                {
                    Phone.Invoke(() =>
                    {
                        viewModel.Email = email;
                        viewModel.SendResetLinkCommand.Execute(null);
                    });
                    Phone.RunUntilIdle();
                    return AppSession.LastAlert;
                }

                // An empty email is refused locally. An unknown address gets LinkNotSent. Only the
                // known address gets LinkSent and is recorded by the server.
                Assert.Equal(AppResources.PasswordForgotten_EmailEmpty, Send(""));
                Assert.Equal(AppResources.PasswordForgotten_LinkNotSent, Send("nobody@example.com"));
                Assert.Equal(AppResources.PasswordForgotten_LinkSent, Send(AppSession.Email));
                Assert.Equal(new[] { AppSession.Email }, session.Api.ResetLinksSentTo);
            }
        }

        [Fact]
        public void MainPage_LoadsTheConfigsAndOpensTheMenuEntries()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();
                var main = (MasterDetailPage)AppSession.MainPage;
                var menu = Assert.IsType<MenuPage>(main.Master);

                // Sign-in loads two remote configs. The feedback toolbar item and the news page as
                // the first detail page follow from them.
                Assert.Equal(2, App.Settings.RemoteConfigs.Count);
                Assert.Equal("Feedback", menu.ToolbarItems.Single().Text);
                Assert.IsType<NewsPage>(AppSession.Shown);

                // The Menu key opens the drawer, and opening an entry closes it again. Two presses
                // in a row leave it closed.
                Phone.PressKey(Keycode.Menu);
                Phone.RunUntilIdle();
                Assert.True(main.IsPresented);
                AppSession.OpenMenuEntry(2);
                Assert.IsType<HelpPage>(AppSession.Shown);
                Assert.False(main.IsPresented);
                Phone.PressKey(Keycode.Menu);
                Phone.PressKey(Keycode.Menu);
                Phone.RunUntilIdle();
                Assert.False(main.IsPresented);
            }
        }

        [Fact]
        public void Restart_WithTheStoredAccount_GoesStraightToTheMainPageInItsLanguage()
        {
            using (var session = new AppSession())
            {
                SetLanguage(session, "French");
                session.Launch();
                try
                {
                    AppSession.SignIn();
                    // Killing the session ends the process state. The next two lines reset the
                    // culture as a new process would start.
                    session.Kill();
                    // A new process starts in the device's language.
                    CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en");
                    // Clearing AppResources.Culture keeps the relaunch from inheriting French.
                    // French titles after the relaunch must then come from the stored account.
                    AppResources.Culture = null;

                    session.Launch();

                    Assert.Equal(AppSession.Email, App.Settings.User.Email);
                    Assert.Equal(French, MenuTitles);
                }
                finally
                {
                    ServiceLocator.Current.GetInstance<ILocalizationService>().SetLocale(new CultureInfo("en"));
                }
            }
        }

        [Fact]
        public void Logout_ForgetsTheAccountAndTheNextStartSignsInAnotherOneWithItsOwnProfile()
        {
            using (var session = new AppSession().Launch())
            {
                // A second account is registered on the server so that it can sign in after
                // logout.
                const string email = "john.roe@example.com", password = "Other456!";
                new ApiClient(new Uri(session.Api.BaseUrl)).Users.RegisterUserAsync(new RegisterUserParameters
                {
                    AssistantId = App.Settings.AssistantId, Email = email, Password = password
                }).Wait();
                AppSession.SignIn();
                // The earlier App's demand collection is kept so it can be compared after the
                // relaunch.
                var earlierDemands = App.Locator.PersonnalAssistance.Demands;
                AppSession.OpenMenuEntry(1);

                // Logout closes every activity and forgets the stored user. It also empties the
                // settings' user and sets UserId to Guid.Empty.
                Phone.Invoke(() => ((ProfilPageViewModel)Assert.IsType<ProfilPage>(AppSession.Shown).BindingContext).LogoutCommand.Execute(null));
                Phone.RunUntilIdle();

                Assert.Empty(Phone.Activities);
                Assert.Null(LoginService.GetUser());
                Assert.Null(App.Settings.User);
                Assert.Equal(Guid.Empty, App.Settings.UserId);

                // The process lives on: the launcher icon starts a new activity and a new App.
                Phone.Launch();
                Phone.RunUntilIdle();
                Assert.IsType<AuthenticationPage>(AppSession.Shown);
                AppSession.SignIn(email, password);
                AppSession.OpenMenuEntry(1);
                var profile = (ProfilPageViewModel)AppSession.Shown.BindingContext;
                // The new account shows its own email and no first name, so nothing from the
                // earlier account carries over.
                Assert.Equal((email, null), (profile.Email, profile.FirstName));
                Phone.Invoke(() =>
                {
                    profile.FirstName = "John";
                    profile.Password = password;
                    profile.SaveCommand.Execute(null);
                });
                Phone.RunUntilIdle();

                // Saving the new account's profile with its own password raises no alert and
                // updates the stored user.
                Assert.Empty(Phone.Alerts);
                Assert.Equal(AppResources.ProfilPage_ProfilOnSaved_SaveProfile, Phone.Toasts.Single(toast => toast.Shown).Text);
                Assert.Equal("John", LoginService.GetUser().FirstName);
                Assert.NotEmpty(Phone.Activities);
                // The earlier App's demand list no longer follows the pushes.
                Phone.DeliverGcmMessage("/topics/user", new Dictionary<string, string> { ["message"] = "Booked", ["ids"] = "c7d4a9e2-81f3-4b6c-9a05-e3b2f6d4c871" });
                Phone.RunUntilIdle();
                Assert.Single(App.Locator.PersonnalAssistance.Demands);
                Assert.Empty(earlierDemands);
            }
        }
    }
}
