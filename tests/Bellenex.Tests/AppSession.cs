using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AndroidStandIn;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.Droid;
using Bellenex.XForm.Views;
using GalaSoft.MvvmLight.Ioc;
using VirtualAssistantApi;
using Xamarin.Forms;

namespace Bellenex.Tests
{
    /// <summary>
    /// The program as it joins: a fresh stand-in device with its own app data folder, the web API
    /// stand-in on a free port that BELLENEX_API_URL points at, and the app's launcher activity.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        public const string Email = "jane.doe@example.com";
        public const string Password = "Secret123!";

        private readonly string _dataFolder = Directory.CreateTempSubdirectory("bellenex-").FullName;

        public AppSession()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataFolder);
            Api = ApiServer.Start();
            Environment.SetEnvironmentVariable("BELLENEX_API_URL", Api.BaseUrl);
            Phone.Reset();
            SimpleIoc.Default.Reset();
            App.Settings.Clean();
            // A new process has no token yet.
            App.DeviceToken = null;
            // View models of earlier sessions must not answer this one's messages.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public ApiServer Api { get; }

        public static Page MainPage => Application.Current?.MainPage;

        /// <summary>
        /// The page the user sees: the top of the navigation stack, in the detail of the main page.
        /// </summary>
        public static Page Shown
        {
            get
            {
                var page = MainPage is MasterDetailPage main ? main.Detail : MainPage;
                return page is NavigationPage navigation ? navigation.CurrentPage : page;
            }
        }

        /// <summary>
        /// Taps the launcher icon and runs the app until it has nothing left to do.
        /// </summary>
        public AppSession Launch()
        {
            Phone.Boot(typeof(SplashScreenActivity).Assembly);
            Phone.RunUntilIdle();
            return this;
        }

        /// <summary>
        /// Signs in on the authentication page with the given credentials.
        /// </summary>
        public static void SignIn(string email = Email, string password = Password)
        {
            var viewModel = (AuthenticationPageViewModel)Shown.BindingContext;
            Phone.Invoke(() =>
            {
                viewModel.Login = email;
                viewModel.Password = password;
                viewModel.CmdAuthentication.Execute(null);
            });
            Phone.RunUntilIdle();
        }

        /// <summary>
        /// Calls the app on the main thread and runs the app until the call has completed.
        /// </summary>
        public static T Run<T>(Func<Task<T>> call)
        {
            var task = Phone.Invoke(call);
            while (!task.IsCompleted)
            {
                Phone.RunUntilIdle();
            }
            return task.Result;
        }

        /// <summary>
        /// Taps an entry of the main page's menu.
        /// </summary>
        public static void OpenMenuEntry(int entry)
        {
            var menu = (MenuPage)((MasterDetailPage)MainPage).Master;
            Phone.Invoke(() => menu.FindByName<ListView>("MenuList").NotifyRowTapped(entry, null));
            Phone.RunUntilIdle();
        }

        /// <summary>
        /// Ends the app's process as the device would, keeping its data and the app installed; Launch
        /// starts it again.
        /// </summary>
        public AppSession Kill()
        {
            Phone.Reset();
            Phone.Install(typeof(SplashScreenActivity).Assembly);
            SimpleIoc.Default.Reset();
            return this;
        }

        public static string LastAlert => Phone.Alerts.LastOrDefault()?.Message;

        public void Dispose()
        {
            Phone.Reset();
            Api.Dispose();
            Directory.Delete(_dataFolder, true);
        }
    }
}
