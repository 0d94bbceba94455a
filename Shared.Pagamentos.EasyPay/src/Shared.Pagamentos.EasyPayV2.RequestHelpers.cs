/*
 * Sends authenticated GET requests to a payment API and returns the response body as text, with
 * small wrappers that hand log messages and exceptions to Logger. Request first rewrites the URI
 * through ResolveUrl so it ends in the "single" path segment, then sends the AccountId and ApiKey
 * headers.
 */
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Dynamic;
using System.Net;
using System.Xml.Serialization;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        #region Private Methods

        /// <summary>
        /// Returns the decompressed body of a successful response, or null when a WebException is
        /// raised; other exception types propagate to the caller.
        /// </summary>
        private static string Request(string uri, string AccountId, string ApiKey)
        {
            // Example: "base/payments/" becomes "base/payments/single", while
            // "base/payments/single" is left unchanged.
            ResolveUrl(ref uri, "single");
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip;
            httpWebRequest.Headers["AccountId"] = AccountId;
            httpWebRequest.Headers["ApiKey"] = ApiKey;

            try
            {
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (Stream stream = httpWebResponse.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            return streamReader.ReadToEnd();
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // An error response body is read here, but the method still returns null.
                if (e.Response != null)
                {
                    using (Stream stream = e.Response.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                        {
                            string response = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Drops one trailing slash, keeps a URL that already ends with the action, replaces
        /// "/single" with the action, and otherwise appends "/" plus the action.
        /// </summary>
        private static void ResolveUrl(ref string url, string action)
        {
            if (url.EndsWith("/"))
            {
                url = url.Remove(url.Length - 1, 1);
            }
            if (url.EndsWith(action))
            {
                return;
            }
            if (url.EndsWith("/single"))
            {
                // Replace changes every "/single" in the URL, not only the final one.
                url = url.Replace("/single", "/" + action);
                return;
            }
            url = url + "/" + action;
        }
        #endregion Private Methods
        /// <summary>
        /// Passes the entry to Logger unchanged.
        /// </summary>
        public static void LogEntry(string entry)
        {
            Logger.LogEntry(entry);
        }

        public static void LogException(Exception ex)
        {
            Logger.LogException(ex);
        }
    }
}
