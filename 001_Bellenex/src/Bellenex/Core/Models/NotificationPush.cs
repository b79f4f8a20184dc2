/*
 * A push notification: a code, an identifier of any type, and string arguments by key.
 */
using System.Collections.Generic;
using Bellenex.Contracts.Models;

namespace Bellenex.Core.Models
{
    public class NotificationPush : INotificationPush
    {
        public string Code { get; set; }
        public object Id { get; set; }
        public Dictionary<string, string> Args { get; set; }
    }
}
