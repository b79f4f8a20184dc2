/*
 * Message content for a reminder: its text, its creation date and its reminded date.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bellenex.Core.Models
{
    public class MessageReminder : MessageBase
    {
        public string Content { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime RemindedDate { get; set; }
    }
}
