/*
 * Drives the message-list views end to end. Each test launches an app session in English, wraps a
 * MessageViewModel in a DemandMessageViewModel, lets DemandMessageDataTemplateSelector pick and
 * build the cell, binds it, and reads the labels back in child order. The launch has to come
 * before Show because the templates read colors from Application.Current.Resources, and the
 * localization service is resolved through the service locator. The date tests build local times
 * and convert them to UTC, since the label is computed from the local day of the stored UTC value.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using AndroidStandIn;
using Bellenex.Core.Models;
using Bellenex.Core.Services;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.DataTemplateSelector;
using CommonServiceLocator;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.MessageList
{
    /// <summary>
    /// The message list of a demand as the app's templates, converters and models show it.
    /// </summary>
    public class MessageListTests
    {
        /// <summary>
        /// Fixed culture so the expected "M" and "t" strings match the app's output whatever
        /// culture the test machine uses.
        /// </summary>
        private static readonly CultureInfo English = new CultureInfo("en");

        /// <summary>
        /// Launch registers the services, so ILocalizationService can only be resolved after it.
        /// The returned session is disposed by each using block, which ends the app after the test.
        /// </summary>
        private static AppSession StartInEnglish()
        {
            var session = new AppSession().Launch();
            ServiceLocator.Current.GetInstance<ILocalizationService>().SetLocale(English);
            return session;
        }

        /// <summary>
        /// Builds a row the way the list does: the selector receives the wrapper rather than the
        /// raw message. The binding context is set after CreateContent so the bindings resolve on
        /// the finished cell. A null container is enough for this selector.
        /// </summary>
        private static View Show(MessageViewModel message)
        {
            var item = new DemandMessageViewModel(message);
            var cell = (ViewCell)new DemandMessageDataTemplateSelector().SelectTemplate(item, null).CreateContent();
            cell.BindingContext = item;
            return cell.View;
        }

        /// <summary>
        /// Only direct Label children are read, in layout order, so nested layouts such as the
        /// attachment strip are skipped. A label with no text gives null, as in the location case
        /// without details.
        /// </summary>
        private static string[] Texts(View view) => ((StackLayout)view).Children.OfType<Label>().Select(label => label.Text).ToArray();

        [Fact]
        public void EachKindOfMessageShowsItsContentThroughItsTemplate()
        {
            using (StartInEnglish())
            {
                // Twenty seconds old, which falls inside the window the date label shows as "Just
                // now".
                var sent = DateTime.UtcNow.AddSeconds(-20);
                var outgoing = Show(new MessageViewModel { IsMessageFromMe = true, Message = "On my way", DateMessage = sent });
                // The rich-text template turns each paragraph into a line and decodes entities, so
                // two p elements and &amp; become "Booked & paid\nEnjoy".
                var richText = Show(new MessageViewModel { IsMessageRichText = true, Message = "<p>Booked &amp; paid</p><p>Enjoy</p>", DateMessage = sent });
                var sms = Show(new MessageViewModel { MessageType = TypesMessage.Sms, Message = "Code 1234", DateMessage = sent });
                var location = Show(new MessageViewModel { MessageType = TypesMessage.Location, DateMessage = sent,
                    InnerObject = new MessageLocation { BusinessName = "Riverside Bistro", Details = "1 River St, London" } });
                var namedOnly = Show(new MessageViewModel { MessageType = TypesMessage.Location, DateMessage = sent,
                    InnerObject = new MessageLocation { BusinessName = "Riverside Bistro" } });

                Assert.Equal(new[] { "On my way", "Just now" }, Texts(outgoing));
                Assert.Equal((Color)Application.Current.Resources["COLOR_FOREGROUND_MESSAGE_ME"], ((Label)((StackLayout)outgoing).Children[0]).TextColor);
                Assert.Equal(new[] { "Booked & paid\nEnjoy", "Just now" }, Texts(richText));
                Assert.Equal(new[] { "Code 1234", "Just now" }, Texts(sms));
                // Comma-separated details come back split on ", " and joined with \r\n, which
                // MessageLocation does when Details is set.
                Assert.Equal(new[] { "Riverside Bistro", "1 River St\r\nLondon", "Just now" }, Texts(location));
                Assert.Equal(new[] { "Riverside Bistro", null, "Just now" }, Texts(namedOnly));
            }
        }

        [Fact]
        public void Attachments_ShowTheirIconAndNameAndOpenTheirAddress()
        {
            using (StartInEnglish())
            {
                var message = new MessageViewModel { Message = "Files", DateMessage = DateTime.UtcNow };
                message.Attachments.Add(new MessageAttachment { FileName = "menu.pdf", ExtendedObjectAttachmentId = Guid.NewGuid() });
                message.Attachments.Add(new MessageAttachment { FileName = "photo.jpg" });
                // The second child of the cell layout holds one view per attachment. A file
                // template is used for the pdf and the image template for the jpg.
                var attachments = (StackLayout)((StackLayout)Show(message)).Children[1];

                var file = (StackLayout)((ContentView)attachments.Children[0]).Content;
                Assert.IsType<Bellenex.XForm.Views.DataTemplates.AttachmentsImageTemplate>(attachments.Children[1]);
                Assert.Equal("menu", ((Label)file.Children[1]).Text);
                // The icon is a stream source, and reading its stream shows the icon resource was
                // found.
                Assert.NotNull(((StreamImageSource)((Image)file.Children[0]).Source).Stream(CancellationToken.None).Result);

                // The tap command runs on the phone's UI thread, where the app opens a download
                // address whose query carries the attachment id over https.
                Phone.Invoke(() => ((TapGestureRecognizer)file.GestureRecognizers.Single()).Command.Execute(null));

                Assert.Contains("attachmentId=" + message.Attachments[0].ExtendedObjectAttachmentId, Phone.OpenedUris.Single().ToString());
                Assert.Equal(Uri.UriSchemeHttps, Phone.OpenedUris.Single().Scheme);
            }
        }

        [Fact]
        public void DateLabel_FollowsTheLocalDayOfTheMessage()
        {
            using (StartInEnglish())
            {
                var now = DateTime.Now;
                // The label converts the UTC value back to local time, so building each case from
                // a local time keeps it on the intended local day.
                string Label(DateTime local) => new MessageViewModel { DateMessage = local.ToUniversalTime() }.DateMessageFormated;
                string Older(DateTime local) => local.ToString("M", English) + " " + local.ToString("t", English);

                Assert.Equal("Just now", Label(now.AddSeconds(-20)));
                // Noon yesterday gives "Yesterday" followed by the short time.
                Assert.Equal("Yesterday " + now.Date.AddHours(12).ToString("t", English), Label(now.Date.AddDays(-1).AddHours(12)));
                // The day before today's date, a year ago, and the same weekday 52 weeks ago.
                Assert.Equal(Older(now.Date.AddYears(-1).AddDays(-1).AddHours(9)), Label(now.Date.AddYears(-1).AddDays(-1).AddHours(9)));
                // 364 days is exactly 52 weeks and so the same weekday. It still gets the
                // month-day form, so the weekday form is limited to recent days.
                Assert.Equal(Older(now.Date.AddDays(-364).AddHours(9)), Label(now.Date.AddDays(-364).AddHours(9)));
                // Two days back from a Monday or Tuesday lands in the previous week, where the
                // weekday form does not apply, so this case is only checked on the other days.
                if (now.DayOfWeek != DayOfWeek.Monday && now.DayOfWeek != DayOfWeek.Tuesday)
                {
                    var earlierThisWeek = now.Date.AddDays(-2).AddHours(9);
                    Assert.Equal(earlierThisWeek.DayOfWeek + " " + earlierThisWeek.ToString("t", English), Label(earlierThisWeek));
                }
                // A date in the future yields an empty label.
                Assert.Equal("", Label(now.AddMinutes(5)));
            }
        }

        [Fact]
        public void DateLabel_ShowsTheLocalDayWhereItDiffersFromTheUtcDay()
        {
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Pacific/Kiritimati");
            TimeZoneInfo.ClearCachedData();
            try
            {
                using (StartInEnglish())
                {
                    // 23:30 UTC ten days ago is 13:30 the next day in UTC+14.
                    var utc = DateTime.UtcNow.Date.AddDays(-10).AddHours(23.5);

                    var label = new MessageViewModel { DateMessage = utc }.DateMessageFormated;

                    Assert.Equal(utc.AddHours(14).ToString("M", English) + " " + utc.AddHours(14).ToString("t", English), label);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void Location_GivesItsDetailsOnSeveralLinesAndItsPosition()
        {
            var location = new MessageLocation { Details = "1 River St, London, UK", Latitude = 51.5, Longitude = -0.12 };

            Assert.Equal("1 River St\r\nLondon\r\nUK", location.Details);
            Assert.True(location.HasAddress);
            Assert.Equal(-0.12, location.Position.Longitude);
            Assert.False(new MessageLocation().HasAddress);
        }
    }
}
