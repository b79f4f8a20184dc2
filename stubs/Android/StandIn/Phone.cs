// Stand-in device, host side: the API a host or test uses to run the app on the stand-in (install, boot,
// run the main loop until idle, set policies and device values, deliver GCM messages, broadcasts, key
// presses and intents, drive web views) and to read what the device recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using View = Android.Views.View;

namespace AndroidStandIn
{
    /// <summary>
    /// The stand-in device. Typical use: Reset, Boot(app assembly), RunUntilIdle; then act (Invoke for app code
    /// that must run on the main thread, such as executing a command; DeliverGcmMessage, SendBroadcast, PressKey,
    /// notification Tap, ...), RunUntilIdle again, and read the recordings. The thread that runs the queue
    /// (RunUntilIdle, Invoke) is the main thread.
    /// </summary>
    public static partial class Phone
    {
        internal static readonly List<Exception> CrashList = new List<Exception>();
        internal static readonly List<AlertRecord> AlertList = new List<AlertRecord>();
        internal static readonly List<ToastRecord> ToastList = new List<ToastRecord>();
        internal static readonly List<SnackbarRecord> SnackbarList = new List<SnackbarRecord>();
        internal static readonly List<NotificationRecord> NotificationList = new List<NotificationRecord>();
        internal static readonly List<IntentRecord> StartedActivityList = new List<IntentRecord>();
        internal static readonly List<IntentRecord> StartedServiceList = new List<IntentRecord>();
        internal static readonly List<Uri> OpenedUriList = new List<Uri>();
        internal static readonly List<string> LogList = new List<string>();
        internal static readonly List<string> CallList = new List<string>();
        internal static readonly List<string> TokenList = new List<string>();
        internal static readonly List<(string Token, string Topic)> SubscriptionList = new List<(string, string)>();
        internal static readonly List<WakeLockRecord> WakeLockList = new List<WakeLockRecord>();
        internal static readonly List<PermissionRequest> PermissionRequestList = new List<PermissionRequest>();

        static Phone()
        {
            HttpWatch.Start();
            Reset();
        }

        /// <summary>A fresh device: the running app is stopped and killed; nothing installed, recordings empty, default values and policies.</summary>
        public static void Reset()
        {
            // The running app goes to the background before its process is killed.
            foreach (var activity in TaskList.AsEnumerable().Reverse().ToList())
            {
                try
                {
                    Stop(activity);
                }
                catch (Exception) { }
            }
            Looper = new MainLooper();
            Package = null;
            Process = null;
            _context = null;
            Generation++;
            TaskList.Clear();
            TrayMap.Clear();
            Tokens.Clear();
            foreach (var list in new System.Collections.IList[] { CrashList, AlertList, ToastList, SnackbarList, NotificationList, StartedActivityList, StartedServiceList,
                OpenedUriList, LogList, CallList, TokenList, SubscriptionList, WakeLockList, PermissionRequestList })
            {
                list.Clear();
            }
            Permissions = new PermissionPolicy();
            AlertAnswer = alert => alert.Accept != null;
            Manufacturer = "Google";
            Model = "Pixel 3";
            OsRelease = "9";
            VersionName = null;
            NetworkConnected = true;
            MailAppInstalled = true;
            CalendarAppInstalled = true;
            PlayServicesStatus = Android.Gms.Common.ConnectionResult.Success;
            TokenFactory = (authorizedEntity, scope) => Guid.NewGuid().ToString("N");
            IdleTimeout = TimeSpan.FromSeconds(10);
            Forms.Context = null;
            Xamarin.Forms.Application.ClearCurrent();
        }

        // ---- running the app

        /// <summary>Installs the app whose assembly holds the activities (its manifest and Resources are read beside it).</summary>
        public static void Install(Assembly app)
        {
            if (Package != null && Package.Assembly != app)
            {
                throw new InvalidOperationException("Another app is installed; Reset first");
            }
            Package ??= new Package(app);
        }

        /// <summary>Installs the app and taps its launcher icon. Call RunUntilIdle next.</summary>
        public static void Boot(Assembly app)
        {
            Install(app);
            Launch();
        }

