/*
 * Chooses how each chat message in a list is shown. It works only on DemandMessageViewModel items
 * and returns null for anything else. The four templates are built once and kept as settable
 * properties, so they can be replaced. The checks run in a fixed order: a message sent by the user
 * always gets the outgoing simple-text template, whatever its type. Next, the rich-text flag wins.
 * Only after that is MessageType used. For example, an incoming Sms without the rich-text flag
 * gets the incoming simple-text template.
 */
using System;
using Bellenex.Core.Models;
using Bellenex.Core.ViewModels;
using Bellenex.XForm.DataTemplates;
using Xamarin.Forms;

namespace Bellenex.XForm.DataTemplateSelector
{
    public class DemandMessageDataTemplateSelector : Xamarin.Forms.DataTemplateSelector
    {
        public DemandMessageDataTemplateSelector()
        {
            // Retain instances!
            IncomingMessageRichTextDataTemplate = new DataTemplate(typeof(IncomingMessageRichTextTemplate));
            IncomingMessageSimpleTextDataTemplate = new DataTemplate(typeof(IncomingMessageSimpleTextTemplate));
            OutgoingMessageSimpleTextDataTemplate = new DataTemplate(typeof(OutgoingMessageSimpleTextTemplate));
            LocationTemplate = new DataTemplate(typeof(Bellenex.XForm.DataTemplates.LocationTemplate));
        }

		public DataTemplate IncomingMessageRichTextDataTemplate { get; set; }

		public DataTemplate IncomingMessageSimpleTextDataTemplate { get; set; }

        public DataTemplate LocationTemplate { get; set; }

		public DataTemplate OutgoingMessageSimpleTextDataTemplate { get; set; }

        /// <summary>
        /// The container is not used; the choice depends only on the message.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var demandMessageVm = item as DemandMessageViewModel;
            if (demandMessageVm == null)
                return null;

            // This check comes before the type switch, so an outgoing Location message is shown as
            // simple text.
            if (demandMessageVm.Message.IsMessageFromMe)
                return OutgoingMessageSimpleTextDataTemplate;

            if (demandMessageVm.Message.IsMessageRichText)
                return IncomingMessageRichTextDataTemplate;

            switch (demandMessageVm.Message.MessageType)
            {
                case TypesMessage.Location:
                    return LocationTemplate;
                case TypesMessage.SimpleText:
                case TypesMessage.Sms:
                case TypesMessage.Reminder:
                    return IncomingMessageSimpleTextDataTemplate;
                // This case is reached only when IsMessageRichText is false.
                case TypesMessage.RichText:
                    return IncomingMessageRichTextDataTemplate;
                default:
                    // A new TypesMessage value that has no case here throws while the list is
                    // drawn.
                    throw new ArgumentOutOfRangeException();

            }

        }

	
    }
}
