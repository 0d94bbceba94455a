/*
 * Holds the request objects a SIBS gateway instance is built with, plus the HTTP helpers its
 * subclasses share. Each constructor fills only its own group of properties (MB, MB WAY or Visa),
 * so the other groups stay null and an instance serves one payment kind. A subclass builds a
 * request with NewRequest, adds its own headers, then passes it to Send, which writes the body and
 * returns the reply text. Closing a notification runs the static FinishNotification first, then
 * the callback carried by the finish object.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using Shared.Pagamentos.Interfaces;

namespace Shared.Pagamentos.SIBS
{
    /// <summary>
    /// What the SIBS v1 and SPG v2 gateway classes hold alike: the request objects they are built
    /// with, the sending of a request, the (empty) details lists and the closing of a notification.
    /// </summary>
    public abstract class SIBSGatewayBase
    {
        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }

        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        public VisaRequestObject VisaBaseRequest { get; private set; }
        public VisaOperationstatusObject VisaBaseOperationResult { get; private set; }

        protected SIBSGatewayBase(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
        {
            MBBaseRequest = BaseRequest;
            MBBaseDelete = BaseDelete;
            MBBaseNotification = BaseNotification;
            MBBaseNotificationFinish = BaseNotificationFinish;
            MBBaseListRequest = BaseListRequest;
            // The payment inquiry (CheckNotification) asks the gateway the reference was requested of.
            MBBaseCheckNotification = new MBCheckNotificationObject { RequestUrl = BaseRequest.RequestUrl, EntityID = BaseRequest.EntityID, AuthorizationHeader = BaseRequest.AuthorizationHeader, ApiKey = BaseRequest.ApiKey };
            // MBBaseRequest holds the caller's own object, not a copy, so the caller sees this
            // flag set too. A null BaseRequest has already thrown on the line above.
            MBBaseRequest.AllowsHours = true;
        }

        protected SIBSGatewayBase(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest, MBWayCheckNotificationObject BaseCheckNotification)
        {
            MBWayBaseRequest = BaseRequest;
            MBWayBaseDelete = BaseDelete;
            MBWayBaseNotification = BaseNotification;
            MBWayBaseNotificationFinish = BaseNotificationFinish;
            MBWayBaseListRequest = BaseListRequest;
            // A check-notification object passed by the caller is kept. When it is null, one is
            // built from the request's URL, entity, authorization header and key.
            MBWayBaseCheckNotification = BaseCheckNotification ?? new MBWayCheckNotificationObject { RequestUrl = BaseRequest.RequestUrl, EntityID = BaseRequest.EntityID, AuthorizationHeader = BaseRequest.AuthorizationHeader, ApiKey = BaseRequest.ApiKey };
        }

        /// <summary>
        /// Only the two Visa properties are set, so the MB and MB WAY groups stay null for this
        /// instance.
        /// </summary>
        protected SIBSGatewayBase(VisaRequestObject BaseRequest, VisaOperationstatusObject BaseOperationResult)
        {
            VisaBaseRequest = BaseRequest;
            VisaBaseOperationResult = BaseOperationResult;
        }

        /// <summary>
        /// A request (TLS 1.2) with its method and authorization header.
        /// </summary>
        protected static HttpWebRequest NewRequest(string method, string url, string authorization)
        {
            // Both ServicePointManager settings are process-wide. They change every later
            // HttpWebRequest in the process, and TLS 1.2 becomes the only enabled protocol.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Headers["Authorization"] = authorization;
            httpWebRequest.Method = method;
            return httpWebRequest;
        }

        /// <summary>
        /// Sends the request, with data as its body where there is any, and returns the reply's text, error replies included.
        /// </summary>
        protected static string Send(HttpWebRequest httpWebRequest, string contentType, string data)
        {
            // Null data means no body and no content type, as for a GET. An empty string still
            // sets the content type and writes an empty body.
            if (data != null)
            {
                httpWebRequest.ContentType = contentType;
                // Disposing the writer closes the request stream, and that must happen before
                // GetResponse is called.
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(data);
                }
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)httpWebRequest.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            // The response is disposed together with its reader once the whole text has been read.
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Nothing is listed: every call returns a new empty list, whatever the request holds.
        /// </summary>
        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            return new List<MBListRequestResultObject>();
        }

        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
            return new List<MBWayListRequestResultObject>();
        }

        /// <summary>
        /// Does nothing. Both instance overloads call it before invoking the request's callback.
        /// </summary>
        public static void FinishNotification(bool success)
        {
        }

        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            // The callback gets the same Success flag; a null callback is skipped.
            request.CloseNotification?.Invoke(request.Success);
        }

        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }
    }
}
