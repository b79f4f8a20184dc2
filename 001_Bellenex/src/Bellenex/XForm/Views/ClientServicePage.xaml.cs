/*
 * The page and its tap handler both use the locator's single ClientService view model; a tapped
 * entry's Value is the parameter of CmdOpenPage.
 */
using GALVANIX.VirtualAssistant.Api.Models;
using Xamarin.Forms;

namespace Bellenex.XForm.Views
{
    public partial class ClientServicePage : Controls.ExtContentPage
    {
        [Xamarin.Forms.Internals.Preserve]
        public ClientServicePage()
        {
            InitializeComponent();

            BindingContext = App.Locator.ClientService;
        }

        /// <summary>
        /// Opens the page that the tapped entry names.
        /// </summary>
        private void EntryList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Items must be RemoteConfigValue, so any other item type throws on the cast.
            App.Locator.ClientService.CmdOpenPage.Execute(((RemoteConfigValue)e.Item).Value);
        }
    }
}
