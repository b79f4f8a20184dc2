using System;
using System.Collections.Generic;
using System.Linq;
using Bellenex.Core.Models;
using Bellenex.Core.Extensions;
using Bellenex.XForm.Controls;
using Prism.Commands;
using Xamarin.Forms;

namespace Bellenex.XForm.Views
{
    public partial class MenuPage : ExtContentPage, Core.Views.IMenuPage
    {
        private bool _isLocked;
        private readonly Dictionary<Type, NavigationPage> _pages = new Dictionary<Type, NavigationPage>();

        [Xamarin.Forms.Internals.Preserve]
        public MenuPage()
        {
            InitializeComponent();

            // Runs once during construction, so a later change to the remote setting neither adds
            // nor removes the toolbar entry.
            CheckFeedback();
        }

        private void CheckFeedback()
        {
            // No config, no Boolean entry, or a value that is not "true" or "false" text leaves
            // the feedback entry out.
            bool.TryParse(
                    App.Settings.RemoteConfigs.GetRemoteConfig(Constants.RemoteConfigKeys.AppFeedbackEnabled)
                        ?.Values.Where(conf => conf.Type == GALVANIX.VirtualAssistant.Api.Models.RemoteConfigType.Boolean)
                        .FirstOrDefault()
                        ?.Value, out var isFeedback);

            if (isFeedback)
            {
                var toolbarItem = new ToolbarItem()
                {
                    Command = new DelegateCommand(AppFeedback),
                    Priority = 10,
                    Order = ToolbarItemOrder.Secondary,
                    Text = "Feedback"
                };
                ToolbarItems.Add(toolbarItem);
            }
        }

        private void AppFeedback()
        {
            // The flag is cleared as soon as the call returns, so it only blocks a call made while
            // that call is still running.
            if (_isLocked)
                return;
            _isLocked = true;
            FeedbackService.ShowFeedbackComposeViewWithGeneratedScreenshot();
            _isLocked = false;
        }

        /// <summary>
        /// Opens the chosen entry's page in the detail and closes the menu. Each entry's page is
        /// created at its first tap and shown again after.
        /// </summary>
        private void MenuList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is MenuPageItem item && Application.Current.MainPage is MasterDetailPage mainPage)
            {
                if (!_pages.TryGetValue(item.TargetType, out var page))
                {
                    _pages[item.TargetType] = page = new NavigationPage((Page)Activator.CreateInstance(item.TargetType));
                }
                mainPage.Detail = page;
                mainPage.IsPresented = false;
            }
        }
    }
}
