/*
 * Receives C2DM registration and message intents on a background worker, and turns them into a
 * device token or a notification the user can tap. RunIntentInService is the entry point: it takes
 * a shared partial wake lock, points the caller's intent at this service and starts it.
 * OnHandleIntent picks a handler by the intent action. HandleRegistration stores the registration
 * id in App.DeviceToken, while HandleMessage deserializes the payload and posts it through
 * DisplayNotification. Its finally block releases the same static wake lock, so each acquire in
 * RunIntentInService is matched by a release once the intent has been handled.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Bellenex.Core.Models;
using Bellenex.XForm.Droid;
using Bellenex.XForm.Helpers;
using Newtonsoft.Json.Linq;
using Uri = Android.Net.Uri;

namespace Bellenex.XForm.Droid
{
    [Service]
    public class PushService : IntentService
    {
        /// <summary>
        /// Serializes the lazy creation of sWakeLock in RunIntentInService with its release in
        /// OnHandleIntent.
        /// </summary>
        private static readonly object LOCK = new object();
        /// <summary>
        /// One wake lock shared by every call and instance; it is created on first use, and this
        /// class never sets it back to null, so later calls reuse it.
        /// </summary>
        private static PowerManager.WakeLock sWakeLock;
        
        /// <summary>
        /// Builds a back stack of MainActivity's parents followed by the given intent, so tapping
        /// opens that intent with normal back navigation. intentId is both the PendingIntent
        /// request code and the notification id. With UpdateCurrent, a second call with the same id
        /// replaces the earlier notification and overwrites the extras of its pending intent.
        /// </summary>
        void DisplayNotification(Intent intent, int intentId, string title, string msg)
        {
            Android.App.TaskStackBuilder stackBuilder = Android.App.TaskStackBuilder.Create(this);
            stackBuilder.AddParentStack (Java.Lang.Class.FromType (typeof(MainActivity)));
            stackBuilder.AddNextIntent (intent);
            var pendingIntent =
                stackBuilder.GetPendingIntent(intentId, (int)PendingIntentFlags.UpdateCurrent);
            var builder = new Android.App.Notification.Builder(this)
                    .SetContentTitle(title)
                    .SetContentText(msg)
                    .SetContentIntent(pendingIntent)
                    .SetAutoCancel(true)
                    .SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate)
                    .SetSmallIcon(Resource.Drawable.ic_notification_2);

            // Get the notification manager
            NotificationManager notificationManager =
                GetSystemService(NotificationService) as NotificationManager;

            // Publish the notification
            notificationManager.Notify(intentId, builder.Build());
        }

        /// <summary>
        /// StartService only queues the start, so the wake lock keeps the CPU awake from here until
        /// OnHandleIntent finishes.
        /// </summary>
        public static void RunIntentInService(Context context, Intent intent)
        {
            lock (LOCK)
            {
                if (sWakeLock == null)
                {
                    var pm = PowerManager.FromContext(context);
                    sWakeLock = pm.NewWakeLock(WakeLockFlags.Partial, "My WakeLock Tag");
                }
            }
            sWakeLock.Acquire();
            // SetClass retargets the incoming intent at this service and keeps the action and
            // extras that OnHandleIntent dispatches on.
            intent.SetClass(context, typeof(PushService));
            try
            {
                context.StartService(intent);
            }
            catch (Exception)
            {
                // OnHandleIntent will not run to release it.
                sWakeLock.Release();
                // Rethrows after the release, so the caller still sees the failed start.
                throw;
            }
        }

        #region Private Method

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                Context context = ApplicationContext;
                string action = intent.Action;

                // Actions are matched exactly and any other action is ignored. A null action
                // throws here, and the finally block still releases the lock.
                if (action.Equals("com.google.android.c2dm.intent.REGISTRATION"))
                {
                    HandleRegistration(context, intent);
                }
                else if (action.Equals("com.google.android.c2dm.intent.RECEIVE"))
                {
                    HandleMessage(context, intent);
                }
            }
            finally
            {
                lock (LOCK)
                {
                    if (sWakeLock != null)
                    {
                        sWakeLock.Release();
                    }
                }
            }
        }

        private void HandleRegistration(Context context, Intent intent)
        {
            string registration = intent.GetStringExtra("registration_id");
            string error = intent.GetStringExtra("error");
            string unregistered = intent.GetStringExtra("unregistered");

            // An empty or missing id leaves the previous App.DeviceToken unchanged.
            if (!string.IsNullOrEmpty(registration))
            {
                App.DeviceToken = registration;
            }
        }

        private void HandleMessage(Context context, Intent intent)
        {
            string error = intent.GetStringExtra("error");

            // A message carrying an error extra is dropped without a notification.
            if (string.IsNullOrEmpty(error))
            {
                string message = intent.GetStringExtra("Code");

                if (!string.IsNullOrEmpty(message))
                {
                    // The Code extra holds JSON; its Code field becomes the notification text,
                    // with an empty title.
                    NotificationPush notificationPush = HelperJson.Deserialize<NotificationPush>(message);

                    Bellenex.Core.Models.Notification notification = new Bellenex.Core.Models.Notification
                    {
                        Title = "",
                        Message = notificationPush.Code
                    };

                    // The raw JSON and the Identifiant extra travel to MainActivity.
                    // Convert.ToInt32 gives 0 for a missing (null) extra and throws on non-numeric
                    // text.
                    var uiIntent = new Intent(this, typeof(MainActivity))
                                .PutExtra("payload", message)
                                .PutExtra("id", Convert.ToInt32(intent.GetStringExtra("Identifiant")));

                    // Id 0 is used for every message, so each push replaces the previous
                    // notification and its pending intent instead of stacking.
                    DisplayNotification(uiIntent, 0, notification.Title, notification.Message);
                }
            }
        }
        #endregion
    }
}
