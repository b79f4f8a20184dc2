// Stand-in for Google Play Services as the head calls it: GoogleApiAvailability (status set by the host),
// GCM (GcmListenerService, GcmPubSub topic subscriptions, recorded) and InstanceID (tokens from the host's
// token factory, stable until AndroidStandIn.Phone.RefreshGcmToken invalidates them).
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidStandIn;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        GoogleApiAvailability() { }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => Phone.PlayServicesStatus;

        // SERVICE_MISSING, SERVICE_VERSION_UPDATE_REQUIRED, SERVICE_DISABLED and SERVICE_INVALID can be fixed by the user.
        public bool IsUserResolvableError(int errorCode) => errorCode == 1 || errorCode == 2 || errorCode == 3 || errorCode == 9;

        public string GetErrorString(int errorCode) => errorCode switch
        {
            0 => "SUCCESS",
            1 => "SERVICE_MISSING",
            2 => "SERVICE_VERSION_UPDATE_REQUIRED",
            3 => "SERVICE_DISABLED",
            9 => "SERVICE_INVALID",
            _ => "UNKNOWN_ERROR_CODE(" + errorCode + ")",
        };
    }
}

namespace Android.Gms.Gcm
{
    public abstract class GcmListenerService : Service
    {
        public virtual void OnMessageReceived(string from, Bundle data) { }
    }

    public static class GoogleCloudMessaging
    {
        public const string InstanceIdScope = "GCM";
    }

    public class GcmPubSub : Java.Lang.Object
    {
        static readonly Regex Topic = new Regex("^/topics/[a-zA-Z0-9-_.~%]{1,900}$");

        GcmPubSub() { }

        public static GcmPubSub GetInstance(Context context) => new GcmPubSub();

        public void Subscribe(string registrationToken, string topic, Bundle extras)
        {
            if (topic == null || !Topic.IsMatch(topic))
            {
                throw new Java.Lang.IllegalArgumentException("Invalid topic name: " + topic);
            }
            Phone.Add(Phone.SubscriptionList, (registrationToken, topic));
        }
    }
}

namespace Android.Gms.Gcm.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        InstanceID() { }

        public static InstanceID GetInstance(Context context) => new InstanceID();
        /// <summary>
        /// The extras are ignored in this stub, while Android sends them along with the token
        /// request.
        /// </summary>
        public string GetToken(string authorizedEntity, string scope, Bundle extras) => Phone.GetToken(authorizedEntity, scope);
    }

    public class InstanceIDListenerService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}
