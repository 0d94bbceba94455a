using System;
using System.Security.Cryptography;
using System.Text;

namespace Galtalor.RSA
{
    /// <summary>
    /// Signs invoice fields as "InvoiceDate;SystemEntryDate;InvoiceNo;GrossTotal;hash" with
    /// RSA-SHA1, the key kept in a named key container (created with dwKeySize bits on first use).
    /// Failures come back as text starting with "ERROR".
    /// </summary>
    public class GaltalorRSA : IAddInterface
    {
        public string EncryptString(string InvoiceDate, string SystemEntryDate, string InvoiceNo, string GrossTotal, string hash, int dwKeySize, string keyContainerName)
        {
            try
            {
                using (var rsa = new RSACryptoServiceProvider(dwKeySize, new CspParameters { KeyContainerName = keyContainerName }))
                {
                    byte[] data = Encoding.UTF8.GetBytes(SignedText(InvoiceDate, SystemEntryDate, InvoiceNo, GrossTotal, hash));
                    return Convert.ToBase64String(rsa.SignData(data, new SHA1CryptoServiceProvider()));
                }
            }
            catch (Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
        }

        /// <summary>
        /// "OK" when _signedstring is the signature of the fields with the key in container key.
        /// </summary>
        public string DecryptString(string InvoiceDate, string SystemEntryDate, string InvoiceNo, string GrossTotal, string hash, string key, string _signedstring)
        {
            try
            {
                using (var rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key }))
                {
                    byte[] data = Encoding.UTF8.GetBytes(SignedText(InvoiceDate, SystemEntryDate, InvoiceNo, GrossTotal, hash));
                    return rsa.VerifyData(data, new SHA1CryptoServiceProvider(), Convert.FromBase64String(_signedstring)) ? "OK" : "ERROR: invalid signature";
                }
            }
            catch (Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
        }

        private static string SignedText(string InvoiceDate, string SystemEntryDate, string InvoiceNo, string GrossTotal, string hash)
        {
            return string.Join(";", InvoiceDate, SystemEntryDate, InvoiceNo, GrossTotal, hash);
        }
    }
}
