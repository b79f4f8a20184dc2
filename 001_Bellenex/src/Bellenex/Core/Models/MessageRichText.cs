/*
 * Message content that carries rich text as one string.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bellenex.Core.Models
{
    public class MessageRichText : MessageBase
    {
        public string Content { get; set; }
    }
}
