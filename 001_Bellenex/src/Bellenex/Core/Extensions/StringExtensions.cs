using System;
using System.Net;
using System.Text.RegularExpressions;
using Bellenex.Core.Services;
using Bellenex.XForm;
using Xamarin.Forms;

namespace Bellenex.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Time elapsed since a UTC date of the same day, in words: just now, minutes or hours
        /// ago.
        /// </summary>
        public static string GetPrettyDate(DateTime date)
        {
            var elapsed = DateTime.UtcNow - date;
            if (elapsed.TotalMinutes < 1)
            {
                return AppResources.PrettyDate_JustNow;
            }
            if (elapsed.TotalHours < 1)
            {
                return string.Format(AppResources.PrettyDate_MinutesAgo, (int)elapsed.TotalMinutes);
            }
            return string.Format(AppResources.PrettyDate_HoursAgo, (int)elapsed.TotalHours);
        }

        public static string UppercaseFirst(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return s;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// Line breaks and block ends become new lines, other tags are dropped and entities
        /// decoded.
        /// </summary>
        public static string ToText(this string html)
        {
            var text = Regex.Replace(html, @"<\s*br\s*/?\s*>|<\s*/\s*(p|div|li|h[1-6])\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return WebUtility.HtmlDecode(text).Trim();
        }

        /// <summary>
        /// Shows the message in a toast from the main thread. The notifier takes no type, so the
        /// type only documents the caller's intent.
        /// </summary>
        public static void ToToast(this string message, ToastNotificationType type)
        {
            Device.BeginInvokeOnMainThread(() => DependencyService.Get<IToastNotifier>().Toast(message));
        }
    }
}
