// Stand-in for System.ServiceModel.Web.WebFaultException (framework's System.ServiceModel.Web),
// which Mono does not ship: a fault carrying the HTTP status code it answers with.
using System.Net;

namespace System.ServiceModel.Web
{
    [Serializable]
    public class WebFaultException : FaultException
    {
        public WebFaultException(HttpStatusCode statusCode) : base(statusCode.ToString()) { StatusCode = statusCode; }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
