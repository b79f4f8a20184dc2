/*
 * Shows the profile screen bound to the shared profile view model, toasts a message when a save is
 * reported, and flips between an edit-profile panel and a change-password panel with a Y-axis
 * rotation. During a flip, the visible panel turns edge-on and is hidden, then the other panel is
 * shown and turns in.
 */
using System;
using System.ComponentModel;
using Bellenex.Core.Views;
using Bellenex.XForm.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bellenex.XForm.Views
{
    public partial class ProfilPage : ExtContentPage, IProfilPage
    {
        [Preserve]
        public ProfilPage()
        {
            InitializeComponent();

            // The bindings and the Saved subscription below both use this same locator instance.
            BindingContext = App.Locator.Profil;

            App.Locator.Profil.Saved += ProfilOnSaved;
        }

        private void ProfilOnSaved(string saveResult)
        {
            // Only these two result strings produce a toast; any other value is ignored.
            switch (saveResult)
            {
                case "SaveProfile":
                    App.Services.Toaster.Toast(AppResources.ProfilPage_ProfilOnSaved_SaveProfile);
                    break;
                case "ChangePassword":
                    App.Services.Toaster.Toast(AppResources.ProfilPage_ProfilOnSaved_ChangePassword);
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // Set initial states
            ChangePasswordPanel.RotationY = 90;
            ChangePasswordPanel.IsVisible = false;

            EditProfilePanel.IsVisible = true;
            // Starting edge-on at -90 lets the panel swing into view over 250 ms, while the hidden
            // panel stays parked at 90.
            EditProfilePanel.RotationY = -90;
            EditProfilePanel.RotateYTo(0, 250);

            EditProfilePanel.Focus();
        }


        private async void ChangePasswordLink_OnClicked(object sender, CancelEventArgs e)
        {
            // Hide Keyboards
            ExtEntry.UnfocusAll();
            LanguageEntry.Unfocus();

            // Turn out
            await EditProfilePanel.RotateYTo(90);
            EditProfilePanel.IsVisible = false;

            // Turn in
            ChangePasswordPanel.IsVisible = true;
            // The turn-in starts from 90 degrees, where OnAppearing or the previous turn-out left
            // this panel.
            await ChangePasswordPanel.RotateYTo(0);

            e.Cancel = true;
        }

        private async void EditProfileLink_OnClicked(object sender, CancelEventArgs e)
        {
            // Hide Keyboards
            ExtEntry.UnfocusAll();
            LanguageEntry.Unfocus();

            // Turn out
            await ChangePasswordPanel.RotateYTo(90);
            ChangePasswordPanel.IsVisible = false;

            // Turn in
            EditProfilePanel.IsVisible = true;
            await EditProfilePanel.RotateYTo(0);

            e.Cancel = true;
        }
    }
}
