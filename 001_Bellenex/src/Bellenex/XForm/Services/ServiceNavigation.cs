using System.Linq;
using System.Threading.Tasks;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;

namespace Bellenex.XForm.Services
{
    /// <summary>
    /// Navigates in the current navigation page: the main page itself, or the detail of the
    /// master-detail page. A page interface is resolved to a new instance of its registered page.
    /// </summary>
    public class ServiceNavigation : IServiceNavigation
    {
        public NavigationParameter NavigationParameter { get; private set; }

        private static INavigation Navigation
        {
            get
            {
                var page = Application.Current.MainPage;
                return (page is MasterDetailPage masterDetail ? masterDetail.Detail : page).Navigation;
            }
        }

        private static Page CreatePage<T>()
        {
            return (Page)(object)SimpleIoc.Default.GetInstanceWithoutCaching<T>();
        }

        public async Task GoBack(NavigationParameter navigationParameter = null)
        {
            NavigationParameter = navigationParameter;
            await Navigation.PopAsync();
        }

        public async Task PushAsync<T>(NavigationParameter navigationParameter = null, bool removeCallingPage = false)
        {
            await PushAsync(CreatePage<T>(), navigationParameter, removeCallingPage, true);
        }

        /// <summary>
        /// Unless override is true, nothing is pushed when a page of the same type is on top.
        /// </summary>
        public async Task PushAsync<T>(T instance, NavigationParameter navigationParameter = null, bool removeCallingPage = false, bool @override = false)
        {
            var callingPage = Navigation.NavigationStack.LastOrDefault();
            if (!@override && callingPage?.GetType() == instance.GetType())
            {
                return;
            }
            NavigationParameter = navigationParameter;
            await Navigation.PushAsync((Page)(object)instance);
            if (removeCallingPage && callingPage != null)
            {
                Navigation.RemovePage(callingPage);
            }
        }

        public async Task PushModalAsync<T>(NavigationParameter navigationParameter = null)
        {
            NavigationParameter = navigationParameter;
            await Navigation.PushModalAsync(CreatePage<T>());
        }

        public async Task PopModalAsync(NavigationParameter navigationParameter = null)
        {
            NavigationParameter = navigationParameter;
            await Navigation.PopModalAsync();
        }

        public async Task PopToRootAsync(NavigationParameter navigationParameter = null)
        {
            NavigationParameter = navigationParameter;
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Keeps only the page on top.
        /// </summary>
        public Task CleanHistory()
        {
            foreach (var page in Navigation.NavigationStack.Reverse().Skip(1).ToList())
            {
                Navigation.RemovePage(page);
            }
            return Task.CompletedTask;
        }
    }
}
