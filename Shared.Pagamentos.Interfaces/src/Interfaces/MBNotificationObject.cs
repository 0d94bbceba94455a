/*
 * Data holders for MB notifications and list queries, with no behaviour. MBNotificationObject and
 * MBCheckNotificationObject carry inbound material such as Header, Body, a QueryString dictionary,
 * Doc and NextKey, alongside connection fields. MBNotificationResultObject holds fields such as
 * Status, Entity, Reference and several amounts, plus both a JSONResult dictionary and an
 * XmlDocument. MBNotificationFinishObject exposes two callbacks, one taking a bool and one a
 * string. MBListRequestObject places credential fields under three different prefixes in one
 * object, so a single list request can carry all of them at once.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Shared.Pagamentos.Interfaces
{
    public class MBNotificationObject
    {
        public string RequestUrl { get; set; }
        public string HeaderCode { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string Entity { get; set; }
        public string Secret { get; set; }
        public string ApiKey { get; set; }
        public bool SaveJSON { get; set; }
        public string Header { get; set; }
        public string Body { get; set; }
        public int MPO_ID { get; set; }
        public string Doc { get; set; }
        public string NextKey { get; set; }
        public string XCode { get; set; }
        /// <summary>
        /// QueryString is a Dictionary&lt;string, string&gt; with no initializer, so it is null
        /// until assigned, and it cannot hold two entries with the same key.
        /// </summary>
        public Dictionary<string, string> QueryString { get; set; }
        public string AuthenticationTag { get; set; }
        public string InitializationVector { get; set; }
    }

    public class MBCheckNotificationObject
    {
        public string RequestUrl { get; set; }
        public string HeaderCode { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        public string ApiKey { get; set; }
        public string ProviderID { get; set; }
        public string Doc { get; set; }
        public string NextKey { get; set; }

    }

    public class MBNotificationResultObject
    {
        public string Decrypt { get; set; }
        public string Code { get; set; }
        public string Action { get; set; }
        public string AliasMBWay { get; set; }
        public string NotificationID { get; set; }
        public string MandateId { get; set; }
        public string MandateStatus { get; set; }
        public string MandateActionStatus { get; set; }
        /// <summary>
        /// MandateExpiration and Timestamp are nullable DateTime values, so null marks an absent
        /// value instead of DateTime.MinValue.
        /// </summary>
        public DateTime? MandateExpiration { get; set; }
        public bool IsHandled { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public string ProviderOrderID { get; set; }
        public string PaymentMethod { get; set; }
        public string OrderID { get; set; }
        /// <summary>
        /// XMLResult sits beside JSONResult and both start null, so a reader should check whichever
        /// form it expects before using it.
        /// </summary>
        public XmlDocument XMLResult { get; set; }
        public string Status { get; set; }
        public string Entity { get; set; }
        public string Reference { get; set; }
        /// <summary>
        /// ValueFixed, ValueVariable, ValueTax and ValueTransfer are nullable, while Value is a
        /// plain decimal that reads 0 when unset.
        /// </summary>
        public decimal? ValueFixed { get; set; }
        public decimal? ValueVariable { get; set; }
        public decimal? ValueTax { get; set; }
        public Exception exception { get; set; }
        public decimal? ValueTransfer { get; set; }
        public bool Success { get; set; }
        public string PaymentType { get; set; }
        public decimal Value { get; set; }
        public DateTime? Timestamp { get; set; }

    }

    public class MBNotificationFinishObject
    {
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string Doc { get; set; }
        public string Key { get; set; }
        public bool Success { get; set; }
        /// <summary>
        /// Each callback is null until assigned and throws NullReferenceException if invoked in
        /// that state; the bool callback and the string callback are set and called independently.
        /// </summary>
        public Action<bool> CloseNotification { get; set; }
        public Action<string> CloseXMLNotification { get; set; }
    }

    public class MBListRequestObject
    {
        public string RequestUrl { get; set; }
        public string EasypayV1_CIN { get; set; }
        public string EasypayV1_UserID { get; set; }
        public string EasypayV1_Entity { get; set; }
        public string EasypayV1_Password { get; set; }
        public string EasypayV2_AccountId { get; set; }
        public string EasypayV2_ApiKey { get; set; }
        public string MEO_AuthorizationHeader { get; set; }
        /// <summary>
        /// MaximoDias is a plain int that reads 0 when unset, and nothing here relates it to
        /// StartDate and EndDate.
        /// </summary>
        public int MaximoDias { get; set; }
        public bool HasList { get; set; }
        public bool OnlyPaid { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class MBListRequestResultObject
    {
        public string Entity { get; set; }
        public string Reference { get; set; }
        public decimal Value { get; set; }
        public decimal Taxed { get; set; }
        public string ProviderID { get; set; }
        public string OrderID { get; set; }
        public int Status { get; set; }
        public DateTime Data { get; set; }
    }
}
