// Stand-in for Mono.Android's Android.App: Application, Activity (its lifecycle is driven by
// AndroidStandIn.Phone, which plays the activity manager), Service and IntentService, the manifest
// attributes, Notification and its Builder, NotificationManager (recording), PendingIntent and
// TaskStackBuilder.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidStandIn;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        internal Application() { }
        public static Context Context => Phone.Process;
        public override Context ApplicationContext => this;
    }

    public class Activity : ContextThemeWrapper
    {
        internal enum Life { New, Created, Started, Resumed, Paused, Stopped, Destroyed }

        internal Life State;
        internal ActivityAttribute Info;

        public Window Window { get; private set; }

        public global::Android.App.Application Application => Phone.Process;

        public Intent Intent { get; set; }

        internal void Attach(Context baseContext, Intent intent, ActivityAttribute info)
        {
            AttachBaseContext(baseContext);
            Intent = intent;
            Info = info;
            Window = new Window(this);
            ApplyTheme(Phone.Package.Resources.Table.StyleId(info.Theme));
        }

        /// <summary>
        /// Only Android.Resource.Id.Content resolves here; every other id gives null, whereas
        /// Android searches the view hierarchy.
        /// </summary>
        public View FindViewById(int id) => id == global::Android.Resource.Id.Content ? Window.Content : null;
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        /// <summary>
        /// Always passes a null bundle, while Android hands a recreated activity its saved state.
        /// </summary>
        internal void PerformCreate() => OnCreate(null);
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
        /// <summary>
        /// Shows nothing in this stub, while Android opens the view's context menu.
        /// </summary>
        public virtual void OpenContextMenu(View view) { }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;
        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public void RequestPermissions(string[] permissions, int requestCode) => Phone.RequestPermissions(this, permissions, requestCode);
        public virtual void FinishAffinity() => Phone.FinishAffinity(this);
        public override void StartActivity(Intent intent) => Phone.StartActivity(this, intent);
    }

    public abstract class Service : ContextWrapper { }

    public abstract class IntentService : Service
    {
        protected IntentService() { }
        protected IntentService(string name) { }
        protected abstract void OnHandleIntent(Intent intent);
        internal void HandleIntent(Intent intent) => OnHandleIntent(intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Icon { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2 }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        internal int SmallIcon;
        internal bool AutoCancel;
        internal PendingIntent ContentIntent;

        public class Builder : Java.Lang.Object
        {
            readonly Notification _notification = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) => Set(() => _notification.Title = title);
            public Builder SetContentText(string text) => Set(() => _notification.Text = text);
            public Builder SetContentIntent(PendingIntent intent) => Set(() => _notification.ContentIntent = intent);
            public Builder SetAutoCancel(bool autoCancel) => Set(() => _notification.AutoCancel = autoCancel);
            /// <summary>
            /// Defaults are dropped in this stub, while Android's builder stores them on the
            /// notification.
            /// </summary>
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Builder SetSmallIcon(int icon) => Set(() => _notification.SmallIcon = icon);
            /// <summary>
            /// Lights, ticker and vibration pattern are dropped in this stub, unlike Android, which
            /// stores them on the notification.
            /// </summary>
            public Builder SetLights(int argb, int onMs, int offMs) => this;
            public Builder SetTicker(string tickerText) => this;
            public Builder SetVibrate(long[] pattern) => this;

            public Notification Build()
            {
                var n = _notification;
                return new Notification
                {
                    Title = n.Title, Text = n.Text, SmallIcon = n.SmallIcon, AutoCancel = n.AutoCancel, ContentIntent = n.ContentIntent,
                };
            }

            Builder Set(Action set)
            {
                set();
                return this;
            }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }

        public void Notify(int id, Notification notification)
        {
            if (notification.SmallIcon == 0)
            {
                throw new Java.Lang.IllegalArgumentException("A notification needs a small icon of the app");
            }
            Phone.PostNotification(new NotificationRecord(id, notification));
        }
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        static readonly Dictionary<string, PendingIntent> Table = new Dictionary<string, PendingIntent>();

        PendingIntent(Intent[] intents)
        {
            Intents = intents;
        }

        internal Intent[] Intents { get; private set; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(requestCode, new[] { intent }, flags);

        internal static PendingIntent Get(int requestCode, Intent[] intents, PendingIntentFlags flags)
        {
            var last = intents[intents.Length - 1];
            var key = Phone.Generation + "|" + requestCode + "|" + last.Component?.FullName + "|" + last.Action + "|" + last.MimeType + "|" + last.Data;
            var copies = Array.ConvertAll(intents, i => i.Copy());
            lock (Table)
            {
                if (!Table.TryGetValue(key, out var existing))
                {
                    return Table[key] = new PendingIntent(copies);
                }
                if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                {
                    existing.Intents = copies;
                }
                return existing;
            }
        }

        internal void Send()
        {
            foreach (var intent in Intents)
            {
                Phone.StartActivity(null, intent.Copy().AddFlags(ActivityFlags.NewTask));
            }
        }
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly List<Intent> _intents = new List<Intent>();

        TaskStackBuilder() { }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass)
        {
            // The parents come from the activity's declared parent; the stand-in's ActivityAttribute
            // declares none, so no activity of the head has a parent stack to add.
            return this;
        }

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            _intents.Add(nextIntent);
            return this;
        }

        /// <summary>The first intent starts a new task in place of the current one.</summary>
        public PendingIntent GetPendingIntent(int requestCode, int flags)
        {
            // With no intent added this stub throws IndexOutOfRangeException, while Android throws
            // IllegalStateException.
            var intents = _intents.ToArray();
            intents[0] = intents[0].Copy().AddFlags(ActivityFlags.NewTask | Intent.ClearTask);
            return PendingIntent.Get(requestCode, intents, (PendingIntentFlags)flags);
        }
    }
}
