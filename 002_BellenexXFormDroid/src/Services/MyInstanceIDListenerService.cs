/*
 * When the instance-ID token is rotated, starts PushService again so it fetches a fresh token and
 * subscribes anew.
 */
using Android.App;
using Android.Content;
using Android.Gms.Gcm.Iid;
using Android.Util;

namespace Bellenex.XForm.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    class MyInstanceIDListenerService : InstanceIDListenerService
    {
        public override void OnTokenRefresh()
        {
            Intent intent = new Intent(this, typeof(PushService));
            StartService(intent);
        }
    }
}
