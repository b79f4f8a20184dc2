/*
 * Exercises the Android service implementations, resolved from the ServiceLocator after an
 * AppSession launch, and drives each one through the Phone object's settings and recorded effects.
 * Calls that touch platform UI run through Phone.Invoke, and async requests go through
 * AppSession.Run, which surfaces failures as AggregateException. The request test pairs the
 * session's API with FormEcho, a loopback HttpListener that echoes posted form fields as JSON. The
 * localization test re-runs LocalizationService's static constructor to imitate a fresh process
 * between Kill and Launch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection.Emit;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Android.Content;
using AndroidStandIn;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Bellenex.XForm.Droid.Services;
using Bellenex.XForm.Helpers;
using CommonServiceLocator;
using GALVANIX.VirtualAssistant.Api.Models;
using Newtonsoft.Json;
using Xunit;

namespace Bellenex.Tests.Android
{
    /// <summary>
    /// The Android services, resolved as the program registers them, on the stand-in device.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Resolves through whatever the current launch registered, so call it after Launch, and
        /// again after any relaunch.
        /// </summary>
        private static T Get<T>() => ServiceLocator.Current.GetInstance<T>();

        [Fact]
        public void DeviceInfo_GivesModelSystemAppVersionAndPlatform()
        {
            using (new AppSession().Launch())
            {
                var device = Get<IServiceDeviceInfo>();
                // Read before the Phone properties change, so it reflects the session's initial
                // model; both model results are expected in upper case.
                string plainModel = device.GetDeviceModel();
                Phone.Manufacturer = "samsung";
                Phone.Model = "samsung SM-G960F";
                Phone.OsRelease = "10";
                Phone.VersionName = "2.1";

                // The expected OsVersion joins the platform name and OsRelease with a spaced dash.
                var info = Phone.Invoke(device.GetAllDeviceInfo);

                Assert.Equal("GOOGLE PIXEL 3", plainModel);
                Assert.Equal("SAMSUNG SM-G960F", info.DeviceModel);
                Assert.Equal("Android - 10", info.OsVersion);
                Assert.Equal("2.1", info.AppVersion);
                Assert.Equal("Android", device.GetPlatform());
            }
        }

        [Fact]
        public void Mailing_StartsTheSendIntentOnlyWhenAMailAppResolves()
        {
            using (new AppSession().Launch())
            {
                var mailing = Get<IServiceMailing>();

                // This call passes no body, which is expected to arrive as an empty ExtraText
                // rather than a missing extra.
                Phone.Invoke(() => mailing.SendEmail("help@example.com", "Question"));
                Phone.Invoke(() => mailing.SendEmail(new[] { "a@example.com", "b@example.com" }, "Taxi", "At 6 am"));
                // With no mail app resolving, the third send must start no activity and raise
                // nothing; the count of two and the empty Crashes list confirm this.
                Phone.MailAppInstalled = false;
                Phone.Invoke(() => mailing.SendEmail("help@example.com", "Question", "Lost"));

                var sent = Phone.StartedActivities.Where(i => i.Action == Intent.ActionSend).ToList();
                Assert.Equal(2, sent.Count);
                Assert.All(sent, i => Assert.Equal("message/rfc822", i.Type));
                Assert.Equal(new[] { "help@example.com" }, sent[0].Extras[Intent.ExtraEmail]);
                Assert.Equal("Question", sent[0].Extras[Intent.ExtraSubject]);
                Assert.Equal("", sent[0].Extras[Intent.ExtraText]);
                Assert.Equal(new[] { "a@example.com", "b@example.com" }, sent[1].Extras[Intent.ExtraEmail]);
                Assert.Equal("Taxi", sent[1].Extras[Intent.ExtraSubject]);
                Assert.Equal("At 6 am", sent[1].Extras[Intent.ExtraText]);
                Assert.False(mailing.CanSendEmail);
                Assert.Empty(Phone.Crashes);
            }
        }

        [Fact]
        public void Network_IsUpOnlyWithAnActiveNetworkAndAnAnsweringApi()
        {
            using (var session = new AppSession().Launch())
            {
                var network = Get<IServiceNetwork>();

                // Three probes in order: the default state, then no active network (null), then a
                // network with the session's API disposed. Only the first counts as connected.
                bool online = Phone.Invoke(network.IsConnected);
                Phone.NetworkConnected = null;
                bool noNetwork = Phone.Invoke(network.IsConnected);
                Phone.NetworkConnected = true;
                session.Api.Dispose();
                bool apiDown = Phone.Invoke(network.IsConnected);

                Assert.True(online);
                Assert.False(noNetwork);
                Assert.False(apiDown);
            }
        }

        [Fact]
        public void Request_PostsTheObjectOrThePairsAndParsesTheReply_AFailedCallThrows()
        {
            using (var session = new AppSession().Launch())
            using (var echo = new FormEcho())
            {
                var request = Get<IServiceRequest>();
                // The value with a space checks that form encoding survives the round trip through
                // the echo unchanged.
                var pairs = new List<KeyValuePair<string, string>> { new("a", "1"), new("b", "x y") };
                string missing = session.Api.BaseUrl + "/api/Nothing/Here";

                // An object is expected to arrive as a single form field named after its type and
                // holding its JSON, which the first assertion unpacks.
                var objectPosted = AppSession.Run(() => request.GetJsonResult<Dictionary<string, string>>(echo.Url, new DeviceInfo { DeviceModel = "PIXEL" }));
                var pairsPosted = AppSession.Run(() => request.GetJsonResult<Dictionary<string, string>>(echo.Url, pairs));
                // The session's API does not serve this path, so both overloads fail, each with a
                // WebException wrapped in an AggregateException.
                var failedPairs = Assert.Throws<AggregateException>(() => AppSession.Run(() => request.GetJsonResult(missing, pairs)));
                var failedObject = Assert.Throws<AggregateException>(() => AppSession.Run(() => request.GetJsonResult<int>(missing, new DeviceInfo())));

                Assert.Equal("PIXEL", HelperJson.Deserialize<DeviceInfo>(objectPosted.Single(p => p.Key == nameof(DeviceInfo)).Value).DeviceModel);
                Assert.Equal(pairs, pairsPosted.ToList());
                Assert.IsType<WebException>(failedPairs.InnerException);
                Assert.IsType<WebException>(failedObject.InnerException);
            }
        }

        [Fact]
        public void Toast_IsShownAndItsTaskCompletes()
        {
            using (new AppSession().Launch())
            {
                // Resolved through Xamarin.Forms DependencyService rather than the ServiceLocator;
                // the task is expected to be complete by the time Invoke returns.
                var task = Phone.Invoke(() => Xamarin.Forms.DependencyService.Get<IToastNotifier>().Toast("Saved"));

                Assert.True(task.IsCompleted && task.Result);
                // Last picks the most recent toast with this text, which must have been shown.
                Assert.True(Phone.Toasts.Last(t => t.Text == "Saved").Shown);
            }
        }

        [Fact]
        public void Log_WritesTheTextAndTheInsightItBuilds()
        {
            using (new AppSession().Launch())
            {
                var log = Get<IServiceLog>();

                // Insights are expected as the name, a newline, an arrow, and then the dictionary
                // pair or the exception text, all under the Bellenex tag at debug level.
                log.Log("Started");
                log.LogInsight("Opened", new Dictionary<string, string> { { "page", "News" } });
                log.LogInsight("Failed", new Exception("boom"));

                Assert.Contains("D/Bellenex: Started", Phone.Log);
                Assert.Contains("D/Bellenex: Opened\n=> [page, News]", Phone.Log);
                Assert.Contains(Phone.Log, l => l.StartsWith("D/Bellenex: Failed\n=> System.Exception: boom"));
            }
        }

        [Fact]
        public void Login_SavesGetsRestartsAndLogsOutUnlessCancelled()
        {
            using (var session = new AppSession().Launch())
            {
                var login = Get<ILoginService>();
                // The handler reads cancel only when it is raised, so changing the flag later
                // alters the outcome without subscribing again.
                bool cancel = true;
                login.LoggingOut += (s, e) => e.Cancel = cancel;

                login.SaveAccount(new User { Email = "jane.doe@example.com" });
                Assert.Equal("jane.doe@example.com", login.GetUser().Email);

                // Restart is expected to finish every activity; Launch then rebuilds the app with
                // a MasterDetailPage as its main page.
                Phone.Invoke(login.Restart);
                Assert.Empty(Phone.Activities);
                session.Launch();
                Assert.IsType<Xamarin.Forms.MasterDetailPage>(AppSession.MainPage);

                // A relaunch registers the services again, so the login service is fetched anew
                // and its LoggingOut handler attached again.
                login = Get<ILoginService>();
                login.LoggingOut += (s, e) => e.Cancel = cancel;
                // A cancelled logout leaves the activities and the saved user in place; once
                // cancel is false, logout clears both.
                Phone.Invoke(login.Logout);
                Assert.NotEmpty(Phone.Activities);
                Assert.NotNull(login.GetUser());

                cancel = false;
                Phone.Invoke(login.Logout);
                Assert.Empty(Phone.Activities);
                Assert.Null(login.GetUser());
            }
        }

        [Fact]
        public void Localization_UsesTheSavedLanguageAtStartAndSetsTheCultures()
        {
            // Kept so the culture can be restored at the end, because SetLocale changes
            // process-wide culture defaults.
            var before = CultureInfo.CurrentCulture;
            using (var session = new AppSession().Launch())
            {
                // Saving a preferred language and then killing the session means the next start
                // must read the language back from storage.
                Get<ILoginService>().SaveAccount(new User { PreferedLanguage = "French" });
                session.Kill();
                // Statics outlive Kill; in a new process the static constructor runs again.
                var newProcess = new DynamicMethod("NewProcess", null, null, typeof(LocalizationService), true);
                var il = newProcess.GetILGenerator();
                il.Emit(OpCodes.Call, typeof(LocalizationService).TypeInitializer);
                il.Emit(OpCodes.Ret);
                newProcess.Invoke(null, null);
                session.Launch();
                var localization = Get<ILocalizationService>();
                // Both the service's culture and the thread's UI culture are expected to come from
                // the saved French setting.
                string atStart = localization.GetCurrentCultureInfo().Name;
                string threadAtStart = CultureInfo.CurrentUICulture.Name;

                localization.SetLocale(new CultureInfo("en"));
                // Read before restoring the culture, because the next SetLocale call overwrites
                // it.
                string defaultAfter = CultureInfo.DefaultThreadCurrentUICulture.Name;

                localization.SetLocale(before);
                Assert.Equal("fr", atStart);
                Assert.Equal("fr", threadAtStart);
                Assert.Equal("en", defaultAfter);
            }
        }

        [Fact]
        public void Reminder_OpensTheCalendarOnTheNewEvent()
        {
            using (new AppSession().Launch())
            {
                // Given in UTC, so the expected beginTime is the same Unix millisecond value
                // whatever the machine's time zone.
                var at = new DateTime(2030, 1, 2, 9, 0, 0, DateTimeKind.Utc);

                Phone.Invoke(() => Get<IServiceReminder>().CreateReminder(at, "Taxi", "At 6 am"));

                var insert = Phone.StartedActivities.Single(i => i.Action == Intent.ActionInsert);
                // The insert intent targets the calendar events content URI and passes start time,
                // title and description as extras.
                Assert.Equal("content://com.android.calendar/events", insert.Data);
                Assert.Equal(new DateTimeOffset(at).ToUnixTimeMilliseconds(), insert.Extras["beginTime"]);
                Assert.Equal("Taxi", insert.Extras["title"]);
                Assert.Equal("At 6 am", insert.Extras["description"]);
            }
        }

        /// <summary>
        /// A local endpoint that answers each form post with its fields as a JSON object.
        /// </summary>
        private sealed class FormEcho : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();

            public FormEcho()
            {
                // Port 0 lets the operating system pick a free port; the probe is stopped again so
                // HttpListener can bind that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                // Url carries the echo path, while the prefix registers the root, so any path on
                // the port is answered.
                Url = $"http://127.0.0.1:{port}/echo";
                _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
                _listener.Start();
                // Serves in the background while listening: each body is parsed as a url-encoded
                // form and sent back as a flat JSON object of its keys and values.
                Task.Run(async () =>
                {
                    while (_listener.IsListening)
                    {
                        var context = await _listener.GetContextAsync();
                        var form = HttpUtility.ParseQueryString(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                        var reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(form.AllKeys.ToDictionary(k => k, k => form[k])));
                        await context.Response.OutputStream.WriteAsync(reply);
                        context.Response.Close();
                    }
                });
            }

            public string Url { get; }

            /// <summary>
            /// Closing the listener stops the server, so echo requests fail after Dispose.
            /// </summary>
            public void Dispose() => _listener.Close();
        }
    }
}
