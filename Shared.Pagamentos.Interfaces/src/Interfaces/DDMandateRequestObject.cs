/*
 * Property bags for creating and cancelling a mandate, each request type paired with a result
 * type. None of them has behaviour, so every value comes from whoever sets it. Each request type
 * repeats RequestUrl, AccountId and ApiKey, so every call carries its own endpoint and
 * credentials; there is no static or shared state.
 */
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class DDMandateRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Min_Value and Max_Value are nullable, so they stay null until set and a caller can leave
        /// either bound out.
        /// </summary>
        public decimal? Min_Value { get; set; }
        public decimal? Max_Value { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string IBAN { get; set; }
        public string AccountHolder { get; set; }
        public string OrderID { get; set; }
        public string OrderDescription { get; set; }
    }

    public class DDMandateRequestResultObject
    {
        public string ProviderId { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string ReferenceADC { get; set; }
        public string MBReferenceEntity { get; set; }
        public string MBReference { get; set; }
        public string OriginalId { get; set; }
        /// <summary>
        /// JSONResult has no initializer, so it is null until assigned, and readers must check it
        /// before indexing.
        /// </summary>
        public Dictionary<string, object> JSONResult { get; set; }
    }

    public class DDMandateCancelRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string ProviderID { get; set; }
    }

    public class DDMandateCancelResultObject
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
    }


}
