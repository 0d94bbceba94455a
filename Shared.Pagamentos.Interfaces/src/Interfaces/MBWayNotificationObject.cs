/*
 * MBWayNotificationObject is a property bag with no logic that carries a received Header, Body and
 * QueryString dictionary together with credentials, a ProviderID, Doc, NextKey, and
 * AuthenticationTag and InitializationVector strings; its QueryString is null until assigned.
 */
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class MBWayNotificationObject
    {
        public string HeaderCode { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string RequestUrl { get; set; }
        public string XCode { get; set; }
        public string Entity { get; set; }
        public string Secret { get; set; }
        public string ApiKey { get; set; }
        public bool SaveJSON { get; set; }
        public string Header { get; set; }
        public string Body { get; set; }
        public int MPO_ID { get; set; }
        public string ProviderID { get; set; }
        public string Doc { get; set; }
        public string NextKey { get; set; }
        public Dictionary<string, string> QueryString { get; set; }
        public string AuthenticationTag { get; set; }
        public string InitializationVector { get; set; }
    }
}
