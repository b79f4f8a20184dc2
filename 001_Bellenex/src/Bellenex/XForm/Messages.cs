/*
 * Holds string keys for messages about incoming payloads; each value equals its field name.
 */
namespace Bellenex.XForm
{
    public class Messages
    {
        public Messages()
        {
        }

        public static readonly string IncomingPayloadReceived = "IncomingPayloadReceived";
        public static readonly string IncomingPayloadReceivedInternal = "IncomingPayloadReceivedInternal";
    }
}
