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
            // This task is never completed, so awaiting the result never returns.
            var tcs = new TaskCompletionSource<bool>();

            Android.Widget.Toast.MakeText(Forms.Context, message, ToastLength.Long).Show();

            return tcs.Task;
        }


        public void HideAll() {}
    }
}
