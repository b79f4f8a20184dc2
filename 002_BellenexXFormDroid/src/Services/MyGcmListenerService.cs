/*
 * Receives GCM downstream messages. It shows them as a toast while MainActivity is running, or as
 * a system notification otherwise. The ids field is passed on as-is. In the foreground, it goes
 * through MessagingCenter with a tick-count prefix. In the background, a GUID in it either updates
 * the personal assistance view model at once, or is queued in App.Settings.PendingPayloads for
 * later.
 */
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.OS;
using Android.Util;
using Android.Views;
using System;
using System.Linq;
using Bellenex.XForm.Droid;
using Bellenex.Core.Extensions;

namespace Bellenex.XForm.Droid.Services
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.c2dm.intent.RECEIVE" })]
    public class MyGcmListenerService : GcmListenerService
    {
        public override void OnMessageReceived(string from, Bundle data)
        {
            string message = data.GetString("message");
            string ids = data.GetString("ids");
            Log.Debug("MyGcmListenerService", "From:    " + from);
            Log.Debug("MyGcmListenerService", "Message: " + message);
            Log.Debug("MyGcmListenerService", "Ids: " + ids);

            // The literal ExtendedObject is shown as a localized new-message text instead of the
            // raw marker.
            if (message == "ExtendedObject")
            {
                message = AppResources.GcmListenerService_NewMessage;
            }
            
            SendNotification(message, ids);
        }
        void SendNotification(string message, string ids)
        {
            if (MainActivity.IsRunning) // Mode actif
            {
                try
                {
                    message.ToToast(Core.Services.ToastNotificationType.Success);
                
                    // MessagingCenter subscribers may touch the UI, so the send runs on the main
                    // thread. The tick prefix makes each payload distinct: ticks 5 and ids abc
                    // give "5:abc".
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        Xamarin.Forms.MessagingCenter.Send(App.Current, Messages.IncomingPayloadReceivedInternal, DateTime.UtcNow.Ticks + ":" + ids);
                    });
                }
                catch (Exception ex)
                {
                    // Failures are only logged through the service locator, so the toast or the
                    // message may not have been delivered.
                    CommonServiceLocator.ServiceLocator.Current.GetInstance<Core.Services.IServiceLog>().LogInsight(ex.ToString());

                }
            }
            else // Mode inactif
            {
                // Tapping opens the splash screen, which checks permissions again before
                // MainActivity; ClearTop drops any activities above an existing instance.
                var uiIntent = new Intent(this, typeof(SplashScreenActivity));
                uiIntent.AddFlags(ActivityFlags.ClearTop);
                var pendingIntent = PendingIntent.GetActivity(this, 0, uiIntent, PendingIntentFlags.UpdateCurrent);

                var notificationBuilder = new Notification.Builder(this)
                                            .SetSmallIcon(Resource.Drawable.ic_notification_2)
                                            .SetContentTitle(App.Settings.AssistantName)
                                            .SetContentText(message)
                                            .SetAutoCancel(true)
                                            .SetLights(Resources.GetColor(Resource.Color.blue_light), 300, 1000)
                                            .SetTicker(message)
                                            .SetContentIntent(pendingIntent)
                                            .SetVibrate(new long[] {200, 200, 100});
                
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);

                // Id 0 every time, so a new message replaces the previous notification.
                notificationManager.Notify(0, notificationBuilder.Build());

                // Ids that are no request id update nothing; the notification is shown all the same.
                Guid identifier;
                if (!Guid.TryParse(ids, out identifier))
                    return;

                #region DO SAVE NOW OR NEXT TIME ?

                try
                {
                    var viewModel = App.Locator.PersonnalAssistance;
                    // The request is applied in memory only when the view model exists and already
                    // holds demands. The list is then sorted newest DateDemand first and saved.
                    if(viewModel!=null && viewModel.Demands?.Any()==true)
                    {
                        viewModel.OnUpdatedRequest(identifier);
                        App.Locator.PersonnalAssistance.Demands.Sort((modelA, modelB) => modelB.DateDemand.CompareTo(modelA.DateDemand));
                        App.Locator.PersonnalAssistance.SaveRequests();
                    }
                    else
                    {
                        // Removing before adding moves an existing id to the end instead of adding
                        // a duplicate.
                        if (App.Settings.PendingPayloads.Contains(ids))
                            App.Settings.PendingPayloads.Remove(ids);

                        App.Settings.PendingPayloads.Add(ids);
                        // The self-assignment runs the PendingPayloads setter, which the in-place
                        // Add above does not.
                        App.Settings.PendingPayloads = App.Settings.PendingPayloads;
                    }
                }
                catch (Exception)
                {
                    // Any failure above falls back to queuing the ids, the same as when no demands
                    // are loaded.
                    if (App.Settings.PendingPayloads.Contains(ids))
                        App.Settings.PendingPayloads.Remove(ids);

                    App.Settings.PendingPayloads.Add(ids);
                    App.Settings.PendingPayloads = App.Settings.PendingPayloads;
                }
                #endregion
            }
        }
    }
}
