using System;
using System.Globalization;
using Bellenex.Core.Services;
using Bellenex.Core.ViewModels;
using Bellenex.XForm.AppSettings;
using Bellenex.XForm.Views;
using CommonServiceLocator;
using Xamarin.Forms;

namespace Bellenex.XForm
{
    public partial class App : Application
    {
        private static string _deviceToken;

        /// <summary>
        /// The registrator has registered every service; a stored account opens the loading page,
        /// otherwise the authentication page is shown.
        /// </summary>
        public App(DependencyRegistratorBase registrator)
        {
            DependencyRegistrator = registrator;
            InitializeComponent();

            Services = new ServicesWrapper();
            Locator = (ViewModelLocator)Resources["Locator"];

            // The saved language, so the first page already shows in it.
            AppResources.Culture = CurrentCulture;

            var user = ServiceLocator.Current.GetInstance<ILoginService>().GetUser();
            if (user != null)
            {
                Settings.User = user;
                MainPage = new LoadingPage(registrator);
            }
            else
            {
                MainPage = new NavigationPage(new AuthenticationPage());
            }
        }

        public static new App Current => (App)Application.Current;

        /// <summary>
        /// Usable before any App exists, e.g. by services started while the app is not running.
        /// </summary>
        public static Settings Settings { get; } = new Settings();

        public static ViewModelLocator Locator { get; private set; }

        public static ServicesWrapper Services { get; private set; }

        public static CultureInfo CurrentCulture => ServiceLocator.Current.GetInstance<ILocalizationService>().GetCurrentCultureInfo();

        public DependencyRegistratorBase DependencyRegistrator { get; }

        /// <summary>
        /// Setting the token raises DeviceTokenAvailable.
        /// </summary>
        public static string DeviceToken
        {
            get { return _deviceToken; }
            set
            {
                _deviceToken = value;
                DeviceTokenAvailable?.Invoke(value);
            }
        }

        public static event Action<string> DeviceTokenAvailable;

        /// <summary>
        /// Opens or closes the menu of the main page.
        /// </summary>
        public static void InvokeMenuPressed()
        {
            if (Current?.MainPage is MasterDetailPage mainPage)
            {
                mainPage.IsPresented = !mainPage.IsPresented;
            }
        }

        /// <summary>
        /// Back in the foreground, the demand list takes the ids queued by pushes meanwhile.
        /// </summary>
        protected override void OnResume()
        {
            Locator.PersonnalAssistance.ApplyPendingPayloads();
        }

        public void OnIncomingPayload(string payload)
        {
            MessagingCenter.Send(this, Messages.IncomingPayloadReceived, payload);
        }
    }
}
