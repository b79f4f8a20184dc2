using System;
using System.Globalization;
using System.Linq;
using Android.Views;
using AndroidStandIn;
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
        private static readonly Guid UserId = new Guid("6b1e2f47-3c8a-4d95-a0e7-52f9c4d81b36");

        private static ILoginService LoginService => ServiceLocator.Current.GetInstance<ILoginService>();

        private static void Tap(MenuPage menu, int entry)
        {
            Phone.Invoke(() => menu.FindByName<ListView>("MenuList").NotifyRowTapped(entry, null));
            Phone.RunUntilIdle();
        }

        [Fact]
        public void SignIn_StoresTheUserSetsTheLanguageAndOpensTheMainPage()
        {
            using (var session = new AppSession())
            {
                new ApiClient(new Uri(session.Api.BaseUrl)).Users.UpdateUserAsync(new UpdateUserParameters
                {
                    AssistantId = App.Settings.AssistantId, UserId = UserId, Password = AppSession.Password, Language = "French"
                }).Wait();
                session.Launch();
                try
                {
                    AppSession.SignIn();

                    Assert.Equal(UserId, App.Settings.UserId);
                    Assert.Equal(AppSession.Email, App.Settings.User.Email);
                    Assert.Equal(new DateTime(2024, 1, 15, 9, 30, 0), App.Settings.DateRemoteConfig.ToUniversalTime());
                    Assert.Equal(UserId, LoginService.GetUser().UserId);
                    Assert.Equal("fr", CultureInfo.CurrentUICulture.Name);
                    Assert.IsType<MasterDetailPage>(AppSession.MainPage);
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
                foreach (var (email, password) in new[] { (AppSession.Email, "wrong"), ("nobody@example.com", AppSession.Password), (null, null) })
                {
                    AppSession.SignIn(email, password);

                    Assert.Equal(AppResources.AuthenticationPageViewModel_AuthenticationAction_Error, AppSession.LastAlert);
                    Assert.Equal(AppResources.RequiredAttention, Phone.Alerts.Last().Title);
                    Assert.False(((AuthenticationPageViewModel)page.BindingContext).IsLoading);
                    Assert.Same(page, AppSession.Shown);
                }
                Assert.Equal(3, Phone.Alerts.Count);
                Assert.Null(LoginService.GetUser());
            }
        }

        [Fact]
        public void PasswordForgotten_SendsTheLinkForTheAddressTyped()
        {
            using (var session = new AppSession().Launch())
            {
                Phone.Invoke(() => ((AuthenticationPageViewModel)AppSession.Shown.BindingContext).CmdResetPassword.Execute(null));
                Phone.RunUntilIdle();
                var viewModel = (PasswordForgottenPageViewModel)Assert.IsType<PasswordForgottenPage>(AppSession.Shown).BindingContext;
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

                Assert.Equal(2, App.Settings.RemoteConfigs.Count);
                Assert.Equal("Feedback", menu.ToolbarItems.Single().Text);
                Assert.IsType<NewsPage>(AppSession.Shown);

                Phone.PressKey(Keycode.Menu);
                Phone.RunUntilIdle();
                Assert.True(main.IsPresented);
                Tap(menu, 2);
                Assert.IsType<HelpPage>(AppSession.Shown);
                Assert.False(main.IsPresented);
                Phone.PressKey(Keycode.Menu);
                Phone.PressKey(Keycode.Menu);
                Phone.RunUntilIdle();
                Assert.False(main.IsPresented);
            }
        }

        [Fact]
        public void Restart_WithTheStoredAccount_GoesStraightToTheMainPage()
        {
            using (var session = new AppSession().Launch())
            {
                AppSession.SignIn();

                session.Kill().Launch();

                Assert.IsType<MasterDetailPage>(AppSession.MainPage);
                Assert.Equal(AppSession.Email, App.Settings.User.Email);
            }
        }

        [Fact]
        public void Logout_ForgetsTheAccountAndTheNextStartAsksToSignIn()
        {
            using (var session = new AppSession().Launch())
            {
                AppSession.SignIn();
                Tap((MenuPage)((MasterDetailPage)AppSession.MainPage).Master, 1);

                Phone.Invoke(() => ((ProfilPageViewModel)Assert.IsType<ProfilPage>(AppSession.Shown).BindingContext).LogoutCommand.Execute(null));
                Phone.RunUntilIdle();

                Assert.Empty(Phone.Activities);
                Assert.Null(LoginService.GetUser());
                Assert.Null(App.Settings.User);
                Assert.Equal(Guid.Empty, App.Settings.UserId);
                session.Kill().Launch();
                Assert.IsType<AuthenticationPage>(AppSession.Shown);
            }
        }
    }
}
