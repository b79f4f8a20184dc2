// Stand-in for the system services of an Android device: the activity manager (one task, launch modes,
// lifecycle, finishing), the permission controller, services and their worker threads, the app's base
// context (ContextImpl), the notification tray and the system services handed out by GetSystemService.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;

namespace AndroidStandIn
{
    public static partial class Phone
    {
        internal static MainLooper Looper;
        internal static Package Package;
        internal static Android.App.Application Process;
        internal static int Generation;
        static ContextImpl _context;
        static readonly List<Activity> TaskList = new List<Activity>();
        static readonly Dictionary<int, NotificationRecord> TrayMap = new Dictionary<int, NotificationRecord>();
        static readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();
        static readonly NotificationManager SystemNotifications = new NotificationManager();
        static readonly Android.Net.ConnectivityManager Connectivity = new Android.Net.ConnectivityManager();
        static readonly Android.OS.PowerManager Power = new Android.OS.PowerManager();
        static readonly PackageManager Packages = new PackageManager();
        [ThreadStatic] static bool t_looper;
        static Activity Top => TaskList.LastOrDefault();

        /// <summary>The main thread and the IntentService threads have a looper; GCM's worker threads do not.</summary>
        internal static bool HasLooper => Looper.IsMainThread || t_looper;

        internal static void Add<T>(List<T> list, T item)
        {
            lock (list)
            {
                list.Add(item);
            }
        }

        internal static void Crash(Exception e) => Add(CrashList, e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);

        internal static void Call(string name, params object[] args) =>
            Add(CallList, name + "(" + string.Join(", ", args.Select(a => a is Context c ? c.GetType().Name : a?.ToString() ?? "null")) + ")");

        internal static bool Holds(string permission) => Package != null && Package.Permissions.Contains(permission) && !Permissions.Denied.Contains(permission);

        static void EnsureProcess()
        {
            if (Package == null)
            {
                throw new InvalidOperationException("No app is installed");
            }
            if (Process == null)
            {
                _context = new ContextImpl();
                Process = new Android.App.Application();
                Process.AttachBaseContext(_context);
            }
        }

        // ---- activities

