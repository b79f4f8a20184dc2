using System;
using System.Globalization;
using Android.App;
using Android.Content.Res;
using Bellenex.Core.Services;

namespace Bellenex.XForm.Droid.Services
{
    public class LocalizationService : ILocalizationService
    {
        private static CultureInfo _locale;

        /// <summary>
        /// Runs once, before first use; reads the saved user so the chosen language applies from
        /// the start.
        /// </summary>
        static LocalizationService()
        {
            var user = new LoginService().GetUser();
            if (user == null)
            {
                _locale = DefaultCulture();
            }
            else
            {
                // Only "French" and "English" are known; any other value falls back to the device
                // culture.
                switch (user.PreferedLanguage)
                {
                    case "French":
                        _locale = new CultureInfo("fr");
                        break;
                    case "English":
                        _locale = new CultureInfo("en");
                        break;
                    default:
                        _locale = DefaultCulture();
                        break;
                }
            }
        }

        /// <summary>
        /// Any culture whose name starts with "fr" (for example "fr-CA") gives "fr"; every other
        /// gives "en".
        /// </summary>
        private static CultureInfo DefaultCulture()
        {
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            return ci.Name.StartsWith("fr") ? new CultureInfo("fr") : new CultureInfo("en");
        }

        /// <summary>
        /// Each new instance applies the stored culture again to the thread that creates it.
        /// </summary>
        public LocalizationService()
        {
            if (_locale != null)
                SetLocale(_locale);
        }

        public bool SetLocale(CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

            // Also sets the defaults so threads started later use this culture, not only the
            // current thread.
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
            // The app's texts follow it too, whichever thread reads them.
            AppResources.Culture = ci;

            Console.WriteLine("CurrentCulture set: " + ci.Name);
            _locale = ci;
            return true;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            return _locale;
        }

        private string AndroidToDotnetLanguage(string androidLanguage)
        {
            Console.WriteLine("Android Language:" + androidLanguage);
            var netLanguage = androidLanguage;
            switch (androidLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" has different code in  .NET
                    netLanguage = "de-CH"; // closest supported
                    break;
            }

            Console.WriteLine(".NET Language/Locale:" + netLanguage);
            return netLanguage;
        }

        private string ToDotnetFallbackLanguage(PlatformCulture platCulture)
        {
            Console.WriteLine(".NET Fallback Language:" + platCulture.LanguageCode);
            // For example "pt-BR" gives "pt"; only "gsw" is mapped to something else.
            var netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);
            switch (platCulture.LanguageCode)
            {
                case "gsw":
                    netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
                    break;
            }
            Console.WriteLine(".NET Fallback Language/Locale:" + netLanguage + " (application-specific)");
            return netLanguage;
        }
    }
}
