/*
 * Message content for a text message: its content and its creation date.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bellenex.Core.Models
{
    public class MessageSMS : MessageBase
    {
        public string Content { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
