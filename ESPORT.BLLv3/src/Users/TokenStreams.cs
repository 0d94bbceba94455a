/*
 * Supplies the binary encodings that tokens are written and read with, namely strict UTF-8 readers
 * and writers and a timestamp stored as UTC ticks. It also converts authenticator keys to and from
 * unpadded base32.
 */
using System;
using System.IO;
using System.Text;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Readers and writers over the token payload that Users.Generate writes and Users.Validate reads:
    /// UTF-8 strings, the creation time as UTC ticks.
    /// </summary>
    internal static class TokenStreams
    {
        public static BinaryWriter CreateWriter(this Stream stream)
        {
            // No byte-order mark is written, invalid bytes throw, and leaveOpen true means
            // disposing the writer leaves the stream open; CreateReader matches these settings so
            // a written payload reads back.
            return new BinaryWriter(stream, new UTF8Encoding(false, true), true);
        }

        public static BinaryReader CreateReader(this Stream stream)
        {
            return new BinaryReader(stream, new UTF8Encoding(false, true), true);
        }

        public static void Write(this BinaryWriter writer, DateTimeOffset value)
        {
            // Only UtcTicks is written, so the offset is lost and ReadDateTimeOffset returns the
            // same instant with offset zero.
            writer.Write(value.UtcTicks);
        }

        public static DateTimeOffset ReadDateTimeOffset(this BinaryReader reader)
        {
            return new DateTimeOffset(reader.ReadInt64(), TimeSpan.Zero);
        }
    }

    /// <summary>
    /// Base32 (RFC 4648 alphabet, no padding) for the authenticator keys.
    /// </summary>
    internal static class Base32
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string ToBase32(byte[] input)
        {
            var sb = new StringBuilder();
            int buffer = 0, bits = 0;
            foreach (var b in input)
            {
                buffer = (buffer << 8) | b;
                bits += 8;
                while (bits >= 5)
                {
                    // Each byte adds 8 bits, and every full 5 bits emits one character; only the
                    // low bits of buffer are read, so bits pushed out of the top do no harm.
                    sb.Append(Alphabet[(buffer >> (bits - 5)) & 31]);
                    bits -= 5;
                }
            }
            if (bits > 0)
            {
                // Leftover bits are padded with zeros on the right: byte 0xFF gives 31 ('7'), then
                // its last 3 bits 111 become 11100, which is 28 ('4'), so the result is "74" with
                // no '=' padding.
                sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            }
            return sb.ToString();
        }

        public static byte[] FromBase32(string input)
        {
            var output = new MemoryStream();
            int buffer = 0, bits = 0;
            // Trailing '=' is trimmed and lower case is accepted; fewer than 8 leftover bits at
            // the end are dropped, so "74" decodes back to the single byte 0xFF.
            foreach (var c in input.TrimEnd('=').ToUpperInvariant())
            {
                var value = Alphabet.IndexOf(c);
                if (value < 0)
                {
                    throw new FormatException("Invalid Base32 character: " + c);
                }
                buffer = (buffer << 5) | value;
                bits += 5;
                if (bits >= 8)
                {
                    output.WriteByte((byte)(buffer >> (bits - 8)));
                    bits -= 8;
                }
            }
            return output.ToArray();
        }
    }
}
