// Stand-in for Mono.Android's Android.Content (Context, ContextWrapper, Intent, BroadcastReceiver),
// Android.Content.PM (PackageManager, PackageInfo, the enums) and Android.Content.Res (Resources and its
// Theme, resolved from the head's own Resources/values/*.xml) and Android.Provider.CalendarContract (the
// insert-event intent's names). The work is done by AndroidStandIn.Phone.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Content.Res;
using AndroidStandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        internal const string PowerService = "power";

        public abstract Context ApplicationContext { get; }
        public abstract PackageManager PackageManager { get; }
        public abstract string PackageName { get; }
        public abstract Resources Resources { get; }
        public abstract Resources.Theme Theme { get; }

        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract ComponentName StartService(Intent service);
        public abstract void StartActivity(Intent intent);
    }

    public class ContextWrapper : Context
    {
        public Context BaseContext { get; private set; }

        internal void AttachBaseContext(Context baseContext) => BaseContext = baseContext;
        public override Context ApplicationContext => BaseContext.ApplicationContext;
        public override PackageManager PackageManager => BaseContext.PackageManager;
        public override string PackageName => BaseContext.PackageName;
        public override Resources Resources => BaseContext.Resources;
        public override Resources.Theme Theme => BaseContext.Theme;
        public override Java.Lang.Object GetSystemService(string name) => BaseContext.GetSystemService(name);
        public override ComponentName StartService(Intent service) => BaseContext.StartService(service);
        public override void StartActivity(Intent intent) => BaseContext.StartActivity(intent);
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 0x04000000, NewTask = 0x10000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        internal const ActivityFlags ClearTask = (ActivityFlags)0x00008000;

        internal Type Component;
        internal ActivityFlags Flags;
        internal string MimeType;
        internal Net.Uri Data;
        internal Dictionary<string, object> ExtraMap;

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>
        /// The package context is ignored and only the type is kept in this stub, so the component
        /// carries no package name, unlike Android, which builds a ComponentName from the context's
        /// package and the class.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }

        public Bundle Extras => ExtraMap == null ? null : new Bundle(ExtraMap);
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public string GetStringExtra(string name) => ExtraMap != null && ExtraMap.TryGetValue(name, out var value) ? value as string : null;
        public void RemoveExtra(string name) => ExtraMap?.Remove(name);

        public Intent SetType(string type)
        {
            MimeType = type;
            Data = null;
            return this;
        }

        public Intent SetData(Net.Uri data)
        {
            Data = data;
            MimeType = null;
            return this;
        }

        public Intent SetClass(Context packageContext, Type type)
        {
            Component = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public ComponentName ResolveActivity(PackageManager pm) => pm.Resolve(this);

        Intent Put(string name, object value)
        {
            (ExtraMap ??= new Dictionary<string, object>())[name] = value;
            return this;
        }

        internal Intent Copy()
        {
            var copy = new Intent(Action) { Component = Component, Flags = Flags, MimeType = MimeType, Data = Data };
            copy.ExtraMap = ExtraMap == null ? null : new Dictionary<string, object>(ExtraMap);
            return copy;
        }

        /// <summary>
        /// The component is printed as the type's full name alone in this stub, while Android
        /// prints cmp= followed by the package and class of its ComponentName.
        /// </summary>
        public override string ToString() =>
            "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") +
            (MimeType != null ? "typ=" + MimeType + " " : "") + (Component != null ? "cmp=" + Component.FullName + " " : "") + "}";
    }

    public class ComponentName : Java.Lang.Object
    {
        internal ComponentName(string package, string className)
        {
            Package = package;
            ClassName = className;
        }

        internal string Package { get; }
        internal string ClassName { get; }

        public override string ToString() => "ComponentInfo{" + Package + "/" + ClassName + "}";
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute { }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Portrait = 1 }

    public enum LaunchMode { SingleTask = 2 }

    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum PackageInfoFlags { }

    public class PackageManager : Java.Lang.Object
    {
        internal PackageManager() { }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // An unknown package name throws a Java.Lang.RuntimeException whose message starts
            // with NameNotFoundException in this stub, where Android throws the checked
            // PackageManager.NameNotFoundException; the flags argument is ignored here.
            if (packageName != Phone.Package.Name)
            {
                throw new Java.Lang.RuntimeException("NameNotFoundException: " + packageName);
            }
            return new PackageInfo(Phone.VersionName ?? Phone.Package.VersionName);
        }

        internal ComponentName Resolve(Intent intent)
        {
            if (intent.Component != null)
            {
                return Phone.Package.IsActivity(intent.Component) ? new ComponentName(Phone.Package.Name, intent.Component.FullName) : null;
            }
            var app = Phone.OtherAppFor(intent);
            return app == null ? null : new ComponentName(app, app + ".Activity");
        }
    }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName)
        {
            VersionName = versionName;
        }

        public string VersionName { get; }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal Resources(ResourceTable table)
        {
            Table = table;
        }

        internal ResourceTable Table { get; }

        public Graphics.Color GetColor(int id) => new Graphics.Color(Table.Color(id));

        public sealed class Theme : Java.Lang.Object
        {
            readonly List<string> _styles = new List<string>();

            internal Theme(Resources resources)
            {
                Resources = resources;
            }

            internal Resources Resources { get; }

            internal void ApplyStyle(int resId) => _styles.Add(Resources.Table.StyleName(resId));

            public bool ResolveAttribute(int resid, Util.TypedValue outValue, bool resolveRefs)
            {
                for (int i = _styles.Count - 1; i >= 0; i--)
                {
                    if (Resources.Table.ResolveAttribute(_styles[i], resid, resolveRefs, out int data))
                    {
                        outValue.Data = data;
                        return true;
                    }
                }
                return false;
            }
        }
    }
}

namespace Android.Provider
{
    public static class CalendarContract
    {
        public const string ExtraEventBeginTime = "beginTime";

        public static class Events
        {
            public static Net.Uri ContentUri { get; } = new Net.Uri("content://com.android.calendar/events");
        }

        public static class EventsColumns
        {
            public const string Description = "description";
            public const string Title = "title";
        }
    }
}
