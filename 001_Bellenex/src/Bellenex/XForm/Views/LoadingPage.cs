using System.Linq;
using Bellenex.XForm.AppSettings;
using Bellenex.XForm.DataServices;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms;

namespace Bellenex.XForm.Views
{
    /// <summary>
    /// Shown once the user is known: loads the remote configurations, then replaces itself with
    /// the main page, the menu beside the first page of the menu.
    /// </summary>
    public class LoadingPage : ContentPage
    {
        public LoadingPage(DependencyRegistratorBase registrator)
        {
            Content = new ActivityIndicator { IsRunning = true, VerticalOptions = LayoutOptions.Center };
            // The demand list loads now and follows the pushes from then on, also the payload of
            // the notification that started this App.
            _ = App.Locator.PersonnalAssistance;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Offline or refused, the page stays: the menu cannot be built without the configs.
            var result = await new RealDataServiceRemoteConfig().GetConfig(new GetConfigParameters
            {
                AssistantId = App.Settings.AssistantId,
                UserId = App.Settings.UserId,
                ConfigTimeStamp = App.Settings.DateRemoteConfig
            });
            if (result == null || !result.IsSuccess)
            {
                return;
            }

            App.Settings.RemoteConfigs = result.Values.ToList();
            Application.Current.MainPage = new MasterDetailPage
            {
                Master = new MenuPage(),
                Detail = new NavigationPage(new NewsPage())
            };
        }
    }
}
