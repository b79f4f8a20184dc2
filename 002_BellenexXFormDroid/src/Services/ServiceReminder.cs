using System;
using Android.Content;
using Android.Provider;
using Bellenex.Core.Services;

namespace Bellenex.XForm.Droid.Services
{
    public class ServiceReminder : IServiceReminder
    {
        /// <summary>
        /// Opens the calendar on a new event holding the title, the message and the start time; the
        /// user saves it there.
        /// </summary>
        public void CreateReminder(DateTime dateTime, string title, string message)
        {
            Intent intent = new Intent(Intent.ActionInsert);
            intent.SetData(CalendarContract.Events.ContentUri);
            intent.PutExtra(CalendarContract.ExtraEventBeginTime, new DateTimeOffset(dateTime).ToUnixTimeMilliseconds());
            intent.PutExtra(CalendarContract.EventsColumns.Title, title);
            intent.PutExtra(CalendarContract.EventsColumns.Description, message);
            Xamarin.Forms.Forms.Context.StartActivity(intent);
        }
    }
}
