/*
 * Checks how the app gets and uses its GCM token. Phone.TokenFactory issues tokens per sender id,
 * and a token can be requested by the app through IServiceDeviceInfo, by a token refresh or by the
 * boot broadcast. The refresh and the boot broadcast each start PushService. A fetched token is
 * stored in App.DeviceToken and, when a user is signed in, subscribed to the user's topic, which
 * is built from ShortGuid.Encode of the user id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using AndroidStandIn;
using Bellenex.Core.Extensions;
using Bellenex.Core.Services;
using Bellenex.XForm;
using CommonServiceLocator;
using Xunit;

namespace Bellenex.Tests.Push
{
    public class TokenTests
    {
        private static readonly Intent Boot = new Intent(Intent.ActionBootCompleted);

        [Fact]
        public void Token_AskedByTheAppThenRefreshedThenAtBoot_IsStoredAnnouncedAndSubscribed()
        {
            using (new AppSession().Launch())
            {
                AppSession.SignIn();
                // Each token ends with the number issued before it, so the first is "sender/0" and
                // the next "sender/1".
                Phone.TokenFactory = (sender, scope) => sender + "/" + Phone.IssuedTokens.Count;
                var deviceInfo = ServiceLocator.Current.GetInstance<IServiceDeviceInfo>();
                var heard = new List<string>();
                var announced = 0;
                deviceInfo.DeviceTokenAvailable += (s, e) => announced++;

                Phone.Invoke(() => deviceInfo.GetDeviceToken(heard.Add));
                Phone.RefreshGcmToken();
                Phone.RunUntilIdle();
                Phone.SendBroadcast(Boot);
                Phone.RunUntilIdle();

                var sender = App.Settings.GoogleSenderId;
                var topic = "/topics/" + ShortGuid.Encode(App.Settings.UserId);
                Assert.Equal(new[] { sender + "/0", sender + "/1" }, Phone.IssuedTokens);
                Assert.Equal(sender + "/0", heard.First());
                Assert.NotEqual(0, announced);
                Assert.Equal(sender + "/1", App.DeviceToken);
                // The app's request subscribes "/0". The refresh issues and subscribes "/1", and
                // boot subscribes "/1" again without a new token being issued.
                Assert.Equal(new[] { (sender + "/0", topic), (sender + "/1", topic), (sender + "/1", topic) }, Phone.Subscriptions);
                // Three PushService starts are expected: one each from the app's request, the
                // refresh and the boot broadcast.
                Assert.Equal(3, Phone.StartedServices.Count(s => s.Component.FullName == "Bellenex.XForm.Droid.Services.PushService"));
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Token_WhenTheFetchFails_ToastsAndWithoutAUser_IsNotSubscribed()
        {
            using (new AppSession().Launch())
            {
                var factory = Phone.TokenFactory;
                // A throwing factory makes the fetch fail. The app reports the failure with a
                // toast and leaves the token null without crashing.
                Phone.TokenFactory = (sender, scope) => throw new Java.Lang.RuntimeException("SERVICE_NOT_AVAILABLE");
                Phone.SendBroadcast(Boot);
                Phone.RunUntilIdle();

                var toast = Phone.Toasts.Single();
                Assert.Equal("Failed to get a GCM registration token", toast.Text);
                Assert.True(toast.Shown);
                Assert.Null(App.DeviceToken);

                Phone.TokenFactory = factory;
                Phone.SendBroadcast(Boot);
                Phone.RunUntilIdle();

                Assert.Equal(Phone.IssuedTokens.Single(), App.DeviceToken);
                // No user is signed in here, so the token is stored but not subscribed to any
                // topic.
                Assert.Empty(Phone.Subscriptions);
                Assert.Empty(Phone.Crashes);
            }
        }
    }
}
