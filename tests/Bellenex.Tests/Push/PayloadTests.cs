/*
 * Exercises push delivery through the phone harness. GCM messages on "/topics/user" carry text
 * under "message" and a demand id under "ids". Depending on the app's state, the app shows a toast
 * in the foreground, a tray notification in the background or when not running, or queues the id
 * in Settings.PendingPayloads until the demand list can load. Each test signs in first, and a
 * second demand is created through IDataServiceRequest so the server knows its id. The assertions
 * check the order of DemandIds, the saved "Demands" storage, and that Phone.Crashes stays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AndroidStandIn;
using Bellenex.Contracts.DataServices;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Bellenex.XForm;
using Bellenex.XForm.AppSettings;
using Bellenex.XForm.Droid;
using Bellenex.XForm.Helpers;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api.Parameters;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Push
{
    public class PayloadTests
    {
        /// <summary>
        /// Demand id the tests deliver; after delivery it is the one entry the list shows, or the
        /// older of two.
        /// </summary>
        private static readonly Guid Seeded = new Guid("c7d4a9e2-81f3-4b6c-9a05-e3b2f6d4c871");

        /// <summary>
        /// Ids in the order the list shows them; the tests expect the newest first.
        /// </summary>
        private static IEnumerable<Guid> DemandIds => App.Locator.PersonnalAssistance.Demands.Select(d => d.IdDemand);

        /// <summary>
        /// The same JSON that a legacy push carries under "Code" and an activity intent carries
        /// under "payload".
        /// </summary>
        private static string Payload(string code, Guid id) => HelperJson.Serialize(new NotificationPush { Code = code, Id = id });

        private static void Deliver(string message, Guid id)
        {
            // RunUntilIdle lets the listener service and any posted UI work finish before the test
            // asserts.
            Phone.DeliverGcmMessage("/topics/user", new Dictionary<string, string> { ["message"] = message, ["ids"] = id.ToString() });
            Phone.RunUntilIdle();
        }

        [Fact]
        public void GcmMessage_InTheForegroundThenInTheBackground_ToastsOrNotifiesAndKeepsTheListSortedAndSaved()
        {
            using (var session = new AppSession().Launch())
            {
                AppSession.SignIn();
                // Run returns a result whose Value holds the new request id. This demand is newer
                // than Seeded, so it sorts first.
                var newer = AppSession.Run(() => ServiceLocator.Current.GetInstance<IDataServiceRequest>().CreateRequest(
                    new CreateRequestParameters { AssistantId = App.Settings.AssistantId, UserId = App.Settings.UserId, Subject = "Taxi" })).Value.RequestId;

                Deliver("Your table is booked", Seeded);
                Assert.True(Phone.Toasts.Single(t => t.Text == "Your table is booked").Shown);
                Assert.Empty(Phone.Notifications);
                Assert.Equal(new[] { Seeded }, DemandIds);

                // From here the app is in the background, so the next message goes to the tray
                // instead of a toast, and the toast count stays at one.
                Phone.PressHome();
                Deliver("Your taxi is booked", newer);
                Assert.Equal("Your taxi is booked", Phone.Tray.Values.Single().Text);
                Assert.Single(Phone.Toasts);
                Assert.Equal(new[] { newer, Seeded }, DemandIds);

                // Kill then Launch restarts the app; the order survives because the list was saved
                // to storage.
                session.Kill().Launch();
                Assert.Equal(new[] { newer, Seeded }, DemandIds);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void GcmMessage_WithoutARequestId_ToastsOrNotifiesAndUpdatesNothing()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();

                // Without an "ids" key the message is still shown, but nothing is loaded or
                // queued.
                Phone.DeliverGcmMessage("/topics/user", new Dictionary<string, string> { ["message"] = "Welcome" });
                Phone.RunUntilIdle();
                Phone.PressHome();
                // "42" is not a Guid, so it behaves like a missing id, and tapping the
                // notification adds nothing.
                Phone.DeliverGcmMessage("/topics/user", new Dictionary<string, string> { ["message"] = "Your taxi is booked", ["ids"] = "42" });
                Phone.RunUntilIdle();
                Assert.Equal("Your taxi is booked", Phone.Tray.Values.Single().Text);
                Phone.Tray.Values.Single().Tap();
                Phone.RunUntilIdle();

                Assert.True(Phone.Toasts.Single(t => t.Text == "Welcome").Shown);
                Assert.Empty(DemandIds);
                Assert.Empty(new Settings().PendingPayloads);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void GcmMessages_InTheBackgroundWithAnEmptyList_AreQueuedAndAppliedWhenTheNotificationBringsTheAppBack()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();
                var newer = AppSession.Run(() => ServiceLocator.Current.GetInstance<IDataServiceRequest>().CreateRequest(
                    new CreateRequestParameters { AssistantId = App.Settings.AssistantId, UserId = App.Settings.UserId, Subject = "Taxi" })).Value.RequestId;
                Phone.PressHome();

                Deliver("Your table is booked", Seeded);
                Deliver("Your taxi is booked", newer);
                // With an empty list and the app in the background, ids queue in arrival order.
                // Both messages share one tray entry, so a single tap applies both.
                Assert.Equal(new[] { Seeded.ToString(), newer.ToString() }, new Settings().PendingPayloads);
                Phone.Tray.Values.Single().Tap();
                Phone.RunUntilIdle();

                Assert.Equal(new[] { newer, Seeded }, DemandIds);
                var saved = ServiceLocator.Current.GetInstance<IServiceStorage>().LoadData<List<DemandViewModel>>("Demands");
                // The "Demands" storage key holds the same newest-first order as the screen.
                Assert.Equal(new[] { newer, Seeded }, saved.Select(d => d.IdDemand));
                Assert.Empty(new Settings().PendingPayloads);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void GcmMessage_WhileTheAppIsNotRunning_NotifiesAndQueuesTheIdOnceUntilTheListLoads()
        {
            using (var session = new AppSession().Launch())
            {
                AppSession.SignIn();
                session.Kill();

                // The same id delivered twice is queued only once. For the "ExtendedObject"
                // message, the single notification shows the assistant name and the generic
                // new-message text instead of the message.
                Deliver("ExtendedObject", Seeded);
                Deliver("ExtendedObject", Seeded);

                var notification = Phone.Tray.Values.Single();
                Assert.Equal(App.Settings.AssistantName, notification.Title);
                Assert.Equal(AppResources.GcmListenerService_NewMessage, notification.Text);
                Assert.Equal(new[] { Seeded.ToString() }, new Settings().PendingPayloads);

                // Launching loads the list, which applies the queue and clears it.
                session.Launch();
                Assert.Equal(new[] { Seeded }, DemandIds);
                Assert.Empty(new Settings().PendingPayloads);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void LegacyPush_RegistrationAndMessage_StoreTheTokenAndNotifyWithThePayloadUnderAWakeLock()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();
                var payload = Payload("Your table is booked", Seeded);

                // Both intents run inside one Invoke, so the wake lock count read at the end is 2
                // while both are held. It drops to 0 once the service work completes.
                var held = Phone.Invoke(() =>
                {
                    // The registration intent stores registration_id as App.DeviceToken. The
                    // receive intent carries the JSON under "Code", and its notification's last
                    // intent carries the same JSON as "payload".
                    PushService.RunIntentInService(Phone.AppContext, new Intent("com.google.android.c2dm.intent.REGISTRATION").PutExtra("registration_id", "legacy-token"));
                    PushService.RunIntentInService(Phone.AppContext, new Intent("com.google.android.c2dm.intent.RECEIVE").PutExtra("Code", payload));
                    return Phone.WakeLocks.Single().Count;
                });

                Assert.Equal(2, held);
                Assert.Equal(0, Phone.WakeLocks.Single().Count);
                Assert.Equal("legacy-token", App.DeviceToken);
                var notification = Phone.Tray.Values.Single();
                Assert.Equal("Your table is booked", notification.Text);
                Assert.Equal(payload, notification.Intents.Last().Extras["payload"]);

                // Tapping hands that payload to the activity, which loads the demand.
                notification.Tap();
                Phone.RunUntilIdle();
                Assert.Equal(new[] { Seeded }, DemandIds);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Payload_OfAnIntent_IsHandedOnceAndANewIntentReplacesIt()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();
                var handed = new List<string>();
                // Records every payload the app publishes on IncomingPayloadReceived. The list
                // itself is the subscriber, so it can be unsubscribed afterwards.
                MessagingCenter.Subscribe<App, string>(handed, Messages.IncomingPayloadReceived, (app, payload) => handed.Add(payload));
                string first = Payload("Booked", Seeded), second = Payload("Changed", Seeded);

                Phone.StartActivity(new Intent(Phone.AppContext, typeof(MainActivity)).PutExtra("payload", first));
                Phone.RunUntilIdle();
                // Going home and relaunching without a new intent must not publish the first
                // payload again, so only two payloads are expected.
                Phone.PressHome();
                Phone.Launch();
                Phone.RunUntilIdle();
                Phone.StartActivity(new Intent(Phone.AppContext, typeof(MainActivity)).PutExtra("payload", second));
                Phone.RunUntilIdle();

                MessagingCenter.Unsubscribe<App, string>(handed, Messages.IncomingPayloadReceived);
                Assert.Equal(new[] { first, second }, handed);
                // Both payloads name the same demand, so the list holds it only once.
                Assert.Equal(new[] { Seeded }, DemandIds);
                Assert.Empty(Phone.Crashes);
            }
        }
    }
}
