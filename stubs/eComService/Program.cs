// Stand-in for the messaging service (e-mail and SMS queue with blacklist policies) that eComBox's
// ComBox and ComBoxExt call through eComWCF.Client's ComHttpClient: POST {url}/{Operation} with Basic
// credentials, answered as {"Payload": ...}. It sends nothing: it keeps in memory each message it
// is given (GET {url}/sent lists them as received, with Status and ReceivedAt added) and the
// blacklist records set through it.
// Usage: eComService [url] [login] [pass]; missing ones come from appSettings ComWCFUrl,
// ComWCFLogin and ComWCFPass.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace eComService
{
    public static class Program
    {
        private static readonly object locker = new object();
        private static readonly List<JObject> sent = new List<JObject>();
        // Blacklist records by company country, company NIF and e-mail.
        private static readonly Dictionary<string, JObject> blackList = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        private static string expectedAuthorization;

        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["ComWCFUrl"];
            string login = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["ComWCFLogin"];
            string pass = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["ComWCFPass"];
            if (!url.EndsWith("/"))
                url += "/";
            expectedAuthorization = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(login + ":" + pass));

            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("eComService stand-in listening on " + url);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            int status = 200;
            string body;
            try
            {
                string operation = context.Request.Url.Segments.Last().Trim('/');
                if (context.Request.Headers["Authorization"] != expectedAuthorization)
                {
                    status = 401;
                    body = "Invalid credentials";
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"eCom\"");
                }
                else if (context.Request.HttpMethod == "GET" && operation == "sent")
                {
                    lock (locker)
                        body = new JArray(sent).ToString();
                }
                else
                {
                    JObject request;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        request = JObject.Parse(reader.ReadToEnd());
                    JToken payload = Operate(operation, request);
                    if (payload == null)
                    {
                        status = 404;
                        body = "Unknown operation " + operation;
                    }
                    else
                    {
                        body = new JObject { ["Payload"] = payload }.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = ex.Message;
            }

            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// ComBox and ComBoxExt wrap the same values under different names ("data" or "Request",
        /// "link" or "Link", ...), so each value is read under either.
        /// </summary>
        private static JToken Operate(string operation, JObject request)
        {
            lock (locker)
            {
                switch (operation)
                {
                    case "AddMessageToQueue":
                        return Queue((JObject)Value(request, "data", "Request"));

                    case "SubmitMessageList":
                        var details = new JArray();
                        foreach (JObject message in (JArray)Value(request, "list", "Request"))
                        {
                            bool queued = Queue(message);
                            details.Add(new JObject { ["ID"] = message["ID"], ["Success"] = queued, ["Error"] = queued ? null : "BlackListed" });
                        }
                        int succeed = details.Count(d => (bool)d["Success"]);
                        return new JObject
                        {
                            ["GroupID"] = Value(request, "submissionID", "Id"),
                            ["Details"] = details,
                            ["Total"] = details.Count,
                            ["Succeed"] = succeed,
                            ["Failed"] = details.Count - succeed
                        };

                    case "GetStatistics":
                        return Statistics((string)Value(request, "EmpPais", "Country"), (string)Value(request, "EmpNIF", "Nif"),
                                          (int?)Value(request, "esId", "EsId") ?? 0, (string)Value(request, "grId", "GrId"));

                    case "CheckBlackListPolicy":
                        return Policy((JObject)Value(request, "link", "Link"));

                    case "SetBlackListRecord":
                        var link = (JObject)Value(request, "link", "Link");
                        string key = Key((string)link["EmpPais"], (string)link["EmpNIF"], (string)link["Email"]);
                        if (!blackList.TryGetValue(key, out JObject record))
                            blackList[key] = record = new JObject { ["Consents"] = new JArray() };
                        record["GlobalBlack"] = link["GlobalBlack"];
                        foreach (JObject consent in (link["Consents"] as JArray) ?? new JArray())
                        {
                            ((JArray)record["Consents"]).Where(c => (int?)c["ID"] == (int?)consent["ID"]).ToList().ForEach(c => c.Remove());
                            ((JArray)record["Consents"]).Add(consent);
                        }
                        return Policy(link);

                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Keeps the message. One to an address blacked for the company (globally, or for the
        /// message's consent) is kept as BlackListed and not queued.
        /// </summary>
        private static bool Queue(JObject message)
        {
            blackList.TryGetValue(Key((string)message["EmpPais"], (string)message["EmpNIF"], (string)message["To"]), out JObject record);
            bool blacked = record != null && ((bool?)record["GlobalBlack"] == true
                || ((JArray)record["Consents"]).Any(c => (int?)c["ID"] == (int?)message["ConsID"] && (bool?)c["IsBlacked"] == true));

            var kept = (JObject)message.DeepClone();
            kept["Status"] = blacked ? "BlackListed" : "Queued";
            kept["ReceivedAt"] = DateTime.Now;
            sent.Add(kept);
            return !blacked;
        }

        /// <summary>
        /// One entry per message group of the company, narrowed by esId and grId when given. Every
        /// kept message counts, whatever the type asked for.
        /// </summary>
        private static JArray Statistics(string empPais, string empNif, int esId, string grId)
        {
            var groups = sent.Where(m => (string)m["EmpPais"] == empPais && (string)m["EmpNIF"] == empNif
                                         && (esId == 0 || (int?)m["EsID"] == esId)
                                         && (string.IsNullOrEmpty(grId) || (string)m["GroupID"] == grId))
                             .GroupBy(m => (string)m["GroupID"] ?? string.Empty);
            var result = new JArray();
            foreach (var group in groups)
            {
                result.Add(new JObject
                {
                    ["ID"] = result.Count + 1,
                    ["Group"] = group.Key,
                    ["EmpID"] = group.First()["EmpID"],
                    ["EsID"] = group.First()["EsID"],
                    ["Total"] = group.Count(),
                    ["Success"] = group.Count(m => (string)m["Status"] == "Queued"),
                    ["Failed"] = 0,
                    ["BlackListed"] = group.Count(m => (string)m["Status"] == "BlackListed")
                });
            }
            return result;
        }

        private static JObject Policy(JObject link)
        {
            blackList.TryGetValue(Key((string)link["EmpPais"], (string)link["EmpNIF"], (string)link["Email"]), out JObject record);
            return new JObject
            {
                ["Originator"] = link["Originator"],
                ["EmpID"] = link["EmpID"],
                ["EmpPais"] = link["EmpPais"],
                ["EmpNIF"] = link["EmpNIF"],
                ["GlobalBlack"] = record?["GlobalBlack"] ?? false,
                ["Consents"] = record?["Consents"]?.DeepClone() ?? new JArray()
            };
        }

        private static JToken Value(JObject request, string name, string otherName)
        {
            return request.GetValue(name, StringComparison.OrdinalIgnoreCase) ?? request.GetValue(otherName, StringComparison.OrdinalIgnoreCase);
        }

        private static string Key(string empPais, string empNif, string email)
        {
            return empPais + "|" + empNif + "|" + email;
        }
    }
}
