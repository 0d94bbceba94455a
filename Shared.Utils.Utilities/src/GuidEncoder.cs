using System;

namespace Shared.Utils.Utilities
{
    public static class GuidEncoder
    {
        /// <summary>
        /// The 16 bytes of the Guid as URL-safe base64 without padding (22 characters).
        /// </summary>
        public static string Encode(Guid guid)
        {
            return Convert.ToBase64String(guid.ToByteArray()).Replace("/", "_").Replace("+", "-").Substring(0, 22);
        }
    }
}
