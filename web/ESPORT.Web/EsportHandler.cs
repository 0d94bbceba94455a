/*
 * Serves every request path through one IHttpHandler that maps URL paths to public methods of the
 * ESPORT.wscore *Core classes, which are found by reflection when the class is first used.
 * BuildRoutes fills Routes from the Table overrides, the EsportWsr constants and the naming rule.
 * ProcessRequest looks each path up there, and when the exact path is unknown it peels off the
 * last segment as the id. Bind then fills each parameter from the path, query, headers, body,
 * configuration rows, the database or appSettings; the method is invoked, waited on if it returns
 * a Task, and its result written as JSON. Start must run before anything uses logger, and each
 * call is wrapped in an audit row that is created before the call and updated after it with the
 * status and error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Web;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Interfaces.Namespaces;
using ESPORT.wscore;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;

namespace ESPORT.Web
{
    /// <summary>
    /// The web service: one handler for every path. Each public method of the public *Core classes
    /// of ESPORT.wscore is reachable at its EsportWsr route where one fits, else at
    /// "resource/method" (lower case, resource = class name without Core), with an optional "/{id}".
    /// The POST body is the method's request contract as JSON and the answer its result as JSON.
    /// </summary>
    public class EsportHandler : IHttpHandler
    {
        /// <summary>EsportWsr routes that the naming rule does not find (route -> Class.Method, or Class.Method(FirstParameterType)).</summary>
        private static readonly Dictionary<string, string> Table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { EsportWsr.Centers.GetCentersProjects, "CentersCore.GetCenterProjects" },
            { EsportWsr.ChangeSchedule.ChangeUserSchedule, "ChangeScheduleCore.Update" },
            { EsportWsr.ChangeSchedule.DeleteUserSchedule, "ChangeScheduleCore.Delete" },
            { EsportWsr.Checkin.CreateCheckin, "CheckinCore.Create" },
            { EsportWsr.Checkin.DeleteCheckin, "CheckinCore.Delete" },
            { EsportWsr.Company.GetCompanies, "CompaniesCore.GetCompanies" },
            { EsportWsr.Configurations.List, "ConfigurationsCore.ListConfigurations" },
            { EsportWsr.Contracts.Update, "ContractsCore.Updade" },
            { EsportWsr.Countries.GetCountriesForm, "CountriesCore.CachedCountries" },
            { EsportWsr.Facilities.ReservationSchedules, "ReservationScheduleCore.Read" },
            { EsportWsr.Family.GetFamilyRelationships, "FamilyRelationshipsCore.READ" },
            { EsportWsr.Queries.Dynamic, "DynamicFormCore.Read" },
            { EsportWsr.Licenses.GetLicenses, "LicenseCore.Read" },
            { EsportWsr.ManageProspect.Create, "ProspectCore.CREATE" },
            { EsportWsr.ManageProspect.GetForm, "ProspectCore.GetForm" },
            { EsportWsr.ManageUser.Update, "ManageCore.UPDATE" },
            { EsportWsr.PortalSections.GetSASections, "SASectionsCore.Read" },
            { EsportWsr.Postal.GetPostalLocality, "PostalCore.GetLocality" },
            { EsportWsr.QRCode.Create, "UtilsCore.GenerateQRCodeBase64" },
            { EsportWsr.QRCode.GetQRCode, "UtilsCore.READ" },
            { EsportWsr.Register.GetForm, "RegisterCore.READ" },
            { EsportWsr.Register.Update, "RegisterCore.UPDADE(RegisterForm)" },
            { EsportWsr.Schedules.GetClassSchedule, "PackageScheduleCore.Read" },
            { EsportWsr.Schedules.GetGroupClassSchedule, "ScheduleCore.Read" },
            { EsportWsr.Schedules.GetGymSchedule, "GymScheduleCore.Read" },
            { EsportWsr.Schedules.GetSchedulesMaster, "ScheduleCore.GetSchedulesMaster" },
            { EsportWsr.Segments.GetSegments, "SegmentsCore.Read" },
            { EsportWsr.SEPA.GetSEPAInfo, "SEPACore.Read" },
            { EsportWsr.Services.GetServiceSchedules, "ServiceScheduleCore.Read" },
            { EsportWsr.Tickets.GetEventCapacity, "EventCapacityCore.Read" },
            { EsportWsr.TryMeFree.Create, "RegisterTryMeFreeCore.CREATE" },
            { EsportWsr.TryMeFree.GetForm, "RegisterTryMeFreeCore.READ" },
            { EsportWsr.User.GetAuthenticatorKey, "UsersCore.GetAuthenticatorKeyAsync" },
            { EsportWsr.User.GetCollaborators, "UsersCore.GetCollaborators" },
            { EsportWsr.User.GetIndCustomer, "UsersCore.GetIndividualCustomerAsync" },
            { EsportWsr.User.SendEmail, "UserSendMailCore.Read(String)" },
            { EsportWsr.User.UpdateUserCardTag, "UserCardCore.Update" },
            { EsportWsr.WaitingList.GetWaitingList, "WaitingListCore.GetWaitingList" },
        };

        /// <summary>
        /// Built once by the static initializer; keys compare case-insensitively, so
        /// "Checkin/Create" and "checkin/create" reach the same method.
        /// </summary>
        private static readonly Dictionary<string, MethodInfo> Routes = BuildRoutes();
        private static readonly object StartLock = new object();
        /// <summary>
        /// Guarded by StartLock; it is set inside Start and never reset.
        /// </summary>
        private static bool started;
        /// <summary>
        /// Null until Start runs; Audit, Bind and the error path all use it, which is why
        /// ProcessRequest calls Start before anything else.
        /// </summary>
        private static ILogger logger;
        /// <summary>
        /// Cached by FirstUser; null until a parameter first needs it.
        /// </summary>
        private static Guid? firstUser;

        /// <summary>
        /// Reuse is possible because per-request data lives only in locals; every field of the
        /// class is static.
        /// </summary>
        public bool IsReusable { get { return true; } }

        /// <summary>
        /// Route of each facade method: the table; else the first EsportWsr constant among
        /// "r/m", "r/getr" (Read), "user/{get|m}r" (User* resources) and "account/m" (UsersCore),
        /// with m the method name without Async; else "r/m" with the full method name; an overload
        /// whose route is taken gets a number after it.
        /// </summary>
        private static Dictionary<string, MethodInfo> BuildRoutes()
        {
            // Every route EsportWsr declares; it is used only to test whether a candidate route
            // exists.
            var wsr = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (Type group in typeof(EsportWsr).GetNestedTypes())
            {
                // Root is optional; a group without one contributes its constants as whole routes.
                string root = group.GetField("Root")?.GetRawConstantValue() as string;
                // IsLiteral keeps only const fields, and Root itself is excluded so it is never a
                // route.
                foreach (FieldInfo f in group.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.Name != "Root"))
                    wsr.Add(root == null ? (string)f.GetRawConstantValue() : root + "/" + f.GetRawConstantValue());
            }
            // Property accessors and other special-name methods are dropped; sorting by class and
            // then metadata token gives a fixed order, so the same overload gets the plain route
            // and the others numbered ones on every start.
            var methods = typeof(ConfigurationsCore).Assembly.GetExportedTypes()
                .Where(t => t.IsClass && t.Namespace == "ESPORT.wscore" && t.Name.EndsWith("Core"))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                .Where(m => !m.IsSpecialName).OrderBy(m => m.DeclaringType.Name).ThenBy(m => m.MetadataToken).ToList();
            var routes = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var entry in Table)
            {
                // A table value matches "Class.Method", or "Class.Method(Type)" with the short
                // name of the first parameter type to pick one overload; this comparison is
                // case-sensitive, unlike route lookup. A value that matches nothing adds no route.
                MethodInfo m = methods.FirstOrDefault(x => entry.Value == x.DeclaringType.Name + "." + x.Name
                    || entry.Value == x.DeclaringType.Name + "." + x.Name + "(" + x.GetParameters().FirstOrDefault()?.ParameterType.Name + ")");
                // Removing the method keeps it from also getting a name-based route in the loop
                // below.
                if (m != null) { routes[entry.Key] = m; methods.Remove(m); }
            }
            foreach (MethodInfo m in methods)
            {
                // The resource is the class name without its four-letter "Core" suffix,
                // lower-cased, e.g. UserCardCore gives "usercard".
                string r = m.DeclaringType.Name.Substring(0, m.DeclaringType.Name.Length - 4).ToLowerInvariant();
                string name = m.Name.ToLowerInvariant();
                // "Async" is dropped only for matching EsportWsr candidates; the fallback route
                // keeps the full name, e.g. GetAuthenticatorKeyAsync tries
                // "users/getauthenticatorkey" but falls back to "users/getauthenticatorkeyasync".
                string n = name.EndsWith("async") ? name.Substring(0, name.Length - 5) : name;
                // Candidates in priority order: Read on UserCardCore tries "usercard/read",
                // "usercard/getusercard", then "user/getusercard"; a method Login on UsersCore
                // tries "users/login", "user/loginusers", then "account/login".
                var candidates = new List<string> { r + "/" + n };
                if (n == "read") candidates.Add(r + "/get" + r);
                if (r.StartsWith("user")) candidates.Add("user/" + (n == "read" ? "get" : n) + r);
                if (r == "users") candidates.Add("account/" + n);
                // A candidate counts only if EsportWsr declares it and no earlier method, from the
                // table or this loop, has taken it.
                string route = candidates.FirstOrDefault(c => wsr.Contains(c) && !routes.ContainsKey(c)) ?? r + "/" + name;
                // A collision numbers the full-name route from 2, so a second and a third overload
                // Read on ScheduleCore become "schedule/read2" and "schedule/read3".
                for (int i = 2; routes.ContainsKey(route); i++)
                    route = r + "/" + name + i;
                routes[route] = m;
            }
            return routes;
        }

        /// <summary>Once per application: the logger, then what the facades offer for start-up.</summary>
        private static void Start()
        {
            // Concurrent first requests wait here until one of them has created the logger, so
            // none goes on with logger still null.
            lock (StartLock)
            {
                if (started) return;
                logger = new LogWriter(HostingEnvironment.MapPath("~/App_Data/Logs/esport.log"), 5);
                // started is set before the Init calls, so a failing Init is logged once and not
                // retried on later requests.
                started = true;
                try
                {
                    ConfigurationsCore.Init(ex => logger.LogException(ex));
                    // Looked up by name: if the class or a parameterless Init is absent, Call
                    // returns null and nothing runs.
                    Call("PaymentMethodsCore", "Init");
                }
                catch (Exception ex)
                {
                    logger.LogException(ex);
                }
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            Start();
            HttpRequest req = context.Request;
            HttpResponse resp = context.Response;
            // Path relative to the application, with "~", leading and trailing slashes removed,
            // e.g. "~/checkin/create/" becomes "checkin/create".
            string path = (req.AppRelativeCurrentExecutionFilePath + req.PathInfo).TrimStart('~', '/').TrimEnd('/');
            // The query's id is the default, and a path segment replaces it below.
            string id = req.QueryString["id"];
            if (!Routes.TryGetValue(path, out MethodInfo method))
            {
                // Only one trailing segment is tried, and only for a method whose first parameter
                // is named id; e.g. "usercard/read/42" binds id "42" when "usercard/read" takes an
                // id, and otherwise answers 404.
                int slash = path.LastIndexOf('/');
                if (slash < 0 || !Routes.TryGetValue(path.Substring(0, slash), out method) || !TakesId(method))
                {
                    Write(resp, 404, "text/plain", "No route " + path);
                    return;
                }
                // URL-decoded because it came from the path; path is cut back to the route so the
                // audit records the route, not the id.
                id = HttpUtility.UrlDecode(path.Substring(slash + 1));
                path = path.Substring(0, slash);
            }
            // The body is read once, before the audit, so the same text is recorded and then
            // bound; no body gives an empty string.
            string body;
            using (var reader = new StreamReader(req.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            // appId, appVersion, devId and existingMember come from the query or headers; a value
            // that does not convert throws BadRequest inside Audit, which logs it and leaves
            // auditId null, so the call still runs without an audit update.
            int? auditId = Audit(() => new AuditCore().Create(Param<short?>(req, "appId"), Param<string>(req, "appVersion"), path, id,
                body, Param<int?>(req, "devId"), null, null, Param<bool?>(req, "existingMember")));
            // Declared outside the try so the audit update sees the outcome of both the success
            // and the error path.
            int status = 200;
            string error = null;
            try
            {
                object[] args = Bind(method, req, id, body);
                // An instance method gets a new object of its class per request, through the
                // class's parameterless constructor.
                object result = method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), args);
                Type type = method.ReturnType;
                if (result is Task task)
                {
                    // Blocks until the task ends; GetResult rethrows the task's own exception
                    // rather than an AggregateException, so the catch below sees it.
                    task.GetAwaiter().GetResult();
                    // Task<T> answers with T, read from Result; a plain Task counts as void.
                    type = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(void);
                    result = type == typeof(void) ? null : task.GetType().GetProperty("Result").GetValue(task);
                }
                // A void operation answers 200 with an empty body; a result is written by its own type (an
                // integrator declared as its interface, an EF proxy as its entity type), a sequence by the declared one.
                if (type == typeof(void))
                    Write(resp, status, null, null);
                else
                    using (var ms = new MemoryStream())
                    {
                        var known = new HashSet<Type>();
                        // Only a single non-null result is walked for known types, because
                        // KnownTypes reads one object's properties; a null result is written as
                        // JSON null with the declared type.
                        if (result != null && !typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
                            KnownTypes(result, known, type = ObjectContext.GetObjectType(result.GetType()));
                        // int.MaxValue lifts the object-count limit, and ProxySurrogate turns
                        // proxies nested anywhere in the graph into entity copies.
                        new DataContractJsonSerializer(type, known, int.MaxValue, false, new ProxySurrogate(), false).WriteObject(ms, result);
                        Write(resp, status, "application/json; charset=utf-8", Encoding.UTF8.GetString(ms.ToArray()));
                    }
            }
            catch (Exception ex)
            {
                // Reflection wraps a method's exception in TargetInvocationException; unwrapping
                // finds the one the facade threw, so its type picks the status.
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                // A facade's WebFaultException carries its own HTTP status; the string form
                // answers with its Detail, the plain form with its Message.
                if (ex is WebFaultException<string> fault)
                {
                    status = (int)fault.StatusCode;
                    error = fault.Detail;
                }
                else if (ex is WebFaultException plain)
                {
                    status = (int)plain.StatusCode;
                    error = plain.Message;
                }
                else if (ex is BadRequest)
                {
                    // Binding errors from Convert and ReadJson answer 400 and are not logged.
                    status = 400;
                    error = ex.Message;
                }
                else
                {
                    // Only unexpected exceptions are logged; they answer 500 with the exception's
                    // message as the body.
                    logger.LogException(ex);
                    status = 500;
                    error = ex.Message;
                }
                Write(resp, status, "text/plain; charset=utf-8", error);
            }
            // Runs after both outcomes; a failing update is only logged and the response is
            // already written.
            if (auditId.HasValue)
                Audit(() => { new AuditCore().Update(auditId.Value, status, error); return 0; });
        }

        private static bool TakesId(MethodInfo m)
        {
            // Only a first parameter named id, in any case, lets ProcessRequest read a trailing
            // path segment as the id.
            ParameterInfo first = m.GetParameters().FirstOrDefault();
            return first != null && first.Name.Equals("id", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The audit record is kept beside the call; a failure to write it is logged and the call goes on.</summary>
        private static int? Audit(Func<int> write)
        {
            // null tells ProcessRequest there is no audit row to update.
            try { return write(); }
            catch (Exception ex) { logger.LogException(ex); return null; }
        }

        /// <summary>
        /// Arguments by parameter: "id" from the path or query; the logger; settings rows "confNNNN"
        /// and the seasons list from the database; the first parameter of a contract type from the
        /// body; simple values from the query, the headers, the body's members, then appSettings;
        /// FirstUser, any other Guid and a Guid? operator (operId) not given are the first user.
        /// </summary>
        private static object[] Bind(MethodInfo method, HttpRequest req, string id, string body)
        {
            ParameterInfo[] ps = method.GetParameters();
            var args = new object[ps.Length];
            // Only the first complex parameter reads the body; later complex parameters get a
            // default instance, or null when none can be made.
            bool bodyTaken = false;
            Dictionary<string, object> members = null;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type t = p.ParameterType;
                string name = p.Name;
                if (name.Equals("id", StringComparison.OrdinalIgnoreCase))
                    args[i] = Convert(id, t, name);
                else if (t == typeof(ILogger))
                    args[i] = logger;
                else if (t == typeof(Action<Exception>))
                    args[i] = (Action<Exception>)(ex => logger.LogException(ex));
                else if (name.StartsWith("conf", StringComparison.OrdinalIgnoreCase) && int.TryParse(name.Substring(4), out int confId))
                {
                    // The number comes from the parameter name, e.g. conf1024 loads configuration
                    // "1024"; a string parameter gets the row's Value, any other type the row
                    // itself, and both get null when there is no row.
                    Configuration row = new ConfigurationsCore().GetConfigurations(confId.ToString(), new GeneralInputParameters()).FirstOrDefault();
                    args[i] = t == typeof(string) ? row?.Value : (object)row;
                }
                else if (t == typeof(List<spoepocas>))
                    using (ESDataModel db = EFLoader.LoadInstance())
                        args[i] = db.spoepocas.ToList();
                else if (!IsSimple(t) && !bodyTaken)
                {
                    bodyTaken = true;
                    // An empty or whitespace body gives a default instance instead of a 400.
                    args[i] = string.IsNullOrWhiteSpace(body) ? Default(t) : ReadJson(body, t);
                }
                else if (!IsSimple(t))
                    args[i] = Default(t);
                else
                {
                    string value = req.QueryString[name] ?? req.Headers[name];
                    // Body members are read only when the method has no complex parameter, so the
                    // body is a flat JSON object; it is parsed once into members and reused for
                    // later parameters.
                    if (value == null && !string.IsNullOrWhiteSpace(body) && !ps.Any(x => !IsSimple(x.ParameterType)))
                    {
                        members = members ?? (Dictionary<string, object>)ReadJson(body, typeof(Dictionary<string, object>));
                        // Names match case-insensitively and values become invariant-culture
                        // strings, so a JSON 1.5 reaches Convert as "1.5" whatever the server
                        // culture.
                        value = members.Where(m => m.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Select(m => m.Value == null ? null : System.Convert.ToString(m.Value, System.Globalization.CultureInfo.InvariantCulture)).FirstOrDefault();
                    }
                    // appSettings comes last, so a query, header or body value with the same name
                    // wins over a configured one.
                    value = value ?? System.Configuration.ConfigurationManager.AppSettings[name];
                    if (value != null)
                        args[i] = Convert(value, t, name);
                    else if (p.HasDefaultValue)
                        args[i] = p.DefaultValue;
                    else if (t == typeof(Guid) || t == typeof(Guid?) && name.StartsWith("oper", StringComparison.OrdinalIgnoreCase))
                        args[i] = FirstUser();
                    else
                        args[i] = Default(t);
                }
            }
            return args;
        }

        private static Guid FirstUser()
        {
            // The first answer is cached for the life of the application; when UsersCore or its
            // FirstUserId is absent, or it returns null, Guid.Empty is cached.
            if (!firstUser.HasValue)
                firstUser = (Guid?)Call("UsersCore", "FirstUserId") ?? Guid.Empty;
            return firstUser.Value;
        }

        /// <summary>A facade method that takes no parameters, by name, where its class has landed in ESPORT.wscore.</summary>
        private static object Call(string core, string name)
        {
            // Only a parameterless overload is found; a missing class or method gives null rather
            // than an exception, but an exception from the method itself propagates.
            Type t = typeof(ConfigurationsCore).Assembly.GetType("ESPORT.wscore." + core);
            MethodInfo m = t?.GetMethod(name, Type.EmptyTypes);
            return m?.Invoke(m.IsStatic ? null : Activator.CreateInstance(t), null);
        }

        /// <summary>
        /// The own types of the values that a result holds in members declared as an interface, an abstract class or
        /// object (an integrator's integrators), and of theirs: the serializer writes each by its own type.
        /// </summary>
        private static void KnownTypes(object value, HashSet<Type> known, Type type)
        {
            // Values inside collections and indexers are not inspected; a type already in known is
            // not walked again, which also stops a cycle between such types.
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = p.PropertyType;
                if (p.GetIndexParameters().Length > 0 || typeof(System.Collections.IEnumerable).IsAssignableFrom(t) || !(t.IsInterface || t.IsAbstract || t == typeof(object)))
                    continue;
                object member = p.GetValue(value);
                if (member != null && known.Add(member.GetType()))
                    KnownTypes(member, known, member.GetType());
            }
        }

        private static bool IsSimple(Type t)
        {
            // Nullable<T> is judged by T, so int? and Guid? are simple and bound from query,
            // header, body member or setting.
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Guid) || t == typeof(decimal) || t == typeof(DateTime);
        }

        private static object Default(Type t)
        {
            // Value types get their zero value: 0 for int, and null for int? since a Nullable
            // boxes to null.
            if (t.IsValueType) return Activator.CreateInstance(t);
            // A reference type is created only when it is a concrete non-array, non-string class
            // with a public parameterless constructor; otherwise null.
            return t.IsAbstract || t.IsInterface || t.IsArray || t == typeof(string) || t.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(t);
        }

        private static object Convert(string value, Type t, string name)
        {
            if (value == null) return Default(t);
            Type u = Nullable.GetUnderlyingType(t);
            // An empty string means null for a nullable type; a non-nullable type sends it to the
            // converter.
            if (u != null && value.Length == 0) return null;
            // Invariant culture, so decimals read with a dot on any server; a failed conversion
            // becomes BadRequest naming the parameter and answers 400.
            try { return TypeDescriptor.GetConverter(u ?? t).ConvertFromInvariantString(value); }
            catch (Exception ex) { throw new BadRequest("Parameter " + name + ": " + ex.Message); }
        }

        /// <summary>
        /// UseSimpleDictionaryFormat reads a plain JSON object such as {"a":1} as a dictionary
        /// rather than as a key/value array; any parse error becomes a 400 prefixed "Body: ".
        /// </summary>
        private static object ReadJson(string json, Type t)
        {
            try
            {
                using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                    return new DataContractJsonSerializer(t, new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true }).ReadObject(ms);
            }
            catch (Exception ex) { throw new BadRequest("Body: " + ex.Message); }
        }

        private static T Param<T>(HttpRequest req, string name)
        {
            // A missing value gives default(T), e.g. null for short?; the cast needs T to be the
            // type Convert returns.
            return (T)Convert(req.QueryString[name] ?? req.Headers[name], typeof(T), name);
        }

        private static void Write(HttpResponse resp, int status, string contentType, string text)
        {
            resp.StatusCode = status;
            // Keeps IIS from replacing error bodies with its own pages, so 4xx and 5xx texts reach
            // the client.
            resp.TrySkipIisCustomErrors = true;
            // A null content type or text leaves the response as it is, which is how void results
            // answer with an empty body.
            if (contentType != null) resp.ContentType = contentType;
            if (text != null) resp.Write(text);
        }

        /// <summary>EF's proxy types are written as the entity types they derive from: a copy of the proxy's fields.</summary>
        private class ProxySurrogate : IDataContractSurrogate
        {
            /// <summary>
            /// GetObjectType returns an ordinary type unchanged and a proxy's entity type, so the
            /// data contract is the entity's.
            /// </summary>
            public Type GetDataContractType(Type type) { return ObjectContext.GetObjectType(type); }

            public object GetObjectToSerialize(object obj, Type targetType)
            {
                Type entity = obj == null ? null : ObjectContext.GetObjectType(obj.GetType());
                // Non-proxy objects pass through; a proxy is copied into an uninitialized entity
                // object, so no constructor runs.
                if (entity == null || entity == obj.GetType()) return obj;
                object copy = FormatterServices.GetUninitializedObject(entity);
                // Walking the base chain with DeclaredOnly copies each field of the hierarchy
                // once, private ones included, since the proxy inherits all of them.
                for (Type t = entity; t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, f.GetValue(obj));
                return copy;
            }

            /// <summary>
            /// Deserialization and schema import or export are left as they are; these members pass
            /// values through or return nothing.
            /// </summary>
            public object GetDeserializedObject(object obj, Type targetType) { return obj; }
            public object GetCustomDataToExport(MemberInfo memberInfo, Type dataContractType) { return null; }
            public object GetCustomDataToExport(Type clrType, Type dataContractType) { return null; }
            public void GetKnownCustomDataTypes(System.Collections.ObjectModel.Collection<Type> customDataTypes) { }
            public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData) { return null; }
            public System.CodeDom.CodeTypeDeclaration ProcessImportedType(System.CodeDom.CodeTypeDeclaration typeDeclaration, System.CodeDom.CodeCompileUnit compileUnit) { return typeDeclaration; }
        }

        /// <summary>A request whose parameters or body do not read answers 400.</summary>
        private class BadRequest : Exception
        {
            /// <summary>
            /// The message becomes the 400 response body as it stands.
            /// </summary>
            public BadRequest(string message) : base(message) { }
        }
    }
}
