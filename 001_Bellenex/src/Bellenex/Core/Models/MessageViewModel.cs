/*
 * Holds one chat message for display: its demand, its sender, its text, its attachments, its type
 * and an untyped inner object. DateMessageFormated turns the timestamp into a local, relative
 * label. It takes the first case that matches: today, yesterday, earlier in the same week, or
 * month and day.
 */
using System;
using System.Collections.Generic;
using Bellenex.XForm;
using Bellenex.Core.Extensions;
using GalaSoft.MvvmLight.Command;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using System.Globalization;
using GalaSoft.MvvmLight;

namespace Bellenex.Core.Models
{
    public class MessageViewModel
    {
        public MessageViewModel()
        {
            
        }

        /// <summary>
        /// DateMessage is stamped in UTC, which DateMessageFormated expects because it compares
        /// with UtcNow and calls ToLocalTime.
        /// </summary>
        public MessageViewModel(Guid idDemand)
        {
            IdDemand = idDemand;
            DateMessage = DateTime.UtcNow;
        }

        /// <summary>
        /// The date is stored as given, and DateMessageFormated reads it as UTC.
        /// </summary>
        public MessageViewModel(Guid idDemand, DateTime dateMessage)
        {
            IdDemand = idDemand;
            DateMessage = dateMessage;
        }

        private IList<MessageAttachment> _attachments;

        public Guid IdDemand { get; set; }
        public Guid? IdDemandMessage { get; set; }
        public Guid IdSender { get; set; }

        public string Message { get; set; }

        public DateTime DateMessage { get; set; }

        public bool IsMessageFromMe { get; set; }

        public bool IsMessageRichText { get; set; }

        /// <summary>
        /// An empty list is created on first read, also after being set to null, so callers can add
        /// items without a null check.
        /// </summary>
        public IList<MessageAttachment> Attachments {
            get { return _attachments ?? (_attachments = new List<MessageAttachment>()); }
            set { _attachments = value; }
        }

        public bool IsMessageFromOther => !IsMessageFromMe;

        public TypesMessage MessageType { get; set; }

        public object InnerObject { get; set; }

        public string DateMessageFormated
        {
            get
            {
                // A message dated now or later skips the if and yields this empty string.
                var result = "";
                var now = DateTime.UtcNow;

                if (DateMessage < now)
	            {
                    // Days are compared in local time, the time that is shown.
                    var culture = App.CurrentCulture;
                    var day = DateMessage.ToLocalTime().Date;
                    var today = now.ToLocalTime().Date;
                    var time = DateMessage.ToLocalTime().ToString("t", culture);

                    // Shows a pretty date only when the message is under a day old and falls on
                    // the same day.
                    if ((now - DateMessage).Days < 1 && today == day)
                    {
                        result = StringExtensions.GetPrettyDate(DateMessage);
                    }
                    else if (today.AddDays(-1) == day)
                    {
                        // Example: at 09:00 local time, a message from 22:00 the night before is
                        // 11 hours old but falls on another day, so the first case fails and this
                        // one shows the previous-day text with its time.
                        result = AppResources.PrettyDate_PreviousDay + " " + time;
                    }
                    else if ((today - day).Days < 7 && culture.Calendar.GetWeekOfYear(day, CalendarWeekRule.FirstFullWeek, DayOfWeek.Monday) == culture.Calendar.GetWeekOfYear(today, CalendarWeekRule.FirstFullWeek, DayOfWeek.Monday))
                    {
                        // Only days up to six days back that share today's week number (weeks
                        // start Monday, counted from the first full week) get a weekday name, e.g.
                        // "Tuesday 14:05" when today is Thursday. Some cultures return lowercase
                        // day names, so the first letter is raised.
                        result = culture.DateTimeFormat.GetDayName(day.DayOfWeek).UppercaseFirst() + " " + time;
                    }
                    else
                    {
                        // The "M" pattern gives month and day, e.g. "March 5" in English.
                        result = day.ToString("M", culture) + " " + time;
                    }
                }
                
                return result;
            }
        }
    }
}
