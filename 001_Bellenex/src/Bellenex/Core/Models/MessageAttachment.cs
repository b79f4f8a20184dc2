/*
 * An attachment in a message thread, holding the file's data and metadata. Its command opens the
 * attachment through the platform, using ExtendedObjectAttachmentId in the request address. The
 * command is excluded from JSON, and any exception raised while building or opening the address is
 * caught and dropped.
 */
using Newtonsoft.Json;
using Prism.Commands;
using System;
using Xamarin.Forms;

namespace Bellenex.Core.Models
{
    public class MessageAttachment : MessageBase
    {
        public MessageAttachment()
        {
            // Built here because the property has no setter.
            OpenAttachmentCommand = new DelegateCommand(OpenAttachment);
        }

        public Guid ExtendedObjectAttachmentId { get; set; }
        public string FileName { get; set; }
        public byte[] FileContent { get; set; }
        public string FileURI { get; set; }
        public DateTime CreationDate { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        [JsonIgnore]
        public DelegateCommand OpenAttachmentCommand { get; }

        private void OpenAttachment()
        {
            try
            {
                Device.OpenUri(new Uri($"https://attachments.example/AttachmentsService.svc/soap/GetAttachment?attachmentId={ExtendedObjectAttachmentId}&attachmentType=ExtendedObject"));
            }
            catch (Exception)
            {
            }
        }

    }
}
