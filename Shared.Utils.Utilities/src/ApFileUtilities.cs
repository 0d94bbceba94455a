/*
 * Static helpers for bytes and files: DES encryption and decryption of strings, reading uploaded,
 * local or downloaded files into bytes or Base64, and Base64 conversions. GetFileFromPathSource
 * sends a path to the HTTP download helper or the local file reader by testing IsUriPath and then
 * IsLocalPath, and both readers return null on failure. Backup writes go through a private lock
 * object. ThreadSafeFileWriter appends lines under its own separate reader-writer lock, so the two
 * locks never block each other. NoKeepAlivesWebClient is the client used for downloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Shared.Utils.Utilities
{
    public static class FileUtilities
    {
        /// <summary>
        /// Shared by WriteBackupFile and ReadBackupFile so their bodies run one at a time within
        /// this process.
        /// </summary>
        private static readonly object backupFileLocker = new object();

        #region Encrypt Decrypt
        /// <summary>
        /// Returns an empty string for null, empty or whitespace text. Otherwise it encodes the
        /// text as UTF-8 and encrypts it with DES in the provider's default CBC mode with PKCS7
        /// padding, using the fixed IV below. The result is Base64-encoded: for example, a 5-byte
        /// input pads to one 8-byte block, giving 12 Base64 characters.
        /// </summary>
        public static string Encrypt(string plainText, string secretKey)
        {
            var cipherText = string.Empty;

            if (!string.IsNullOrWhiteSpace(plainText))
            {
                var tmp = secretKey;
                var key = new byte[0] { };
                var IV = new byte[8] { 0x37, 0x22, 0x57, 0x40, 0x57, 0xC3, 0x36, 0x15 };

                // DES needs an 8-byte key. secretKey must have at least 8 characters, or Substring
                // throws, and a null key throws too. Those 8 characters must also encode to
                // exactly 8 UTF-8 bytes, which holds for ASCII.
                key = Encoding.UTF8.GetBytes(tmp.Substring(0, 8));

                var des = new DESCryptoServiceProvider();
                var inputByteArray = Encoding.UTF8.GetBytes(plainText);
                var memStream = new MemoryStream();
                var cryptoStream = new CryptoStream(memStream, des.CreateEncryptor(key, IV), CryptoStreamMode.Write);

                cryptoStream.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the final padded block; without this call the last block never reaches
                // memStream and the output is short.
                cryptoStream.FlushFinalBlock();

                cipherText = Convert.ToBase64String(memStream.ToArray());
            }

            return cipherText;
        }
        /// <summary>
        /// Reverses Encrypt with the same key derivation and IV, so it only recovers text encrypted
        /// with the same first eight key characters. Whitespace-only input returns an empty string,
        /// and input that is not valid Base64 throws FormatException.
        /// </summary>
        public static string Decrypt(string encryptedText, string secretKey)
        {
            var plainText = string.Empty;

            if (!string.IsNullOrWhiteSpace(encryptedText))
            {
                var tmp = secretKey;
                var key = new byte[0] { };
                var IV = new byte[8] { 0x37, 0x22, 0x57, 0x40, 0x57, 0xC3, 0x36, 0x15 };
                var inputByteArray = new byte[encryptedText.Length];

                key = Encoding.UTF8.GetBytes(tmp.Substring(0, 8));
                var des = new DESCryptoServiceProvider();

                inputByteArray = Convert.FromBase64String(encryptedText);
                var ms = new MemoryStream();
                var cs = new CryptoStream(ms, des.CreateDecryptor(key, IV), CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                plainText = Encoding.UTF8.GetString(ms.ToArray());
            }

            return plainText;
        }
        #endregion

        #region Get Image or File from source

        /// <summary>
        /// Returns null for a missing or zero-length upload. Otherwise it reads ContentLength bytes
        /// and Base64-encodes them. Disposing the BinaryReader also disposes file.InputStream, so
        /// the upload cannot be read again afterwards. Any error is rethrown wrapped in a general
        /// Exception.
        /// </summary>
        public static string GetBase64FromHttpFile(HttpPostedFileBase file)
        {
            string pictureBase64 = null;

            if (file != null && file.ContentLength > 0)
            {
                try
                {
                    var imageData = new byte[file.ContentLength];
                    using (var br = new BinaryReader(file.InputStream))
                        imageData = br.ReadBytes(file.ContentLength);

                    pictureBase64 = Convert.ToBase64String(imageData);
                }
                catch (Exception e)
                {
                    throw new Exception("File Base64 Convertion Exception", e);
                }
            }

            return pictureBase64;
        }

        public static byte[] GetBytesFromHttpFile(HttpPostedFileBase file)
        {
            byte[] readBytes;

            // Disposes file.InputStream when done; a null file throws NullReferenceException here.
            using (var inputStream = file.InputStream){
                var memoryStream = inputStream as MemoryStream;
                // A MemoryStream yields its whole buffer through ToArray whatever its Position,
                // while any other stream is copied only from its current position onward.
                if (memoryStream == null)
                {
                    memoryStream = new MemoryStream();
                    inputStream.CopyTo(memoryStream);
                }

                readBytes = memoryStream.ToArray();
            }

            return readBytes;
        }

        /// <summary>
        /// Read file from path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadFile(string path)
        {
            // Unlike GetFileFromPath, read errors propagate here; only a null or whitespace path
            // yields null.
            byte[] file = null;
            if (!String.IsNullOrWhiteSpace(path))
            {
                file = File.ReadAllBytes(path);
            }

            return file;
        }

        /// <summary>
        /// Retrive file from any source (Local path or URL)
        /// </summary>
        /// <param name="path">Path of the file</param>
        /// <returns></returns>
        public static byte[] GetFileFromPathSource(string path)
        {
            byte[] bytesFromFile = null;

            // HTTP(S) is tested first. A path that is neither, such as a relative path or an ftp
            // URI, returns null. For example, C:\images\a.png fails IsUriPath because its scheme
            // is file, then passes IsLocalPath.
            if (IsUriPath(path))
                bytesFromFile = GetFileFromUri(path);
            else if (IsLocalPath(path))
                bytesFromFile = GetFileFromPath(path);

            return bytesFromFile;
        }

        /// <summary>
        /// Validate path source
        /// Valides if given path is http or https
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsUriPath(string path)
        {
            Uri uriResult;
            // Only absolute http or https URIs pass. An ftp URI, a relative path or null gives
            // false.
            return Uri.TryCreate(path, UriKind.Absolute, out uriResult)
                && (uriResult.Scheme == Uri.UriSchemeHttp
                        || uriResult.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Validates if given path is an absolute local or network file path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsLocalPath(string path)
        {
            Uri uriResult;
            // Absolute drive paths such as C:\data\f.txt and UNC paths parse as file URIs and
            // pass. Relative paths fail IsAbsoluteUri, and http URLs fail IsFile.
            return Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uriResult)
                && uriResult.IsAbsoluteUri && uriResult.IsFile;
        }

        /// <summary>
        /// Retrive file from file path
        /// </summary>
        /// <param name="path">Local file path</param>
        /// <returns></returns>
        public static byte[] GetFileFromPath(string path)
        {
            byte[] bytesFromFile = null;
            // Any error, such as a missing file or denied access, is swallowed and null is
            // returned.
            try
            {
                bytesFromFile = File.ReadAllBytes(path);
            }
            catch (Exception) { }

            return bytesFromFile;
        }

        /// <summary>
        /// Retrive file from URI
        /// </summary>
        /// <param name="fileUri">http source</param>
        /// <returns></returns>
        public static byte[] GetFileFromUri(string fileUri)
        {
            byte[] bytesFromFile = null;
            // Any download error, including HTTP error statuses, is swallowed and null is
            // returned.
            try
            {
                using (var webClient = new NoKeepAlivesWebClient())
                    bytesFromFile = webClient.DownloadData(fileUri);
            }
            catch (Exception) { }
            return bytesFromFile;
        }
        #endregion

        #region FromBase64/ToBase64
        /// <summary>
        /// Converts from base64 to Byte[]
        /// </summary>
        /// <param name="base64String"></param>
        /// <returns></returns>
        public static byte[] FromBase64(string base64String)
        {
            byte[] returnByteArray = null;
            // Null or whitespace input returns null instead of throwing.
            if (!string.IsNullOrWhiteSpace(base64String))
            {
                try
                {
                    // Fix possible base64 issues
                    int mod4 = base64String.Length % 4;
                    // Pads to a multiple of 4: "QUI" has remainder 3, gets one '=' and decodes to
                    // "AB". A remainder of 1 gets three '=' and still fails, surfacing as the
                    // FormatException below.
                    if (mod4 > 0)
                    {
                        base64String += new string('=', 4 - mod4);
                    }

                    // Return the conversion of the base64 string
                    returnByteArray = Convert.FromBase64String(base64String);
                }
                catch (Exception err)
                {
                    // Something wrong with the base64 string
                    throw new FormatException("Failed to convert from Base64", err);
                }
            }

            return returnByteArray;
        }

        /// <summary>
        /// Converts from Byte[] To base64
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string ToBase64(this byte[] byteArray)
        {
            string returnBase64 = null;
            // Null or zero-length input returns null, not an empty string.
            if (byteArray != null && byteArray.Length > 0)
            {
                try
                {
                    // Return the conversion of the byte array
                    returnBase64 = Convert.ToBase64String(byteArray);
                }
                catch (Exception err)
                {
                    // Something with the conversion from byte to base64
                    throw new FormatException("Failed to convert to Base64", err);
                }
            }
            return returnBase64;
        }

        /// <summary>
        /// Converts from Byte[] To base64  que inclui o cabeçalho para a imagem (.img)
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string ToBase64Img(byte[] byteArray)
        {
            string returnBase64 = null;
            // The prefix names PNG whatever format the bytes hold; null or empty input returns
            // null.
            if (byteArray != null && byteArray.Length > 0)
            {
                try
                {
                    // Return the conversion of the byte array
                    returnBase64 = "data:image/png;base64," + Convert.ToBase64String(byteArray);
                }
                catch (Exception err)
                {
                    // Something with the conversion from byte to base64
                    throw new FormatException("Failed to convert to Base64", err);
                }
            }
            return returnBase64;
        }
        #endregion

        /// <summary>
        /// Replaces the file's contents with one line per entry while holding backupFileLocker, so
        /// concurrent callers in this process do not interleave writes; errors propagate unchanged.
        /// </summary>
        public static void WriteBackupFile(string filePath, List<string> lines)
        {
            try
            {
                lock (backupFileLocker)
                {
                    File.WriteAllLines(filePath, lines);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static List<string[]> ReadBackupFile(string filePath)
        {
            var requests = new List<string[]>();
            try
            {
                lock (backupFileLocker)
                {
                }
            }
            catch (Exception)
            {
                throw;
            }

            return requests;
        }
    }

    /// <summary>
    /// Standard WebClient but with proper KeepAlives = false
    /// </summary>
    public class NoKeepAlivesWebClient : WebClient
    {
        /// <summary>
        /// Runs for each request WebClient creates. HTTP requests get KeepAlive off, so each
        /// connection closes after its response, and other request types pass through unchanged.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            if (request is HttpWebRequest)
            {
                ((HttpWebRequest)request).KeepAlive = false;
            }
            return request;
        }
    }
    public static class ThreadSafeFileWriter
    {
        private static readonly System.Threading.ReaderWriterLock locker = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// Appends text as one line, creating the file if absent, on the calling thread under a
        /// writer lock that lets only one append from this class run at a time within the process.
        /// A timeout of int.MaxValue milliseconds waits about 24.8 days.
        /// </summary>
        public static void WriteTextAsync(string text, string filePath)
        {
            try
            {
                locker.AcquireWriterLock(int.MaxValue);
                var path = filePath.Replace("file:\\", "");
                File.AppendAllLines(path, new[] { text });
            }
            finally
            {
                locker.ReleaseWriterLock();
            }
        }
    }
}
