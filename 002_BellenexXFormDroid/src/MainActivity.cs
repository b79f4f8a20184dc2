/*
 * Hosts the Xamarin.Forms app as its Android activity. OnCreate initializes Forms and maps,
 * registers the HockeyApp crash, update, metrics and feedback managers, copies the theme's primary
 * color into the Forms accent color, then loads App. The static Instance and IsRunning expose the
 * activity and whether it sits between resume and pause, and a static event forwards menu
 * selections to shared code. Screenshot feedback goes through RequestStoragePermission, which
 * either calls DoFeedback at once or waits for OnRequestPermissionsResult with the matching
 * request code. Each resume hands any "payload" intent extra to the app once.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Views;

namespace Bellenex.XForm.Droid
{
    [Activity(Icon = "@drawable/trans", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        MainLauncher = false, Theme = "@style/WaxTheme", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsApplicationActivity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        /// <summary>
        /// Read from the window focus before base.OnCreate, so it can be null; the rationale
        /// snackbar then anchors to the content view instead.
        /// </summary>
        View layout;
        public MainActivity()
        {
            // Each construction overwrites the static reference, so DoFeedback and other static
            // users see the most recently created activity.
            Instance = this;
        }

        public static MainActivity Instance { get; private set; }
        /// <summary>
        /// True from OnResume until OnPause, letting other code ask whether the activity is in the
        /// foreground.
        /// </summary>
        public static bool IsRunning { get; private set; }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Options and context menu selections both raise the same static event before the base
            // handling runs.
            ContextItemSelected?.Invoke(item);
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            ContextItemSelected?.Invoke(item);
            return base.OnContextItemSelected(item);
        }

        public static event Action<IMenuItem> ContextItemSelected;

        protected override void OnCreate(Bundle bundle)
        {
            layout = Window.CurrentFocus;

            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);

            Xamarin.FormsMaps.Init(this, bundle);


            HockeyApp.Android.CrashManager.Register(this, Bellenex.XForm.App.Settings.HockeyAppApiKey);
            HockeyApp.Android.UpdateManager.Register(this, Bellenex.XForm.App.Settings.HockeyAppApiKey);
            HockeyApp.Android.Metrics.MetricsManager.Register(this, Application, Bellenex.XForm.App.Settings.HockeyAppApiKey);
            HockeyApp.Android.FeedbackManager.Register(this, Bellenex.XForm.App.Settings.HockeyAppApiKey);

            // Resolves colorPrimary from the active theme and scales its 0–255 channels to the 0–1
            // range Forms uses (a channel of 200 becomes about 0.784), then writes the result into
            // the static Color.Accent property by reflection so Forms controls pick up the theme
            // color.
            var val = new global::Android.Util.TypedValue();
            Theme.ResolveAttribute(Resource.Attribute.colorPrimary, val, true);
            var col = new global::Android.Graphics.Color(val.Data);
            var p = typeof(Xamarin.Forms.Color).GetProperty("Accent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            var color = new Xamarin.Forms.Color(col.R / 255.0, col.G / 255.0, col.B / 255.0, col.A / 255.0);
            p.SetValue(null, color, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.SetProperty, null, null, System.Globalization.CultureInfo.CurrentCulture);

            //Force the linker not to strip this assembly.
            var id = typeof(Xamarin.Forms.Themes.LightThemeResources);
            id = typeof(Xamarin.Forms.Themes.Android.UnderlineEffect);
            try
            {
                // App receives the dependency registrator; any failure is written to the console
                // under a marker and rethrown, so startup still fails.
                LoadApplication(new App(new AppSettings.DependencyRegistrator()));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("---- FATAL ERROR ---- ");
                System.Console.WriteLine(ex);
                System.Console.WriteLine(string.Empty);
                throw ex;
            }
        }

        

        /// <summary>
        /// Without the permission, this either shows an indefinite snackbar explaining why, whose
        /// OK button makes the request, or requests straight away; the grant arrives later in
        /// OnRequestPermissionsResult. With the permission already granted, feedback starts
        /// immediately.
        /// </summary>
        public async void RequestStoragePermission()
        {
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.WriteExternalStorage))
                {
                    var anchor = layout ?? FindViewById(Android.Resource.Id.Content);
                    Snackbar.Make(anchor, "Storage access is required to take screenshots", Snackbar.LengthIndefinite).SetAction("OK", v => ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.WriteExternalStorage }, App.Settings.RequestCode)).Show();
                }
                else
                {
                    ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.WriteExternalStorage }, App.Settings.RequestCode);
                }
            }
            else
            {
                DoFeedback();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == App.Settings.RequestCode)
            {
                // Only one permission is requested with this code, so the first grant result
                // decides; an empty array, as after a cancelled dialog, does nothing.
                if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    DoFeedback();
                }
            }
        }

        /// <summary>
        /// Static and working through Instance, so it relies on the constructor having run before
        /// any permission result or direct call arrives.
        /// </summary>
        static void DoFeedback()
        {
            HockeyApp.Android.FeedbackManager.SetActivityForScreenshot(Instance);
            HockeyApp.Android.FeedbackManager.TakeScreenshot(Instance.ApplicationContext);
            HockeyApp.Android.FeedbackManager.ShowFeedbackActivity(Instance.ApplicationContext);
        }


        protected override void OnResume()
        {
            IsRunning = true;

            // Runs on every resume; the payload is taken off the intent once handed to the app.
            ProcessNotificationPayload();

            base.OnResume();
        }

        // The running activity gets a new intent (single task); it replaces the old one.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            Intent = intent;
        }

        async void ProcessNotificationPayload()
        {
            if (Intent != null && Intent.Extras != null)
            {
                if (Intent.Extras.ContainsKey("payload"))
                {
                    var payload = Intent.Extras.GetString("payload");
                    // Removing the extra before dispatch keeps later resumes from handing the same
                    // payload to the app again.
                    Intent.RemoveExtra("payload");
                    App.Current.OnIncomingPayload(payload);
                }
            }
        }

        protected override void OnPause()
        {
            IsRunning = false;
            HockeyApp.Android.UpdateManager.Unregister();

            base.OnPause();
        }

        protected override void OnDestroy()
        {
            HockeyApp.Android.UpdateManager.Unregister();
            base.OnDestroy();
        }

        /// <summary>
        /// Ignores the requested resid and always applies WaxTheme, whatever theme the system asks
        /// for.
        /// </summary>
        protected override void OnApplyThemeResource(Android.Content.Res.Resources.Theme theme, int resid, bool first)
        {
            base.OnApplyThemeResource(theme, Resource.Style.WaxTheme, first);
        }

        public override void OpenContextMenu(View view)
        {
            base.OpenContextMenu(view);
        }

        public override bool OnKeyDown(Android.Views.Keycode keyCode, KeyEvent e)
        {
            return base.OnKeyDown(keyCode, e);
        }

        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            // The menu key is consumed here and reported to App; returning true keeps the base
            // class from handling it, while every other key is logged and passed to the base.
            if (keyCode == Keycode.Menu)
            {
                App.InvokeMenuPressed();
                return true;
            }
            else
            {
                System.Console.WriteLine("Non menukey");
                return base.OnKeyUp(keyCode, e);
            }
        }
    }
}
