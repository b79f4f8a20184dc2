/*
 * Launches the app through AppSession and checks the result on the static Phone object: which
 * activity runs, which page is shown, what is recorded as a crash, and which snackbars appear. The
 * tests cover a first start with no stored account, the boot permission being refused or needing a
 * rationale, and a restart with an account already stored. Permission refusals, rationales and
 * network state are set on Phone before Launch so that the start sequence sees them. Each session
 * sits in a using block so that disposal ends it.
 */
using System.Linq;
using Android;
using AndroidStandIn;
using Bellenex.XForm.Droid;
using Bellenex.XForm.Views;
using Xunit;

namespace Bellenex.Tests.Android
{
    public class StartTests
    {
        [Fact]
        public void Launch_WithoutStoredAccount_ShowsTheAuthenticationPage()
        {
            using (new AppSession().Launch())
            {
                Assert.IsType<MainActivity>(Phone.Activities.Single());
                Assert.IsType<AuthenticationPage>(AppSession.Shown);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Launch_WithTheBootPermissionRefused_ClosesTheApp()
        {
            using (var session = new AppSession())
            {
                // Marking the permission as denied and answering every request with false leads to
                // a start with no activity left open. The test also checks that this start is not
                // recorded as a crash.
                Phone.Permissions.Denied.Add(Manifest.Permission.ReceiveBootCompleted);
                Phone.Permissions.Answer = permission => false;

                session.Launch();

                Assert.Empty(Phone.Activities);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Launch_WhenARationaleIsAsked_ExplainsWhyAndStartsOnceGranted()
        {
            using (var session = new AppSession())
            {
                Phone.Permissions.Denied.Add(Manifest.Permission.ReceiveBootCompleted);
                // When the permission is denied but also listed as needing a rationale, the app
                // shows a snackbar instead of requesting the permission at once. Its text and
                // action label are checked before the click.
                Phone.Permissions.Rationale.Add(Manifest.Permission.ReceiveBootCompleted);

                session.Launch();
                var snackbar = Phone.Snackbars.Single();
                Assert.Equal(("The application needs to run at boot time.", "OK", true), (snackbar.Text, snackbar.ActionText, snackbar.Shown));
                Assert.Empty(Phone.Crashes);

                snackbar.Click();
                // The click only queues the rest of the start, so the test drains the queue before
                // it looks for the activity.
                Phone.RunUntilIdle();

                Assert.IsType<MainActivity>(Phone.Activities.Single());
                Assert.IsType<AuthenticationPage>(AppSession.Shown);
            }
        }

        [Fact]
        public void Launch_WithAStoredAccount_OpensTheLoadingPage()
        {
            using (var session = new AppSession().Launch())
            {
                AppSession.SignIn();

                // Killing the session and launching again reuses the account stored by SignIn.
                session.Kill();
                // With the network gone, the restart still reaches LoadingPage, so that page is
                // chosen from the stored account alone.
                Phone.NetworkConnected = null;
                session.Launch();

                Assert.IsType<LoadingPage>(AppSession.MainPage);
            }
        }
    }
}
