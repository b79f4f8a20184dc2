/*
 * Supplies device model, OS and app version strings, and hands out the push token, starting
 * registration when none is known yet. The constructor re-raises App.DeviceTokenAvailable as this
 * instance's DeviceTokenAvailable event. GetDeviceToken either answers at once from
 * App.DeviceToken, or attaches the callback to App.DeviceTokenAvailable and starts PushService,
 * which later sets the token.
 */
using System;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Android.Util;
using Android.Widget;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Uri = Android.Net.Uri;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceDeviceInfo : IServiceDeviceInfo
    {
        public event EventHandler DeviceTokenAvailable;
        public ServiceDeviceInfo()
        {
            // The sender from App is dropped; listeners receive this instance and null event args.
            App.DeviceTokenAvailable += (s) =>
            {
                DeviceTokenAvailable?.Invoke(this, null);
            };

        }

        public DeviceInfo GetAllDeviceInfo()
        {
            return new DeviceInfo
            {
                AppVersion = GetAppVersion(),
                DeviceModel = GetDeviceModel(),
                OsVersion = GetOsVersion()
            };
        }

        public string GetDeviceModel()
        {
            string manufacturer = Build.Manufacturer;
            string model = Build.Model;
            // Avoids repeating the maker. Maker "abc" with model "abc one" gives "ABC ONE", while
            // model "x1" gives "ABC X1". StartsWith is case-sensitive, so maker "Abc" with model
            // "abc one" gives "ABC ABC ONE".
            if (model.StartsWith(manufacturer))
            {
                return model.ToUpper();
            }
            return manufacturer.ToUpper() + " " + model.ToUpper();
        }

        public string GetOsVersion()
        {
            return $"Android - {Build.VERSION.Release}";
        }

        public string GetAppVersion()
        {
            var context = Xamarin.Forms.Forms.Context;
            return Xamarin.Forms.Forms.Context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public string GetPlatform()
        {
            return "Android";
        }

        public void GetDeviceToken(Action<string> callback)
        {
            if (string.IsNullOrEmpty(App.DeviceToken))
            {
                // Without Play Services the callback is still attached but no registration starts,
                // so it fires only if the token is set elsewhere.
                App.DeviceTokenAvailable += callback;
                if (IsPlayServicesAvailable())
                {
                    Intent intent = new Intent(MainActivity.Instance, typeof(PushService));
                    MainActivity.Instance.StartService(intent);
                }
            }
            else
            {
               callback?.Invoke(App.DeviceToken);
            }
        }

        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(MainActivity.Instance);
            // Any code other than Success returns false; the two branches differ only in what is
            // logged.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Log.Debug("MainActivity", GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                {
                    Log.Debug("MainActivity", "Sorry, this device does not support remote notifications");
                }
                return false;
            }
            else
            {
                Log.Debug("MainActivity", "Google Play Services is available.");
                return true;
            }
        }
    }
}
