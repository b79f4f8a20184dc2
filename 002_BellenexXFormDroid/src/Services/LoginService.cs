/*
 * Keeps the signed-in user as JSON in a Xamarin.Auth account stored under one fixed service id,
 * reads it back, and deletes it on logout. Every store is opened through MainActivity.Instance's
 * context, so MainActivity must exist before any call.
 */
using Android.App;
using Android.Content;
using Bellenex.XForm.Droid;
using GALVANIX.VirtualAssistant.Api.Models;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Auth;
using Newtonsoft.Json;

namespace Bellenex.XForm.Droid.Services
{
    public class LoginService : Core.Services.ILoginService
    {
        public void SaveAccount(User user)
        {
            Account account = new Account() { Username = "{B319E28B-A241-42E6-AF72-A899A6D087F2}" };
            account.Properties.Add("User", JsonConvert.SerializeObject(user));
            AccountStore.Create(MainActivity.Instance.BaseContext).Save(account, "{B319E28B-A241-42E6-AF72-A899A6D087F2}");
        }

        public User GetUser()
        {
            // If several accounts were saved, the last one the store lists wins; null means nobody
            // is signed in.
            var account = AccountStore.Create(MainActivity.Instance.BaseContext).FindAccountsForService("{B319E28B-A241-42E6-AF72-A899A6D087F2}").LastOrDefault();
            if (account == null)
                return null;

            return JsonConvert.DeserializeObject<User>(account.Properties["User"]);
        }

        public void Logout()
        {
            var account = AccountStore.Create(MainActivity.Instance.BaseContext).FindAccountsForService("{B319E28B-A241-42E6-AF72-A899A6D087F2}").FirstOrDefault();
            if (account != null)
            {
                // A LoggingOut subscriber can set Cancel to keep both the account and the running
                // app.
                var ev = new CancelEventArgs();
                LoggingOut?.Invoke(this, ev);
                if (ev.Cancel) return;

                AccountStore.Create(MainActivity.Instance.BaseContext).Delete(account, "{B319E28B-A241-42E6-AF72-A899A6D087F2}");
                // FinishAffinity closes MainActivity and the activities below it in its task.
                MainActivity.Instance.FinishAffinity();
            }
        }

        public void Restart()
        {
            // Closes the same task without touching the stored account.
            MainActivity.Instance.FinishAffinity();
        }

        public event EventHandler<CancelEventArgs> LoggingOut;
    }
}
