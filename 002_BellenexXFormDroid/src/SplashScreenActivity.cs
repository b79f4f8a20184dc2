/*
 * Launcher activity that checks the boot-completed permission, then either starts MainActivity or
 * first asks for a batch of runtime permissions. Control runs from OnCreate to CheckPermission,
 * then either straight to DoStart or to a permission request. The answer arrives in
 * OnRequestPermissionsResult, which starts MainActivity or closes the task. NoHistory drops the
 * splash from the back stack once it is left.
 */
using Android;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using FFImageLoading.Forms.Droid;
using System;

namespace Bellenex.XForm.Droid
{
    [Activity(
        Theme = "@style/Theme.Splash",
        MainLauncher = true,
        NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges= 
            Android.Content.PM.ConfigChanges.Orientation 
            | Android.Content.PM.ConfigChanges.ScreenSize
    )]
    public class SplashScreenActivity : Activity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        #region Properties
        /// <summary>
        /// Matched in OnRequestPermissionsResult; results carrying any other code are ignored.
        /// </summary>
        public int RequestCode { get; set; } = 1;
        #endregion
        #region Field
        View _layout;
        #endregion
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Captured before any view is set, so this can be null; the rationale Snackbar below
            // then falls back to the content view.
            _layout = Window.CurrentFocus;
            // Sets up the image-loading renderer before any Forms page uses it.
            CachedImageRenderer.Init();
            CheckApplicationPermissions();
        }

        private void CheckApplicationPermissions()
        {
            // Only this permission decides whether the request is shown at all.
            CheckPermission(Manifest.Permission.ReceiveBootCompleted, "The application needs to run at boot time.");
        }

        public async void CheckPermission(string permission, string prompt)
        {

            if (ContextCompat.CheckSelfPermission(this, permission) != Permission.Granted)
            {
                // When it is missing, the whole list is requested at once.
                string[] permissions = new string[] {
                    Manifest.Permission.ReceiveBootCompleted,
                    Manifest.Permission.Internet,
                    Manifest.Permission.CallPhone,
                    Manifest.Permission.AccessFineLocation,
                    Manifest.Permission.AccessCoarseLocation,
                    Manifest.Permission.WriteCalendar
                };

                // True after an earlier denial that did not choose "don't ask again". A snackbar
                // then shows the prompt, and the request is made only when OK is tapped.
                if (ActivityCompat.ShouldShowRequestPermissionRationale(this, permission))
                {
                    Snackbar.Make(_layout ?? FindViewById(Android.Resource.Id.Content), prompt, Snackbar.LengthIndefinite)
                        .SetAction("OK", v => ActivityCompat.RequestPermissions(this, permissions, RequestCode))
                        .Show();
                }
                else
                {
                    RequestPermissions(permissions, RequestCode);
                }
            }
            else
            {
                DoStart();
            }
        }

        private void DoStart()
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            // A failure to start MainActivity is only logged, which leaves the splash on screen.
            try
            {
                StartActivity(intent);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == RequestCode)
            {
                // Only the first result, the boot-completed one, decides. Granted starts
                // MainActivity, whatever happened to the other permissions. A denial, or an empty
                // result array, closes the task.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    DoStart();
                }
                else
                {
                    FinishAffinity();
                }
            }
        }
    }
}
