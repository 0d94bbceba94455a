/*
 * Two property bags for a refund: the request carries endpoint, credentials, a ProviderID and a
 * decimal Value, and the result reports Success, ErrorMessage and a JSONResult dictionary.
 */
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class DDRefundRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string ProviderID { get; set; }
        public decimal Value { get; set; }
    }

    public class DDRefundResultObject
    {
        public string ProviderID { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
    }
}
