/*
 * Backs the client service page, whose content is tied to the ClientServicePage remote config key
 * through the dynamic page base. Its one command takes a page name and pushes a new instance of
 * the matching page type, found by reflection.
 */
using Bellenex.Contracts.Models;
using Bellenex.Core.Extensions;
using Bellenex.Core.Services;
using Bellenex.Core.Views;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GALVANIX.VirtualAssistant.Api.Models;
using System.Windows.Input;
using Bellenex.XForm;
using Bellenex.XForm.Views;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace Bellenex.Core.ViewModels
{
    public sealed class ClientServicePageViewModel : DynamicPageViewModel
    {
        [Xamarin.Forms.Internals.Preserve]
        public ClientServicePageViewModel() : base(Constants.RemoteConfigKeys.ClientServicePage)
        {
        }

        private RelayCommand<string> cmdOpenPage;
        public ICommand CmdOpenPage
        {
            get
            {
                return cmdOpenPage ?? (cmdOpenPage = new RelayCommand<string>(OpenPageAction));
            }
        }

        /// <summary>
        /// Pushes a new instance of the page of that name, e.g. "HelpPage".
        /// </summary>
        private async void OpenPageAction(string pageName)
        {
            // The full name is HelpPage's namespace plus the given name, so only page types in
            // that assembly and namespace can be opened.
            var pageType = typeof(HelpPage).Assembly.GetType(typeof(HelpPage).Namespace + "." + pageName);
            // The type needs a public parameterless constructor and must derive from Page for this
            // cast to succeed.
            await ServiceNavigation.PushAsync((Page)Activator.CreateInstance(pageType));
        }
    }
}
