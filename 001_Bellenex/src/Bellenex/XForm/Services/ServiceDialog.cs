/*
 * Shows alerts on the current application's main page and serves both the app's dialog interface
 * and MvvmLight's IDialogService. The error overloads pass their work to the message overloads, so
 * errors look like normal messages, and an Exception gives only its Message text. Callbacks run
 * only after the user closes the alert. Every overload needs Application.Current.MainPage to be
 * set.
 */
using System;
using System.Threading.Tasks;
using Bellenex.Core.Services;
using GalaSoft.MvvmLight.Views;
using CommonServiceLocator;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Bellenex.XForm.Services
{
    public class ServiceDialog : IServiceDialog, IDialogService
    {
        /// <summary>
        /// Preserve keeps the linker from removing this constructor, which is only reached by
        /// reflection through the locator.
        /// </summary>
        [Preserve]
        public ServiceDialog()
        {
        }

        /// <summary>
        /// This resolves again on every read and is not cached.
        /// </summary>
        public static IServiceDialog Instance => ServiceLocator.Current.GetInstance<IServiceDialog>();

        public async Task ShowError(string message, string title, string buttonText, Action afterHideCallback)
        {
            await ShowMessage(message, title, buttonText, afterHideCallback);
        }

        public async Task ShowError(Exception error, string title, string buttonText, Action afterHideCallback)
        {
            await ShowError(error.Message, title, buttonText, afterHideCallback);
        }

        public async Task ShowMessage(string message, string title)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, AppResources.Ok);
        }

        public async Task ShowMessage(string message, string title, string buttonText, Action afterHideCallback)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, buttonText);
            // A null callback throws here, after the alert has already been closed.
            afterHideCallback.Invoke();
        }

        public async Task<bool> ShowMessage(string message, string title, string buttonConfirmText, string buttonCancelText, Action<bool> afterHideCallback)
        {
            // The answer is true when the confirm button is tapped. The callback and the return
            // value both get it.
            var answer = await Application.Current.MainPage.DisplayAlert(title, message, buttonConfirmText, buttonCancelText);
            afterHideCallback.Invoke(answer);

            return answer;
        }

        public async Task ShowMessageBox(string message, string title)
        {
            await ShowMessage(message, title);
        }
    }
}
