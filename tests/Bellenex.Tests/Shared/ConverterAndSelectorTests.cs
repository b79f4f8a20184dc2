/*
 * Checks the value converter and template selectors directly, without launching the app. It covers
 * FilenameConverter's display name, AttachmentTemplateSelector's choice between the image and
 * default templates, and the precedence rules in DemandMessageDataTemplateSelector.
 */
using System;
using Bellenex.Core.Models;
using Bellenex.Core.ViewModels;
using Bellenex.XForm;
using Bellenex.XForm.DataTemplateSelector;
using Xamarin.Forms;
using Xunit;

namespace Bellenex.Tests.Shared
{
    public class ConverterAndSelectorTests
    {
        /// <summary>
        /// Extensions match regardless of case. A listed one such as .xlsx is dropped, others such
        /// as .txt move to the front in lower case, and an empty name gives null.
        /// </summary>
        [Theory]
        [InlineData("Report.XLSX", "Report")]
        [InlineData("notes.TXT", "(.txt) notes")]
        [InlineData("", null)]
        public void FilenameConverter_HidesOnlyKnownExtensions(string fileName, string expected)
        {
            var text = new FilenameConverter().Convert(new MessageAttachment { FileName = fileName }, typeof(string), null, null);

            Assert.Equal(expected, text);
        }

        [Theory]
        [InlineData("PHOTO.JPG", true)]
        [InlineData("report.pdf", false)]
        [InlineData(null, false)]
        public void AttachmentTemplateSelector_UsesTheImageTemplateForPictures(string fileName, bool image)
        {
            // A null file name falls through to the default template.
            var selector = new AttachmentTemplateSelector();

            var template = selector.SelectTemplate(new MessageAttachment { FileName = fileName }, null);

            Assert.Same(image ? selector.ImageTemplate : selector.DefaultTemplate, template);
        }

        [Fact]
        public void DemandMessageSelector_OutgoingAndRichTextWinOverTheMessageType()
        {
            var selector = new DemandMessageDataTemplateSelector();
            DataTemplate Select(MessageViewModel message) => selector.SelectTemplate(new DemandMessageViewModel(message), null);

            // Outgoing wins over the type, then rich text, then the type picks the template. An
            // undefined type value throws ArgumentOutOfRangeException.
            Assert.Same(selector.OutgoingMessageSimpleTextDataTemplate, Select(new MessageViewModel { IsMessageFromMe = true, MessageType = TypesMessage.Location }));
            Assert.Same(selector.IncomingMessageRichTextDataTemplate, Select(new MessageViewModel { IsMessageRichText = true, MessageType = TypesMessage.Location }));
            Assert.Same(selector.LocationTemplate, Select(new MessageViewModel { MessageType = TypesMessage.Location }));
            Assert.Same(selector.IncomingMessageSimpleTextDataTemplate, Select(new MessageViewModel { MessageType = TypesMessage.Sms }));
            Assert.Throws<ArgumentOutOfRangeException>(() => Select(new MessageViewModel { MessageType = (TypesMessage)42 }));
        }
    }
}
