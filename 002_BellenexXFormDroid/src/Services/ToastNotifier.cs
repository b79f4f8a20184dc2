/*
 * Registered with the Xamarin.Forms DependencyService. It shows a long Android toast and returns
 * an already-completed task holding true; HideAll does nothing.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Bellenex.Core.Services;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Bellenex.XForm.Droid.Services.ToastNotifier))]
namespace Bellenex.XForm.Droid.Services
{
    public class ToastNotifier : IToastNotifier
    {
        public Task<bool> Toast(string message)
        {
            var tcs = new TaskCompletionSource<bool>();

            Android.Widget.Toast.MakeText(Forms.Context, message, ToastLength.Long).Show();
            tcs.SetResult(true);

            return tcs.Task;
        }


        public void HideAll() {}
    }
}
