/*
 * Message content that carries one plain text string.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Bellenex.Core.Models
{
    public class MessageSimpleText : MessageBase
    {
        public string Text { get; set; }
    }
}
