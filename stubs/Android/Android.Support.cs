// Stand-in for the Android Support libraries the head calls: ContextCompat.CheckSelfPermission and
// ActivityCompat (support-v4), answered by AndroidStandIn.Phone's permission policy, and the design
// library's Snackbar, recorded by AndroidStandIn.Phone.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using AndroidStandIn;

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        protected ContextCompat() { }

        public static Permission CheckSelfPermission(Context context, string permission) =>
            Phone.Holds(permission) ? Permission.Granted : Permission.Denied;
    }
}

namespace Android.Support.V4.App
{
    public class ActivityCompat : V4.Content.ContextCompat
    {
        protected ActivityCompat() { }

        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
        }

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) =>
            !Phone.Holds(permission) && Phone.Permissions.Rationale.Contains(permission);

        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            Phone.RequestPermissions(activity, permissions, requestCode);
    }
}

namespace Android.Support.Design.Widget
{
    public sealed class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        readonly SnackbarRecord _record;

        Snackbar(SnackbarRecord record)
        {
            _record = record;
        }

        public static Snackbar Make(View view, string text, int duration)
        {
            // Only a null view throws here, while Android's Snackbar also throws when neither the
            // view nor any of its ancestors is a CoordinatorLayout or a FrameLayout that can hold
            // it.
            if (view == null)
            {
                throw new Java.Lang.IllegalArgumentException("The view has no parent that can hold a snackbar");
            }
            var record = new SnackbarRecord(view, text);
            Phone.Add(Phone.SnackbarList, record);
            return new Snackbar(record);
        }

        public Snackbar SetAction(string text, Action<View> clickHandler)
        {
            _record.ActionText = text;
            _record.Action = clickHandler;
            return this;
        }

        public void Show() => _record.Shown = true;
    }
}
