/*
 * Signs in through AppSession and drives the master-detail menu. The tests cover the pages opened
 * by entry index, the client service list built from remote configs, and the toolbar feedback item
 * with its storage permission flow. UI actions go through Phone.Invoke and are followed by
 * Phone.RunUntilIdle, so that queued work finishes before the asserts. Whether feedback was sent
 * is read from the call log in Phone.Calls. Permission outcomes are read from PermissionRequests
 * and Snackbars.
 */
using System.Linq;
using Android;
using AndroidStandIn;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.Views;
using GALVANIX.VirtualAssistant.Api.Models;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Jobs
{
    /// <summary>
    /// The pages of the menu, the client service entries and the menu's feedback item.
    /// </summary>
    public class MenuPagesTests
    {
        /// <summary>
        /// The menu is the Master of the MasterDetailPage that sign-in makes the main page. The
        /// cast throws if sign-in did not reach that page.
        /// </summary>
        private static MenuPage SignIn()
        {
            AppSession.SignIn();
            return (MenuPage)((MasterDetailPage)AppSession.MainPage).Master;
        }

        /// <summary>
        /// Opens a menu entry by index and returns the text of the page's content. The double cast
        /// works only for pages whose Content is a Label.
        /// </summary>
        private static string Open(int entry)
        {
            AppSession.OpenMenuEntry(entry);
            return ((Label)((ContentPage)AppSession.Shown).Content).Text;
        }

        private static void SendFeedback(MenuPage menu)
        {
            // The menu is expected to carry exactly one toolbar item, the feedback item. Its
            // command runs on the UI thread.
            Phone.Invoke(() => menu.ToolbarItems.Single().Command.Execute(null));
            Phone.RunUntilIdle();
        }

        /// <summary>
        /// Feedback counts as shown only when the call log holds both the screenshot call, matched
        /// exactly, and a call that opens the feedback activity, matched by prefix.
        /// </summary>
        private static bool FeedbackShown => Phone.Calls.Contains("HockeyApp.FeedbackManager.TakeScreenshot(MainActivity, saved)")
            && Phone.Calls.Any(call => call.StartsWith("HockeyApp.FeedbackManager.ShowFeedbackActivity"));

        [Fact]
        public void HelpNewsAndFeedbackPages_ShowTheirContent()
        {
            using (new AppSession().Launch())
            {
                SignIn();

                // Entry 0 is the news page, 2 the help page and 3 the feedback page. The news
                // page's view model is exposed through ViewModel, while the feedback page's is its
                // BindingContext.
                Assert.Equal(AppResources.NewsPage_Text, Open(0));
                Assert.IsType<NewsPageViewModel>(((NewsPage)AppSession.Shown).ViewModel);
                Assert.Equal(AppResources.HelpPage_Text, Open(2));
                Assert.Equal(AppResources.FeedBackPage_Text, Open(3));
                Assert.IsType<FeedBackPageViewModel>(AppSession.Shown.BindingContext);
            }
        }

        [Fact]
        public void ClientService_ListsItsConfigEntriesAndOpensThePageTapped()
        {
            using (new AppSession().Launch())
            {
                SignIn();
                AppSession.OpenMenuEntry(4);
                var entries = Assert.IsType<ClientServicePage>(AppSession.Shown).FindByName<ListView>("EntryList");

                // The list holds page names in the order of the remote config. Row 1 is
                // "HelpPage", so tapping it opens HelpPage. The client service page stays at the
                // root of the navigation stack, as its title shows.
                Assert.Equal(new[] { "NewsPage", "HelpPage", "FeedBackPage" }, entries.ItemsSource.Cast<RemoteConfigValue>().Select(entry => entry.Value));
                Phone.Invoke(() => entries.NotifyRowTapped(1, null));
                Phone.RunUntilIdle();

                Assert.IsType<HelpPage>(AppSession.Shown);
                Assert.Equal(AppResources.ClientServicePage_Title, AppSession.Shown.Navigation.NavigationStack[0].Title);
            }
        }

        [Fact]
        public void Menu_WithoutTheFeedbackAndClientServiceConfigs_HasNoFeedbackItemAndAnEmptyClientService()
        {
            using (new AppSession().Launch())
            {
                SignIn();
                // The configs are cleared after sign-in, and a new MenuPage is then built on the
                // UI thread. This shows that the feedback item and the entry list come from the
                // configs present when each page is built.
                App.Settings.RemoteConfigs.Clear();

                var menu = Phone.Invoke(() => new MenuPage());
                AppSession.OpenMenuEntry(4);

                Assert.Empty(menu.ToolbarItems);
                Assert.Null(Assert.IsType<ClientServicePage>(AppSession.Shown).FindByName<ListView>("EntryList").ItemsSource);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Feedback_WithStorageAccess_SendsAScreenshot()
        {
            using (new AppSession().Launch())
            {
                // Nothing is denied here, so no permission request is made and the screenshot and
                // feedback calls both happen.
                SendFeedback(SignIn());

                Assert.True(FeedbackShown);
                Assert.Empty(Phone.PermissionRequests);
            }
        }

        [Fact]
        public void Feedback_AsksForStorageAccessAndSendsNothingWhenRefused()
        {
            using (new AppSession().Launch())
            {
                var menu = SignIn();
                // With storage write denied and every request answered false, exactly one request
                // is made and no feedback is sent.
                Phone.Permissions.Denied.Add(Manifest.Permission.WriteExternalStorage);
                Phone.Permissions.Answer = permission => false;

                SendFeedback(menu);

                Assert.Single(Phone.PermissionRequests);
                Assert.False(FeedbackShown);
            }
        }

        [Fact]
        public void Feedback_ExplainsWhyWhenAndroidAsksThenSendsOnceGranted()
        {
            using (new AppSession().Launch())
            {
                var menu = SignIn();
                Phone.Permissions.Denied.Add(Manifest.Permission.WriteExternalStorage);
                // A rationale replaces the request at first, so no request is recorded until the
                // snackbar is clicked. Once the click grants access, the feedback goes out.
                Phone.Permissions.Rationale.Add(Manifest.Permission.WriteExternalStorage);

                SendFeedback(menu);
                Assert.Empty(Phone.PermissionRequests);
                Phone.Snackbars.Single().Click();
                Phone.RunUntilIdle();

                Assert.True(FeedbackShown);
            }
        }
    }
}
