// Stand-in for IIS: an HttpListener on a loopback address that hands each request to ASP.NET's
// HttpRuntime over the web application's folder (ApplicationHost + a SimpleWorkerRequest that
// carries the method, headers and body). This assembly must also sit in the application's bin/.
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace IISHost
{
    /// <summary>
    /// Runs an ASP.NET application in its own application domain behind HttpListener. Main creates
    /// that domain once. Each request is then read fully into memory on a pool thread and passed to
    /// Host.Process across the domain boundary. There the worker request gathers status, headers
    /// and body into a serializable Response. Process waits on the Done event before the Response
    /// comes back and is written out.
    /// </summary>
    public static class Program
    {
        // IISHost <application folder> [prefix, default http://127.0.0.1:8080/]
        public static int Main(string[] args)
        {
            string physicalDir = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:8080/";
            var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", physicalDir);
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => Serve(host, context));
            }
        }

        private static void Serve(Host host, HttpListenerContext context)
        {
            try
            {
                byte[] body;
                using (var ms = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                var headers = new string[context.Request.Headers.Count][];
                for (int i = 0; i < headers.Length; i++)
                    headers[i] = new[] { context.Request.Headers.GetKey(i), context.Request.Headers.Get(i) };
                Response response = host.Process(context.Request.HttpMethod, context.Request.Url.AbsolutePath.TrimStart('/'),
                    context.Request.Url.Query.TrimStart('?'), headers, body);
                context.Response.StatusCode = response.Status;
                foreach (var h in response.Headers)
                {
                    if (string.Equals(h[0], "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(h[0], "Content-Type", StringComparison.OrdinalIgnoreCase)) context.Response.ContentType = h[1];
                    else context.Response.AddHeader(h[0], h[1]);
                }
                context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
            }
            catch (Exception ex)
            {
                // A request that HttpListener answered itself (411 and the like) has no response left to write.
                if (!(ex is ObjectDisposedException)) Console.Error.WriteLine(ex);
            }
            finally
            {
                try { context.Response.Close(); } catch (ObjectDisposedException) { }
            }
        }
    }

    [Serializable]
    public class Response
    {
        public int Status = 200;
        public System.Collections.Generic.List<string[]> Headers = new System.Collections.Generic.List<string[]>();
        public byte[] Body = new byte[0];
    }

    /// <summary>Lives in the application's domain and runs each request through HttpRuntime.</summary>
    public class Host : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public Response Process(string verb, string page, string query, string[][] headers, byte[] body)
        {
            var response = new Response();
            using (var output = new MemoryStream())
            {
                var wr = new WorkerRequest(verb, page, query, headers, body, output, response);
                HttpRuntime.ProcessRequest(wr);
                wr.Done.WaitOne();
                response.Body = output.ToArray();
            }
            return response;
        }
    }

    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly string _verb;
        private readonly string[][] _headers;
        private readonly byte[] _body;
        private readonly Response _response;
        private readonly Stream _output;
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

        public WorkerRequest(string verb, string page, string query, string[][] headers, byte[] body, Stream output, Response response)
            : base(page, query, new StreamWriter(output))
        {
            _verb = verb; _headers = headers; _body = body; _output = output; _response = response;
        }

        public override string GetHttpVerbName() { return _verb; }
        /// <summary>
        /// Every request reports the loopback address as its client, whatever address the listener
        /// saw, whereas IIS passes on the real remote address.
        /// </summary>
        public override string GetRemoteAddress() { return "127.0.0.1"; }
        public override string GetKnownRequestHeader(int index) { return Find(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Find(name); }
        public override string[][] GetUnknownRequestHeaders() { return _headers; }
        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override int GetPreloadedEntityBodyLength() { return _body.Length; }
        public override int GetTotalEntityBodyLength() { return _body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        /// <summary>
        /// The status description is dropped, so the client gets HttpListener's standard reason
        /// phrase for the code rather than the one ASP.NET set.
        /// </summary>
        public override void SendStatus(int statusCode, string statusDescription) { _response.Status = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { _response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value }); }
        public override void SendUnknownResponseHeader(string name, string value) { _response.Headers.Add(new[] { name, value }); }
        public override void SendResponseFromMemory(byte[] data, int length) { _output.Write(data, 0, length); }
        /// <summary>
        /// Nothing is sent on a flush: the whole response stays in memory until EndOfRequest. IIS,
        /// by contrast, can send flushed output to the client at once.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() { Done.Set(); }

        private string Find(string name)
        {
            foreach (var h in _headers)
                if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)) return h[1];
            return null;
        }
    }
}
