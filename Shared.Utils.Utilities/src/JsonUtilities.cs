/*
 * Packs text as base64 of its GZip-compressed UTF-8 bytes; Decompress turns such a string back
 * into the text.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Shared.Utils.Utilities
{
    public static class JsonUtilities
    {
        /// <summary>
        /// GZip of the UTF-8 text, as base64.
        /// </summary>
        public static string Compress(string json)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(json);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                // The GZip stream is disposed first so its last block reaches output; ToArray
                // still works on the MemoryStream that disposal closed.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string Decompress(string compressed)
        {
            // Input that is not base64 throws FormatException; base64 that is not GZip data throws
            // InvalidDataException in ReadToEnd.
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(compressed)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
