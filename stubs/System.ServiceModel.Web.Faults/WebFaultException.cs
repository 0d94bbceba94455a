// Stand-in for System.ServiceModel.Web.WebFaultException<T> (framework's System.ServiceModel.Web),
// which Mono does not ship: a fault carrying a detail and the HTTP status code it answers with.
using System.Net;

namespace System.ServiceModel.Web
{
    [Serializable]
    public class WebFaultException<T> : FaultException<T>
    {
        public WebFaultException(T detail, HttpStatusCode statusCode)
            : base(detail, new FaultReason(detail == null ? statusCode.ToString() : detail.ToString()))
        {
            StatusCode = statusCode;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
