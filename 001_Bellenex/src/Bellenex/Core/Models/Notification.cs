/*
 * A simple notification with a title and a message text.
 */
using Bellenex.Contracts.Models;

namespace Bellenex.Core.Models
{
    public class Notification
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
}
