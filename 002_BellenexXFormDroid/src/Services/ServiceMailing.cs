/*
 * Opens the user's mail app with addresses, subject and body filled in, using an ACTION_SEND
 * intent of type message/rfc822. The shorter overloads fill the missing parts with empty strings
 * and pass everything to the list overload. That overload does nothing when no installed activity
 * handles such an intent.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Bellenex.Core.Services;
using Bellenex.Core;
using Bellenex.XForm;
using Bellenex.XForm.Droid;
using Bellenex.XForm.Helpers;
using Uri = Android.Net.Uri;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceMailing : IServiceMailing
    {
        public bool CanSendEmail
        {
            get
            {
                PackageManager pm = Application.Context.PackageManager;
                Intent emailIntent = new Intent(Intent.ActionSend);
                emailIntent.SetType("message/rfc822");
                // True when at least one installed activity resolves the mail intent.
                return emailIntent.ResolveActivity(pm) != null;
            }
        }

        public async Task SendEmail(string address)
        {
            await SendEmail(address, string.Empty, string.Empty);
        }

        public async Task SendEmail(string address, string subject)
        {
            await SendEmail(address, subject, string.Empty);
        }

        public async Task SendEmail(string address, string subject, string body)
        {
            await SendEmail(new[] { address }, subject, body);
        }

        public async Task SendEmail(System.Collections.Generic.IList<string> addresses, string subject, string body)
        {
            if (!CanSendEmail)
            {
                return;
            }
            // Copied into an array because EXTRA_EMAIL is read as a string array.
            var arrayAddress = new string[addresses.Count];
            for (int i = 0; i < addresses.Count; i++)
            {
                arrayAddress[i] = addresses[i];
            }

            Intent email = new Intent(Intent.ActionSend);
            email.PutExtra(Intent.ExtraEmail, arrayAddress);
            email.PutExtra(Intent.ExtraSubject, subject);
            email.PutExtra(Intent.ExtraText, body);
            email.SetType("message/rfc822");

            Xamarin.Forms.Forms.Context.StartActivity(email);
            // The task completes as soon as the mail app is launched; nothing reports whether a
            // mail was actually sent.
            await  Task.FromResult(1);
        }

    }


}
