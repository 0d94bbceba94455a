/*
 * Wraps one HttpClient whose base address and Accept headers are set once, from
 * XISConnectCredentials, the first time the Lazy singleton is read. OperationAsync is the entry
 * point. It clears the log and calls SendAsync to POST the content under a per-call timeout. It
 * then turns a successful body into a string, a byte array or an XML-deserialized T, and throws an
 * Exception carrying the body for any other status. Both methods add timestamped entries to the
 * shared log dictionary through Log, and GetLog returns that dictionary directly.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Service
{
    /// <summary>
    /// One shared client per process; changes to the log dictionary are locked, but concurrent calls
    /// share and clear it.
    /// </summary>
    public sealed class XISConnectHttpClient : IDisposable
    {
        #region Data
        private readonly HttpClient httpClient;
        private Dictionary<string, Exception> log;
        #endregion
        #region Singleton
        /// <summary>
        /// A Lazy built from a factory creates the instance once, thread-safely. If the constructor
        /// throws, Lazy caches that exception and rethrows it on every later SingleInstance read.
        /// </summary>
        private static readonly Lazy<XISConnectHttpClient> singleInstance = new Lazy<XISConnectHttpClient>(() =>
        {
            return new XISConnectHttpClient();
        });

        private XISConnectHttpClient()
        {
            // The endpoint must be a non-blank absolute URI because it becomes BaseAddress, and
            // every request path is resolved against it.
            if (string.IsNullOrWhiteSpace(Data.XISConnectCredentials.SingleInstance.EndPointString) ||
                                            !Uri.IsWellFormedUriString(Data.XISConnectCredentials.SingleInstance.EndPointString, UriKind.Absolute))
            {
                throw new ArgumentException("Invalid url. Use Absolute URL type");
            }

            log = new Dictionary<string, Exception>();
            httpClient = new HttpClient();

            StartHttpClient(Data.XISConnectCredentials.SingleInstance.EndPointString, "application/xml");
        }

        public static XISConnectHttpClient SingleInstance
        {
            get
            {
                return singleInstance.Value;
            }
        }
        #endregion
        #region implementation
        private void StartHttpClient(string baseUri, string mediaType, bool strickMediaType = false)
        {
            httpClient.BaseAddress = new Uri(baseUri);

            if (strickMediaType)
            {
                httpClient.DefaultRequestHeaders.Accept.Clear();
            }
            else
            {
                httpClient.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("*/*"));
            }

            httpClient.DefaultRequestHeaders.Accept.Add(
            new MediaTypeWithQualityHeaderValue(mediaType));
        }

        public async Task<T> OperationAsync<T>(string requestUri, HttpContent content, int timeoutSeconds = 60,
                                                            CancellationToken cancellationToken = default(CancellationToken))
        {
            T result = default(T);

            // A token that is already cancelled throws OperationCanceledException here, before the
            // log is cleared or any request is sent.
            cancellationToken.ThrowIfCancellationRequested();
            // The lock matches the one in Log, so the clear cannot interleave with another call's
            // log write.
            lock (log)
            {
                log.Clear();
            }

            // Call SendAsync method
            HttpResponseMessage response;
            try
            {
                response = await SendAsync(requestUri, content, cancellationToken, timeoutSeconds);
            }
            catch (Exception ex) // failed api call
            {
                LogFailure(ex);
                throw;
            }

            // SendAsync returns null only when the caller's token cancelled the request; that path
            // logs a note and returns default(T) rather than throwing.
            if (response != null) // response received
            {
                if (response.IsSuccessStatusCode)
                {
                    try // try generating object of type from response
                    {
                        if (typeof(T) == typeof(string))
                        {
                            string stringRes = await response.Content.ReadAsStringAsync();
                            // ChangeType from string to string returns the same value; the cast
                            // through T is needed only because T is generic.
                            result = (T)Convert.ChangeType(stringRes, typeof(T));
                        }
                        else if (typeof(T) == typeof(byte[]))
                        {
                            byte[] bytesRes = await response.Content.ReadAsByteArrayAsync();
                            // byte[] is not IConvertible, but ChangeType returns a value unchanged
                            // when it already has the target type, so this cast succeeds.
                            result = (T)Convert.ChangeType(bytesRes, typeof(T));
                        }
                        else // Parse Object representation
                        {
                            // Any other T is read as XML, so the body must match T's XmlSerializer
                            // shape; otherwise the deserialization exception is logged and
                            // rethrown.
                            result = await ParseResultFromXml<T>(response);
                        }
                    }
                    catch (Exception ex) //  Failed to generate object of this type
                    {
                        LogFailure(ex);
                        throw;
                    }
                }
                else
                {
                    // For a non-success status, the response body becomes the message of the
                    // thrown Exception.
                    string exMsg = null;
                    try
                    {
                        exMsg = await response.Content.ReadAsStringAsync();
                    }
                    catch (Exception ex) //  Failed to parse error message 
                    {
                        LogFailure(ex);
                        throw new Exception(exMsg, ex);
                    }

                    string msg = "Operation " + requestUri + " failed with Status Code: " +
                              response.StatusCode.ToString() + " Reason: " + response.ReasonPhrase;
                    throw new Exception(exMsg);
                }
            }
            else
            {
                string msg = "The Response of operation " + requestUri + " call was null";
                LogComplete(msg);
            }

            return result;
        }

        async Task<HttpResponseMessage> SendAsync(string requestUri, HttpContent content, CancellationToken cancellationToken, int timeoutSeconds)
        {
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                string exMsg = string.Empty;
                // Set CancellationTokenSource to be automatically cancelled after timeout period in seconds scpecified when async operation is called
                HttpResponseMessage response = null;

                // The linked source fires on either the caller's token or the timeout, so
                // timeoutSeconds 60 cancels the POST after one minute. The catch below tells the
                // two apart by checking the caller's token.
                cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                try
                {
                    response = await httpClient.PostAsync(requestUri, content, cts.Token);
                    if (response != null)
                    {
                        // For error statuses the body is read here only for exception messages;
                        // the response is still returned so OperationAsync can raise its own
                        // error.
                        if (!response.IsSuccessStatusCode)
                        {
                            try
                            {
                                exMsg = await response.Content.ReadAsStringAsync();
                            }
                            catch (Exception ex)
                            {
                                throw new Exception(exMsg, ex);
                            }
                        }
                    }

                }
                catch (OperationCanceledException ocex) // [1]
                {
                    // Caller cancellation is not treated as an error: null is returned and
                    // OperationAsync handles it as an empty result.
                    if (cancellationToken.IsCancellationRequested) // Cancelled by cancellation token 
                        return null;
                    // Cancelled because takes too long
                    string msg = "Timeout exception after " + timeoutSeconds.ToString() +
                                        " seconds occured. ";
                    LogTimeout(msg, ocex);
                    throw new Exception(msg + exMsg, ocex);

                }
                catch (WebException wex) // [2]
                {
                    LogFailure(wex);
                    exMsg = await response.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException hex) // [3]
                {
                    LogFailure(hex);
                    throw new Exception(exMsg, hex);
                }
                catch (Exception ex)
                {
                    LogFailure(ex);
                    throw new Exception(exMsg, ex);
                }
                finally
                {
                    // The finally adds a completion entry for every call that reaches the POST,
                    // whether it succeeded, was cancelled or threw.
                    LogComplete("Operation completed. See log for details");
                }

                return response;
            }
        }

        /// <summary>
        /// Returns the dictionary itself, not a copy, so its contents change when the next
        /// OperationAsync clears it or writes to it.
        /// </summary>
        public Dictionary<string, Exception> GetLog()
        {
            return log;
        }

        private T ParseResultFromJson<T>(string rootName, string data)
        {
            var jsonData = JObject.Parse(data);
            return jsonData.SelectToken(rootName, false).ToObject<T>();
        }

        /// <summary>
        /// XmlSerializer needs T to be a public type with a parameterless constructor; the response
        /// stream is disposed once deserialization ends.
        /// </summary>
        private async Task<T> ParseResultFromXml<T>(HttpResponseMessage response)
        {
            T results = default(T);
            using (Stream stream = await response.Content.ReadAsStreamAsync())
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                results = (T)serializer.Deserialize(stream);
            }
            
            return results;
        }

        private void LogTimeout(string msg, Exception ex)
        {
            Log(msg, ex);
        }

        private void LogFailure(Exception ex)
        {
            Log(string.Empty, ex);
        }

        private void LogComplete(string msg)
        {
            Log(msg, null);
        }

        /// <summary>
        /// The key is the current time plus the last four digits of DateTime.Now.Ticks, so ticks
        /// ending in 5821 give "&lt;time&gt;.5821 : msg". If that key is already present the entry
        /// is skipped and the first exception is kept.
        /// </summary>
        private void Log(string msg, Exception ex)
        {
            string textMsg = msg ?? string.Empty;
            string ticks = DateTime.Now.Ticks.ToString();
            string code = ticks.Substring(Math.Max(0, ticks.Length - 4));
            textMsg = DateTime.Now + "." + code + " : " + textMsg;
            lock (log)
            {
                if (!log.ContainsKey(textMsg))
                    log.Add(textMsg, ex);
            }
        }
        #endregion
        public void Dispose()
        {
            httpClient?.Dispose();
        }
    }
}