        /// <summary>Taps the launcher icon: starts the MainLauncher activity, or brings the app's task to the front.</summary>
        public static void Launch()
        {
            EnsureProcess();
            var launcher = Package.Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent("android.intent.action.MAIN").SetClass(Process, launcher).AddFlags(ActivityFlags.NewTask);
            Post(() =>
            {
                if (TaskList.Count > 0)
                {
                    Resume(Top);
                }
                else
                {
                    StartActivity(null, intent);
                }
            });
        }

        /// <summary>Runs the main thread's queue on the calling thread until nothing is left to do; false on timeout.</summary>
        public static bool RunUntilIdle(TimeSpan? timeout = null) => Looper.RunUntilIdle(timeout ?? IdleTimeout);

        public static TimeSpan IdleTimeout { get; set; }

        /// <summary>Queues work for the main thread.</summary>
        public static void Post(Action action) => Looper.Enqueue(action);

        /// <summary>Runs the action on the main thread, then runs until idle.</summary>
        public static void Invoke(Action action)
        {
            Post(action);
            RunUntilIdle();
        }

        public static T Invoke<T>(Func<T> function)
        {
            T result = default;
            Invoke(() =>
            {
                result = function();
            });
            return result;
        }

        public static bool IsMainThread => Looper.IsMainThread;

        /// <summary>The process's Android.App.Application (a Context); null while the app's process is not running.</summary>
        public static Android.App.Application AppContext => Process;

        /// <summary>The activities of the app's task, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => TaskList.ToList();

        // ---- device values and policies

        public static string Manufacturer { get; set; }
        public static string Model { get; set; }
        public static string OsRelease { get; set; }
        /// <summary>The app's version name; null for the manifest's android:versionName.</summary>
        public static string VersionName { get; set; }
        /// <summary>The active network: null for none, else whether it is connected.</summary>
        public static bool? NetworkConnected { get; set; }
        public static bool MailAppInstalled { get; set; }
        public static bool CalendarAppInstalled { get; set; }
        /// <summary>What GoogleApiAvailability.IsGooglePlayServicesAvailable answers.</summary>
        public static int PlayServicesStatus { get; set; }
        /// <summary>Makes a new InstanceID token for (authorized entity, scope); may throw like the real GetToken.</summary>
        public static Func<string, string, string> TokenFactory { get; set; }
        public static PermissionPolicy Permissions { get; private set; }
        /// <summary>Answers a DisplayAlert: true accept, false cancel, null leaves it pending. Accepts by default.</summary>
        public static Func<AlertRecord, bool?> AlertAnswer { get; set; }

        // ---- what the world does to the device

        /// <summary>A GCM message arrives: the app's GcmListenerService gets it on a worker thread.</summary>
        public static void DeliverGcmMessage(string from, IDictionary<string, string> data)
        {
            EnsureProcess();
            var bundle = new Android.OS.Bundle(data.ToDictionary(kv => kv.Key, kv => (object)kv.Value));
            Post(() =>
            {
                foreach (var type in Package.Components<ServiceAttribute>(typeof(Android.Gms.Gcm.GcmListenerService), "com.google.android.c2dm.intent.RECEIVE"))
                {
                    RunService(type, s => OnWorker(() => ((Android.Gms.Gcm.GcmListenerService)s).OnMessageReceived(from, bundle), false));
                }
            });
        }

        /// <summary>Play Services invalidates the tokens and tells the app's InstanceIDListenerService.</summary>
        public static void RefreshGcmToken()
        {
            EnsureProcess();
            lock (Tokens)
            {
                Tokens.Clear();
            }
            Post(() =>
            {
                foreach (var type in Package.Components<ServiceAttribute>(typeof(Android.Gms.Gcm.Iid.InstanceIDListenerService), "com.google.android.gms.iid.InstanceID"))
                {
                    RunService(type, s => OnWorker(((Android.Gms.Gcm.Iid.InstanceIDListenerService)s).OnTokenRefresh, false));
                }
            });
        }

        /// <summary>A system broadcast: each [BroadcastReceiver] whose [IntentFilter] lists the action receives it.</summary>
        public static void SendBroadcast(Intent intent)
        {
            EnsureProcess();
            var copy = intent.Copy();
            Post(() =>
            {
                foreach (var type in Package.Components<BroadcastReceiverAttribute>(typeof(BroadcastReceiver), copy.Action))
                {
                    if (copy.Action != Intent.ActionBootCompleted || Holds(Android.Manifest.Permission.ReceiveBootCompleted))
                    {
                        ((BroadcastReceiver)Activator.CreateInstance(type, true)).OnReceive(Process, copy);
                    }
                }
            });
        }