        internal static void StartActivity(Context from, Intent intent)
        {
            if (!(from is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
            {
                throw new AndroidRuntimeException("Only an activity may start another activity without the new-task flag");
            }
            var copy = intent.Copy();
            Add(StartedActivityList, new IntentRecord(copy));
            // Android resolves an intent with no component against the intent filters of every
            // installed app, this one included. Here it reaches only the mail and calendar apps
            // named in OtherAppFor, and any other such intent throws ActivityNotFoundException.
            if (copy.Component == null)
            {
                // Another app's activity handles it.
                if (OtherAppFor(copy) == null)
                {
                    throw new ActivityNotFoundException("Nothing on this device can open " + copy);
                }
                return;
            }
            Post(() => LaunchActivity(copy));
        }

        internal static string OtherAppFor(Intent intent)
        {
            if (intent.Action == Intent.ActionSend && intent.MimeType == "message/rfc822")
            {
                return MailAppInstalled ? "mail" : null;
            }
            if (intent.Action == Intent.ActionInsert && intent.Data?.ToString() == Android.Provider.CalendarContract.Events.ContentUri.ToString())
            {
                return CalendarAppInstalled ? "calendar" : null;
            }
            return null;
        }

        static void LaunchActivity(Intent intent)
        {
            var type = intent.Component;
            var info = Package.IsActivity(type) ? type.GetCustomAttribute<ActivityAttribute>()
                : throw new ActivityNotFoundException("The app's manifest does not declare the activity " + type.FullName);
            if ((intent.Flags & Intent.ClearTask) != 0)
            {
                TaskList.AsEnumerable().Reverse().ToList().ForEach(Destroy);
            }
            var top = Top;
            var existing = TaskList.LastOrDefault(a => a.GetType() == type);
            var cleared = new List<Activity>();
            // Only SingleTask and the clear-top flag are handled. A singleTop activity already on
            // top, or an intent with the single-top flag, still gets a new instance here, where
            // Android would deliver OnNewIntent to the running one.
            if (existing != null && (info.LaunchMode == LaunchMode.SingleTask || (intent.Flags & ActivityFlags.ClearTop) != 0))
            {
                cleared.AddRange(TaskList.Skip(TaskList.IndexOf(existing) + 1).Reverse());
                if (info.LaunchMode == LaunchMode.SingleTask)
                {
                    // The running instance gets the intent; its own Intent stays as it was.
                    Pause(top);
                    existing.PerformNewIntent(intent);
                    Resume(existing);
                    cleared.ForEach(Destroy);
                    return;
                }
                cleared.Add(existing);
            }
            Pause(top);
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Attach(_context, intent, info);
            TaskList.Add(activity);
            activity.PerformCreate();
            activity.State = Activity.Life.Created;
            Resume(activity);
            cleared.ForEach(Destroy);
            if (top != null && top.State != Activity.Life.Destroyed)
            {
                Stop(top);
                if (top.Info.NoHistory)
                {
                    Destroy(top);
                }
            }
        }

        static void Resume(Activity a)
        {
            if (a.State == Activity.Life.Created || a.State == Activity.Life.Stopped)
            {
                a.PerformStart();
                a.State = Activity.Life.Started;
            }
            if (a.State == Activity.Life.Started || a.State == Activity.Life.Paused)
            {
                a.PerformResume();
                a.State = Activity.Life.Resumed;
            }
        }

        static void Pause(Activity a)
        {
            if (a?.State == Activity.Life.Resumed)
            {
                a.State = Activity.Life.Paused;
                a.PerformPause();
            }
        }

        static void Stop(Activity a)
        {
            Pause(a);
            if (a.State == Activity.Life.Paused || a.State == Activity.Life.Started)
            {
                a.State = Activity.Life.Stopped;
                a.PerformStop();
            }
        }

        static void Destroy(Activity a)
        {
            if (a.State != Activity.Life.Destroyed)
            {
                Stop(a);
                a.State = Activity.Life.Destroyed;
                TaskList.Remove(a);
                a.PerformDestroy();
            }
        }

        /// <summary>Finishes the activity and those below it in the task.</summary>
        internal static void FinishAffinity(Activity activity) => Post(() =>
        {
            int index = TaskList.IndexOf(activity);
            TaskList.Take(index + 1).Reverse().ToList().ForEach(Destroy);
            if (Top != null)
            {
                Resume(Top);
            }
        });

        // ---- permissions

        /// <summary>The system dialog: the activity pauses, the user answers, the result comes back, the activity resumes.</summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var request = new PermissionRequest(permissions);
            Add(PermissionRequestList, request);
            Post(() =>
            {
                if (activity.State == Activity.Life.Destroyed)
                {
                    return;
                }
                bool dialog = permissions.Any(p => Package.Permissions.Contains(p) && !Holds(p));
                bool resumed = activity.State == Activity.Life.Resumed;
                if (dialog)
                {
                    Pause(activity);
                }
                var results = permissions.Select(p =>
                {
                    if (!Package.Permissions.Contains(p))
                    {
                        return Permission.Denied;
                    }
                    if (Holds(p) || Permissions.Answer(p))
                    {
                        Permissions.Denied.Remove(p);
                        return Permission.Granted;
                    }
                    Permissions.Denied.Add(p);
                    Permissions.Rationale.Add(p);
                    return Permission.Denied;
                }).ToArray();
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
                if (dialog && resumed && activity.State == Activity.Life.Paused)
                {
                    Resume(activity);
                }
            });
        }

        // ---- services

        internal static ComponentName StartService(Intent intent)
        {
            if (intent.Component == null)
            {
                throw new Java.Lang.IllegalArgumentException("A service is started only by an intent that names its class: " + intent);
            }
            if (intent.Component.GetCustomAttribute<ServiceAttribute>() == null)
            {
                Android.Util.Log.Debug("ActivityManager", "No service of the app answers " + intent);
                return null;
            }
            var copy = intent.Copy();
            Add(StartedServiceList, new IntentRecord(copy));
            // Android creates a service once, then calls OnCreate and OnStartCommand on each start
            // and runs IntentService intents one after another on a single worker. Here every
            // start builds a new instance and calls neither method. Only an IntentService does any
            // work, calling HandleIntent on a fresh thread.
            Post(() => RunService(copy.Component, s =>
            {
                if (s is IntentService intentService)
                {
                    OnWorker(() => intentService.HandleIntent(copy), true);
                }
            }));
            return new ComponentName(Package.Name, copy.Component.FullName);
        }

        static void RunService(Type type, Action<Service> run)
        {
            var service = (Service)Activator.CreateInstance(type, true);
            service.AttachBaseContext(_context);
            run(service);
        }

        /// <summary>Runs the work on a new worker thread and waits for it; what it throws is a crash.</summary>
        static void OnWorker(Action work, bool looper)
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WorkerContext());
                t_looper = looper;
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }) { IsBackground = true, Name = looper ? "IntentService" : "GcmWorker" };
            thread.Start();
            // Join blocks the main looper until the worker finishes, so the service's work
            // completes before the next queued message runs, which Android's main thread would not
            // wait for.
            thread.Join();
        }

        internal static string GetToken(string authorizedEntity, string scope)
        {
            lock (Tokens)
            {
                var key = authorizedEntity + "|" + scope;
                if (!Tokens.TryGetValue(key, out var token))
                {
                    Tokens[key] = token = TokenFactory(authorizedEntity, scope);
                    Add(TokenList, token);
                }
                return token;
            }
        }

        // ---- notifications

        internal static void PostNotification(NotificationRecord record)
        {
            Add(NotificationList, record);
            lock (TrayMap)
            {
                TrayMap[record.Id] = record;
            }
        }

        internal static void CancelNotification(NotificationRecord record)
        {
            lock (TrayMap)
            {
                // The tray entry is removed only while it is still this same record. A later
                // notification posted under the same id survives, whereas Android's cancel by id
                // removes whatever is shown under that id.
                if (TrayMap.TryGetValue(record.Id, out var current) && current == record)
                {
                    TrayMap.Remove(record.Id);
                }
            }
        }

        /// <summary>The app's base context, as ContextImpl is on Android.</summary>
        sealed class ContextImpl : Context
        {
            readonly Resources.Theme _theme = new Resources.Theme(Package.Resources);
            public override Context ApplicationContext => Process;
            public override PackageManager PackageManager => Packages;
            public override string PackageName => Package.Name;
            public override Resources Resources => Package.Resources;
            public override Resources.Theme Theme => _theme;

            /// <summary>
            /// Android hands out many more system services by name; here every name other than
            /// these three gives null.
            /// </summary>
            public override Java.Lang.Object GetSystemService(string name) => name switch
            {
                NotificationService => SystemNotifications,
                ConnectivityService => Connectivity,
                PowerService => Power,
                _ => null,
            };

            public override ComponentName StartService(Intent service) => Phone.StartService(service);
            public override void StartActivity(Intent intent) => Phone.StartActivity(this, intent);
        }
    }
}
