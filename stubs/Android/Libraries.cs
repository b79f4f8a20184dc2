// Stand-in for the libraries the head calls besides Android: HockeyApp (crash, update, metrics and
// feedback managers, calls recorded), Xamarin.Auth (AccountStore kept in a JSON file in the app data
// folder, keyed like the real keystore alias), FFImageLoading's CachedImageRenderer.Init and
// Xamarin.FormsMaps.Init (recorded), and the two Xamarin.Forms.Themes types the head names in typeof.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using AndroidStandIn;

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(global::Android.Content.Context context, string appIdentifier) =>
            Phone.Call("HockeyApp.CrashManager.Register", context, appIdentifier);
    }

    public static class UpdateManager
    {
        public static void Register(global::Android.App.Activity activity, string appIdentifier) =>
            Phone.Call("HockeyApp.UpdateManager.Register", activity, appIdentifier);

        public static void Unregister() => Phone.Call("HockeyApp.UpdateManager.Unregister");
    }

    public static class FeedbackManager
    {
        static global::Android.App.Activity _screenshotActivity;

        public static void Register(global::Android.Content.Context context, string appIdentifier) =>
            Phone.Call("HockeyApp.FeedbackManager.Register", context, appIdentifier);

        public static void SetActivityForScreenshot(global::Android.App.Activity activity)
        {
            _screenshotActivity = activity;
            Phone.Call("HockeyApp.FeedbackManager.SetActivityForScreenshot", activity);
        }

        /// <summary>Records a screenshot of the activity set for screenshots; it is saved to external storage if that may be written.</summary>
        public static void TakeScreenshot(global::Android.Content.Context context) =>
            Phone.Call("HockeyApp.FeedbackManager.TakeScreenshot", _screenshotActivity.GetType().Name,
                Phone.Holds(global::Android.Manifest.Permission.WriteExternalStorage) ? "saved" : "not saved");

        public static void ShowFeedbackActivity(global::Android.Content.Context context, params global::Android.Net.Uri[] attachments) =>
            Phone.Call("HockeyApp.FeedbackManager.ShowFeedbackActivity", context, attachments.Length + " attachment(s)");
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(global::Android.Content.Context context, global::Android.App.Application application, string appIdentifier) =>
            Phone.Call("HockeyApp.MetricsManager.Register", context, application, appIdentifier);
    }
}

namespace Xamarin.Auth
{
    public class Account
    {
        public string Username { get; set; }

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public abstract class AccountStore
    {
        /// <summary>
        /// The context is ignored in this stub, and accounts go to a JSON file under the local
        /// application data folder, while Xamarin.Auth on Android keeps them in a keystore file in
        /// the app's private storage.
        /// </summary>
        public static AccountStore Create(global::Android.Content.Context context) => new FileAccountStore();
        public abstract void Save(Account account, string serviceId);
        public abstract IEnumerable<Account> FindAccountsForService(string serviceId);
        public abstract void Delete(Account account, string serviceId);

        sealed class Entry
        {
            public string Alias { get; set; }
            public string ServiceId { get; set; }
            public string Username { get; set; }
            public Dictionary<string, string> Properties { get; set; }
        }

        /// <summary>The entries live in one JSON file of the app data folder, resolved at each call.</summary>
        sealed class FileAccountStore : AccountStore
        {
            static readonly object Gate = new object();
            static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Xamarin.Auth", "accounts.json");

            static List<Entry> Load() =>
                File.Exists(FilePath) ? JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(FilePath)) : new List<Entry>();

            static void Store(List<Entry> entries)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonSerializer.Serialize(entries));
            }

            public override void Save(Account account, string serviceId)
            {
                lock (Gate)
                {
                    var entries = Load();
                    var entry = new Entry { Alias = account.Username + "-" + serviceId, ServiceId = serviceId, Username = account.Username, Properties = new Dictionary<string, string>(account.Properties) };
                    int index = entries.FindIndex(e => e.Alias == entry.Alias);
                    if (index >= 0)
                    {
                        entries[index] = entry;
                    }
                    else
                    {
                        entries.Add(entry);
                    }
                    Store(entries);
                }
            }

            public override IEnumerable<Account> FindAccountsForService(string serviceId)
            {
                lock (Gate)
                {
                    return Load().Where(e => e.ServiceId == serviceId).Select(e =>
                    {
                        var account = new Account { Username = e.Username };
                        foreach (var p in e.Properties)
                        {
                            account.Properties.Add(p.Key, p.Value);
                        }
                        return account;
                    }).ToList();
                }
            }

            public override void Delete(Account account, string serviceId)
            {
                lock (Gate)
                {
                    var entries = Load();
                    entries.RemoveAll(e => e.Alias == account.Username + "-" + serviceId);
                    Store(entries);
                }
            }
        }
    }
}

namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {

        public static void Init() => Phone.Call("FFImageLoading.CachedImageRenderer.Init");
    }
}

namespace Xamarin
{
    public static class FormsMaps
    {
        /// <summary>
        /// The bundle is ignored in this stub, while Xamarin.Forms.Maps hands it on to its map
        /// renderer for the map views it creates.
        /// </summary>
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle) =>
            Phone.Call("Xamarin.FormsMaps.Init", activity);
    }
}

namespace Xamarin.Forms.Themes
{
    public class LightThemeResources { }
}

namespace Xamarin.Forms.Themes.Android
{
    public class UnderlineEffect { }
}
