// Stand-in for Mono.Android's small namespaces: Android.Manifest and Android.Resource (framework constants),
// Android.Runtime (the resource designer attribute), Android.OS (Bundle, Build, PowerManager and its
// reference-counted wake lock), Android.Util (Log, TypedValue), Android.Graphics.Color and Android.Net
// (Uri, ConnectivityManager, NetworkInfo). Device values come from AndroidStandIn.Phone.
using System;
using System.Collections.Generic;
using AndroidStandIn;

namespace Android
{
    public static class Manifest
    {

        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Internet = "android.permission.INTERNET";
            public const string ReceiveBootCompleted = "android.permission.RECEIVE_BOOT_COMPLETED";
            public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public static class Resource
    {

        public static class Id
        {
            public const int Content = 16908290;
        }
    }
}

namespace Android.Runtime
{
    /// <summary>Names the head's generated Resource class, as the real designer file does.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map;

        internal Bundle(IDictionary<string, object> map = null)
        {
            Map = map == null ? new Dictionary<string, object>() : new Dictionary<string, object>(map);
        }

        public bool ContainsKey(string key) => Map.ContainsKey(key);
        public string GetString(string key) => Map.TryGetValue(key, out var value) ? value as string : null;
    }

    public static class Build
    {
        public static string Manufacturer => Phone.Manufacturer;
        public static string Model => Phone.Model;

        public static class VERSION
        {
            public static string Release => Phone.OsRelease;
        }
    }

    public enum WakeLockFlags { Partial = 1 }

    public sealed class PowerManager : Java.Lang.Object
    {
        internal PowerManager() { }

        public static PowerManager FromContext(Content.Context context) =>
            (PowerManager)context.GetSystemService(Content.Context.PowerService);

        /// <summary>
        /// The level and flags are ignored in this stub, which only records the tag, while Android
        /// uses them to choose what the wake lock keeps on.
        /// </summary>
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag)
        {
            var wakeLock = new WakeLock(new WakeLockRecord(tag));
            Phone.Add(Phone.WakeLockList, wakeLock.Record);
            return wakeLock;
        }

        public sealed class WakeLock : Java.Lang.Object
        {
            internal WakeLock(WakeLockRecord record)
            {
                Record = record;
            }

            internal WakeLockRecord Record { get; }

            public void Acquire()
            {
                lock (Record)
                {
                    Record.Count++;
                }
            }

            public void Release()
            {
                lock (Record)
                {
                    if (Record.Count == 0)
                    {
                        throw new Java.Lang.RuntimeException("The wake lock " + Record.Tag + " was released more often than it was taken");
                    }
                    Record.Count--;
                }
            }
        }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            var line = "D/" + tag + ": " + msg;
            Phone.Add(Phone.LogList, line);
            return System.Text.Encoding.UTF8.GetByteCount(line);
        }
    }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; internal set; }
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;
        public static implicit operator int(Color color) => color._argb;
        public override string ToString() => "#" + ((uint)_argb).ToString("X8");
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        internal Uri(string text)
        {
            _text = text;
        }

        public override string ToString() => _text;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager() { }
        public NetworkInfo ActiveNetworkInfo => Phone.NetworkConnected is bool connected ? new NetworkInfo(connected) : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(bool connected)
        {
            IsConnected = connected;
        }

        public bool IsConnected { get; }
    }
}
