/*
 * Fetches a GCM registration token for the configured sender id, stores it in App.DeviceToken, and
 * subscribes the device to a topic named after the current user. It is started by the boot
 * receiver, by token refresh, and by ServiceDeviceInfo.GetDeviceToken when no token is known yet.
 */
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Gms.Gcm.Iid;
using Android.OS;
using Android.Util;
using Android.Widget;
using Bellenex.XForm.Droid;
using System;

namespace Bellenex.XForm.Droid.Services
{
    [Service(Exported = false)]
    class PushService : IntentService
    {
        private static readonly object Locker = new object();
        public PushService() : base(nameof(PushService)) { }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                // The static lock serializes token fetch and subscription across service
                // instances.
                lock (Locker)
                {
                    InstanceID instanceID = InstanceID.GetInstance(this);

                    string token = instanceID.GetToken(App.Settings.GoogleSenderId,
                                                                        GoogleCloudMessaging.InstanceIdScope,
                                                                        null);
                    // Both helpers catch and log their own errors, so only a GetToken failure
                    // reaches the toast below.
                    SendRegistrationToAppServer(token);

                    Subscribe(token);
                }
            }
            catch (Exception)
            {
                string text = "Failed to get a GCM registration token";
                Toast.MakeText(this, text, ToastLength.Long).Show();
                return;
            }
        }

        void SendRegistrationToAppServer(string token)
        {
            try
            {
                App.DeviceToken = token;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e);
            }
        }

       void Subscribe(string token)
        {
            try
            {
                var pubSub = GcmPubSub.GetInstance(this);
                // No topic is subscribed while the user id is empty. Otherwise the topic is
                // "/topics/" followed by the ShortGuid encoding of the id.
                if (App.Settings.UserId != Guid.Empty)
                {
                    pubSub.Subscribe(token, "/topics/" + Core.Extensions.ShortGuid.Encode(App.Settings.UserId), null);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
