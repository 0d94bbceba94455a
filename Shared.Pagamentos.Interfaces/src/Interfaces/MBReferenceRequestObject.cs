/*
 * Request and result holders for creating and deleting an MB reference, with no logic.
 * MBReferenceRequestObject gathers endpoint and credential fields, two URL properties, order and
 * customer data, and timing fields. The delete object repeats the credential fields together with
 * the identifiers of the reference it targets. Both result types report Success, ErrorMessage and
 * a JSONResult dictionary.
 */
using System;
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class MBReferenceRequestObject
    {
        public string RequestUrl { get; set; }
        public string RequestUrl2 { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string OperationType { get; set; }
        public string PaymentMethod { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }  
        public string Password { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        /// <summary>
        /// LastUsedReference is a plain int, so an unset value reads as 0.
        /// </summary>
        public int LastUsedReference { get; set; }
        public string Entity { get; set; }

        public string Currency { get; set; }
        public string Language { get; set; }
        public int MP_ID { get; set; }
        public int MPO_ID { get; set; }
        public string MPO_Descricao { get; set; }
        public bool CanDelete { get; set; }
        public bool AllowsHours { get; set; }
        public int NOfDaysForReferencePayment { get; set; }
        public string OrderID { get; set; }
        public string OrderDescription { get; set; }
        /// <summary>
        /// StartDate and EndDate are non-nullable, so unset values are DateTime.MinValue, and
        /// NOfDaysForReferencePayment is a separate int that nothing here keeps consistent with
        /// them.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        /// <summary>
        /// The tax number is held in two forms, with and without a country prefix, and nothing here
        /// derives one from the other, so callers set each one separately.
        /// </summary>
        public string NIF_withCountryPrefix { get; set; }
        public string NIF_withoutCountryPrefix { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// DelayHours is nullable, so null is distinct from a delay of 0.
        /// </summary>
        public int? DelayHours { get; set; }



    }

    public class MBReferenceRequestResultObject
    {
        public string Entity { get; set; }
        public string Reference { get; set; }
        public string ProviderOrderID { get; set; }     
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public bool Success { get; set; }
    }


    public class MBReferenceDeleteObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        public string Entity { get; set; }
        public string OrderID { get; set; }
        public string ProviderID { get; set; }
        public string Reference { get; set; }
        public decimal Value { get; set; }
    }

    public class MBReferenceDeleteResultObject
    {
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public bool Success { get; set; }
    }

}
