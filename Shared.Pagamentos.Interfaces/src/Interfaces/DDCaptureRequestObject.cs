/*
 * Two property bags with no logic: DDCaptureRequestObject carries endpoint, credential, order and
 * amount fields for a capture, and DDCaptureResultObject reports a Success flag, an ErrorMessage
 * and a JSONResult dictionary.
 */
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class DDCaptureRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public int MP_ID { get; set; }
        public int MPO_ID { get; set; }
        public string MPO_Descricao { get; set; }
        public string OrderID { get; set; }
        public string ProviderID { get; set; }
        public string Date { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Value is a non-nullable decimal, so an unset amount reads as 0 rather than as missing.
        /// </summary>
        public decimal Value { get; set; }
    }

    public class DDCaptureResultObject
    {
        public string ProviderID { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
    }
}
