/*
 * Data holders for notification handling and for capture-detail and list queries, with no methods
 * of their own. DDNotificationObject carries a received Body and Header together with
 * AuthenticationTag and InitializationVector strings. DDNotificationResultObject carries the
 * outcome, including an Exception property. DDNotificationFinishObject bundles an Action<bool>
 * callback with a Success flag. Nothing here enforces an order of calls, so any sequencing belongs
 * to the code that fills and reads these objects.
 */
using System;
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class DDNotificationObject
    {
        public string RequestUrl { get; set; }
        public string MandateID { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string XCode { get; set; }
        public int MP_ID { get; set; }
        public int MPO_ID { get; set; }
        public bool SaveJSON { get; set; }
        public string Body { get; set; }

        public string HeaderCode { get; set; }
        public string AuthenticationTag { get; set; }
        public string InitializationVector { get; set; }
        public string Header { get; set; }

    }

    public class DDCaptureDetailsRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string ProviderID { get; set; }
    }

    public class DDCaptureDetailsResultObject
    {
        public string ID { get; set; }
        public string OrderID { get; set; }
        public string ProviderID { get; set; }
        public string CaptureDate { get; set; }
        public string PaymentType { get; set; }
        public string Status { get; set; }
        public bool Success { get; set; }
        public bool ChargeBack { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
    }

    public class DDNotificationResultObject
    {
        public bool Success { get; set; }
        /// <summary>
        /// exception stays null unless assigned, and nothing here links it to Success, so the
        /// producer must set the two consistently.
        /// </summary>
        public Exception exception { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public string ProviderOrderID { get; set; }
        public string OrderID { get; set; }
        public bool ChargeBack { get; set; }
        public string Message { get; set; }
        public string ErrorCode { get; set; }
        /// <summary>
        /// Timestamp is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp { get; set; }
    }

    public class DDNotificationFinishObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string MandateID { get; set; }
        public string ProviderID { get; set; }
        /// <summary>
        /// CloseNotification is a delegate supplied by the caller, and invoking it while unassigned
        /// throws NullReferenceException, so it must be set before use.
        /// </summary>
        public Action<bool> CloseNotification { get; set; }
        public bool Success { get; set; }
    }

    public class DDListRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public int MaximoDias { get; set; }
        public bool HasList { get; set; }
        public bool OnlyPaid { get; set; }
        /// <summary>
        /// Nothing here ties StartDate to EndDate or to MaximoDias; unset, both dates read as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class DDListRequestResultObject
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
