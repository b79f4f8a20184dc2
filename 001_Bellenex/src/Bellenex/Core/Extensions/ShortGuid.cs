using System;

namespace Bellenex.Core.Extensions
{
    /// <summary>
    /// A Guid as 22 URL-safe base64 characters, usable in topic names and URLs.
    /// </summary>
    public static class ShortGuid
    {
        public static string Encode(Guid guid)
        {
            return Convert.ToBase64String(guid.ToByteArray())
                .Replace("/", "_")
                .Replace("+", "-")
                .Substring(0, 22);
        }
    }
}
