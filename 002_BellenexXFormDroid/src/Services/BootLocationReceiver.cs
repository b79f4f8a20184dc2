/*
 * On every device boot, starts the PushService in this namespace, which fetches a GCM token and
 * subscribes the user's topic again.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Gms.Gcm;
using Android.Widget;
using Bellenex.XForm.Droid;

namespace Bellenex.XForm.Droid.Services
{
    [BroadcastReceiver]
    [IntentFilter(new[] { Android.Content.Intent.ActionBootCompleted })]
    public class BootLocationReceiver : BroadcastReceiver
    {
        public BootLocationReceiver() { }

        public override void OnReceive(Context context, Intent intent)
        {
            Intent serviceIntent = new Intent(context, typeof(PushService));
            serviceIntent.AddFlags(ActivityFlags.NewTask);
            context.StartService(serviceIntent);
        }
    }
}
