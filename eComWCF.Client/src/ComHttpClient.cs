namespace eComWCF.Client
{
    using eCom.Interfaces;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Formatting;
    using System.Net.Http.Headers;
    using System.ServiceModel.Web;
    using System.Threading;
    using System.Threading.Tasks;
    /// <summary>
    /// A single HttpClient carries the base address and credentials for every call. The log is
    /// shared: changes to it are locked, but concurrent calls clear and fill the same dictionary.
    /// </summary>
    public class ComHttpClient : IDisposable
    {
        private readonly HttpClient client;
        private IComWebProxy comPeer;
        private Dictionary<string, Exception> log;

        /// <summary>
        /// Initializes an instance of HttpClient https://docs.microsoft.com/en-us/dotnet/api/system.net.http.httpclient
        /// </summary>
        /// <param name="url">Service http endpoint</param>
        /// <param name="userName">The service user name</param>
        /// <param name="pass">The service password</param>
        /// <param name="mediaType">Set the media type header https://docs.microsoft.com/en-us/dotnet/api/system.net.http.headers.mediatypewithqualityheadervalue</param>
        public ComHttpClient(string url, string userName, string pass, string mediaType = "application/json")
        {
            // Only absolute URLs are accepted because the operation name is resolved as a path
            // relative to BaseAddress.
            if (string.IsNullOrWhiteSpace(url) || !Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                throw new ArgumentException("Invalid url. Use Absolute URL type");
            }

            if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(pass))
            {
                throw new ArgumentException("userName and pass cannot be null or empty");
            }
            this.log = new Dictionary<string, Exception>();
            this.client = new HttpClient();
            StartHttpClient(url, userName, pass, mediaType);
        }

        /// <summary>
        /// Set the peer to use in operation calls
        /// </summary>
        /// <param name="peer">A instance of IComWebProxy</param>
        public void SetPeer(IComWebProxy peer)
        {
            this.comPeer = peer;
        }
        
        /// <summary>
        /// Get the Peer in use
        /// </summary>
        public IComWebProxy GetPeer => this.comPeer;

        /// <summary>
        /// Initializes client configs
        /// </summary>
        private void StartHttpClient(string url, string userName, string pass, string mediaType)
        {
            this.client.BaseAddress = new Uri(url);
            // The default Accept header is replaced, so every request asks only for the given
            // media type.
            this.client.DefaultRequestHeaders.Accept.Clear();
            this.client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));

            // Basic authentication sends Base64 of "user:pass" encoded as ASCII, so any non-ASCII
            // character becomes '?'. The encoding is reversible and does not hide the password.
            var credential = userName + ":" + pass;
            byte[] credBytes = System.Text.Encoding.ASCII.GetBytes(credential);
            var ah = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credBytes));
            this.client.DefaultRequestHeaders.Authorization = ah;
        }

        /// <summary>
        /// Wrapper class that reads the response stream content and tries to parse it into T instance
        /// </summary>
        /// <typeparam name="T">The type to parse the response string content into</typeparam>
        /// <param name="operation">The Http relative path for Operation . E.g "ValidateAccess"</param>
        /// <param name="wrapper">A wrapper class which object resembles the express one with same property name: Values. 
        /// The wrapper must be serializable to a name of Payloadthat represents the object to send to server service </param>
        /// <param name="timeoutSeconds">Timeout (seconds) until cancel the request</param>  
        /// <param name="cancellationToken">A CancellationToken used to cancel the request</param>
        /// <returns>Returns the desired type T</returns>
        /// <remarks> Once T is null, this means no content was returned by the request</remarks>
        public async Task<T> OperationAsync<T>(string operation, object wrapper, int timeoutSeconds = 60, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation before the call throws, but cancellation during sending returns
            // default(T) without throwing.
            T result = default(T);
            cancellationToken.ThrowIfCancellationRequested();
            // The log holds entries for the most recent call only; it is emptied at the start of
            // each call.
            lock (this.log)
            {
                this.log.Clear();
            }

            HttpResponseMessage response;
            try
            {
                response = await this.SendAsync(operation, wrapper, cancellationToken, timeoutSeconds);
            }
            catch (Exception ex)
            {
                this.LogFailure(ex);
                throw;
            }

            if (response != null)
            {
                if (response.IsSuccessStatusCode)
                {
                    string data;

                    try
                    {
                        data = await response.Content.ReadAsStringAsync();
                    }
                    catch (Exception ex)
                    {
                        this.LogFailure(ex);
                        throw;
                    }
                    // An empty successful body leaves the result at default(T), so a null or zero
                    // result can mean "no content" as well as a real value.
                    if (!string.IsNullOrEmpty(data))
                    {
                        try
                        {
                            //data -> {"Payload":{"Response":true}}
                            result = this.ParseResultFromJson<T>("Payload", data);
                        }
                        catch (Exception ex)
                        {
                            this.LogFailure(ex);
                            throw;

                        }
                    }
                }
                else
                {
                    // The service's error body becomes the exception message; if reading it fails,
                    // the message stays null and the read error is kept as the inner exception.
                    string exMsg = null;
                    try
                    {
                        exMsg = await response.Content.ReadAsStringAsync(); ;
                    }
                    catch (Exception ex)
                    {
                        this.LogFailure(ex);
                        throw new Exception(exMsg, ex);
                    }
                    throw new Exception(exMsg);
                }
            }
            else
            {
                LogComplete("The Response of operation " + operation + " call was null");
            }
            return result;
        }


        /// <summary>
        /// Sends and POST request to the operation exposed by the service endpoint
        /// </summary>
        /// <param name="operation">The desired service operation: e.g : VerifyAcces</param>
        /// <param name="wrapper">The wrapper for the object Payload</param>
        /// <param name="cancellationToken">A cancellatio token configured by client</param>
        /// <param name="timeoutSeconds">The request timeout configured by the client</param>
        /// <returns>Task of HttpResponseMessage</returns>
        private async Task<HttpResponseMessage> SendAsync(string operation, object wrapper, CancellationToken cancellationToken, int timeoutSeconds)
        {
            // The linked source fires on either the caller's token or the timeout set below, so
            // one token covers both; the using disposes the timer when the request ends.
            using (var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                string exMsg = string.Empty;
                HttpResponseMessage response = null;
                // Zero or a negative value other than -1 seconds makes CancelAfter throw
                // ArgumentOutOfRangeException before the request is sent.
                cts.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                try
                {
                    response = await client.PostAsJsonAsync(operation, wrapper, cts.Token);

                    // The error body is read here only so a later timeout message can include it.
                    // The response is still returned, and OperationAsync decides what a
                    // non-success status means.
                    if (response != null && !response.IsSuccessStatusCode)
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
                catch (OperationCanceledException opCancel)
                {
                    // Only the caller's own token being cancelled yields a null response, which
                    // OperationAsync reports as a completion instead of an error. Any other
                    // cancellation here comes from CancelAfter and is treated as a timeout.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return null;
                    }
                    var msg = "Timeout exception after " + timeoutSeconds + " seconds occured. ";
                    this.LogTimeout(msg, opCancel);
                    throw new Exception(msg + exMsg, opCancel);
                }
                catch (WebFaultException webFaultEx)
                {
                    this.LogFailure(webFaultEx);
                    exMsg = await response.Content.ReadAsStringAsync();
                }
                catch (System.Net.WebException loginFailed)
                {
                    this.LogFailure(loginFailed);
                    exMsg = await response.Content.ReadAsStringAsync();
                }
                catch (HttpRequestException httpEx)
                {
                    this.LogFailure(httpEx);
                    throw new Exception(exMsg, httpEx);
                }
                catch (Exception ex)
                {
                    this.LogFailure(ex);
                    throw new Exception(exMsg, ex);
                }
                finally
                {
                    // Runs on every path, including the null return and rethrows, so the log gets
                    // a completion entry even after a failure entry.
                    this.LogComplete("Operation completed. See log for details");
                }
                return response;
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so the next call's Clear empties what
        /// the caller holds.
        /// </summary>
        public Dictionary<string, Exception> GetLog()
        {
            return this.log;
        }
        private T ParseResultFromJson<T>(string rootName, string data)
        {
            // Throws when data is not a JSON object. If the reply has no "Payload" property,
            // SelectToken returns null and the ToObject call throws NullReferenceException.
            JObject jObject = JObject.Parse(data);
            return jObject.SelectToken(rootName).ToObject<T>();
        }

        private void LogTimeout(string msg, Exception ex)
        {
            this.Log(msg, ex);
        }

        private void LogFailure(Exception ex)
        {
            this.Log(string.Empty, ex);
        }
        private void LogComplete(string msg)
        {
            this.Log(msg, null);
        }
        private void Log(string msg, Exception ex)
        {
            // A null message is recorded with an empty text, while the time prefix keeps the key
            // non-empty.
            var content = msg ?? string.Empty;
            var time = DateTime.Now.Ticks.ToString();
            // The last four digits of the tick count are appended to the second-resolution time so
            // that entries logged within the same second usually get distinct keys. If two keys
            // still collide, the later entry is dropped.
            var last4 = time.Substring(Math.Max(0, time.Length - 4));
            content = DateTime.Now + "." + last4 + " : " + content;
            lock (this.log)
            {
                if (!this.log.ContainsKey(content))
                {
                    this.log.Add(content, ex);
                }
            }
        }

        public void Dispose()
        {
            this.client?.Dispose();
        }
    }
}