        /// <summary>Starts an activity of the app from outside it (another app, a shortcut), in a new task if needed.</summary>
        public static void StartActivity(Intent intent)
        {
            EnsureProcess();
            StartActivity(null, intent.Copy().AddFlags(ActivityFlags.NewTask));
        }

        /// <summary>Presses and releases a key on the resumed activity.</summary>
        public static void PressKey(Keycode key) => Post(() =>
        {
            var top = Top;
            if (top?.State == Activity.Life.Resumed)
            {
                top.OnKeyDown(key, new KeyEvent(true, key));
                top.OnKeyUp(key, new KeyEvent(false, key));
            }
        });

        /// <summary>The Home key: the app's activities go to the background.</summary>
        public static void PressHome() => Post(() =>
        {
            var top = Top;
            if (top != null)
            {
                Stop(top);
                if (top.Info.NoHistory)
                {
                    Destroy(top);
                }
            }
        });

        // ---- renderers and native views

        /// <summary>The renderer the platform created for the element, or null.</summary>
        public static object RendererOf(VisualElement element) => FormsPlatform.RendererOf(element);
        public static View NativeViewOf(VisualElement element) => FormsPlatform.RendererOf(element)?.NativeView;
        public static Android.Graphics.Color? BackgroundColorOf(View view) => view.BackgroundColor;
        public static Android.Graphics.Color? HintTextColorOf(Android.Widget.TextView view) => view.HintTextColor;

        /// <summary>The web view's page has loaded with the given content height; its client hears OnPageFinished.</summary>
        public static void FinishLoading(Xamarin.Forms.WebView element, int contentHeight, string url = null)
        {
            var view = WebViewOf(element);
            url ??= (element.Source as UrlWebViewSource)?.Url ?? "about:blank";
            Post(() =>
            {
                view.ContentHeight = contentHeight;
                view.Client.OnPageFinished(view, url);
            });
        }

        /// <summary>The user taps a link in the web view; true if the client took over the navigation.</summary>
        public static bool TapLink(Xamarin.Forms.WebView element, string url)
        {
            var view = WebViewOf(element);
            return Invoke(() => view.Client.ShouldOverrideUrlLoading(view, url));
        }

        static Android.Webkit.WebView WebViewOf(Xamarin.Forms.WebView element) =>
            NativeViewOf(element) as Android.Webkit.WebView ?? throw new InvalidOperationException("The web view has no renderer");

        // ---- recordings

        /// <summary>Exceptions thrown on the main thread or a worker thread and not caught: on a device each ends the process.</summary>
        public static IReadOnlyList<Exception> Crashes => CrashList;
        public static IReadOnlyList<AlertRecord> Alerts => AlertList;
        public static IReadOnlyList<ToastRecord> Toasts => ToastList;
        public static IReadOnlyList<SnackbarRecord> Snackbars => SnackbarList;
        /// <summary>Every notification posted, in order.</summary>
        public static IReadOnlyList<NotificationRecord> Notifications => NotificationList;
        /// <summary>The notifications in the tray, by id.</summary>
        public static IReadOnlyDictionary<int, NotificationRecord> Tray => TrayMap;
        /// <summary>Every intent given to StartActivity (the app's own activities and other apps').</summary>
        public static IReadOnlyList<IntentRecord> StartedActivities => StartedActivityList;
        public static IReadOnlyList<IntentRecord> StartedServices => StartedServiceList;
        /// <summary>URIs handed to the system browser (Device.OpenUri).</summary>
        public static IReadOnlyList<Uri> OpenedUris => OpenedUriList;
        /// <summary>Log lines, as "D/tag: message".</summary>
        public static IReadOnlyList<string> Log => LogList;
        /// <summary>Library calls (HockeyApp, FFImageLoading, FormsMaps), as "Name(arg, ...)".</summary>
        public static IReadOnlyList<string> Calls => CallList;
        /// <summary>InstanceID tokens issued.</summary>
        public static IReadOnlyList<string> IssuedTokens => TokenList;
        public static IReadOnlyList<(string Token, string Topic)> Subscriptions => SubscriptionList;
        public static IReadOnlyList<WakeLockRecord> WakeLocks => WakeLockList;
        public static IReadOnlyList<PermissionRequest> PermissionRequests => PermissionRequestList;
    }
}
