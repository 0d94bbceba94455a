/*
 * Request and result holders for MBWay payments, both single and recurring, plus deletion.
 * MBWayRecurringRequestObject derives from MBWayReferenceRequestObject, so a recurring request
 * carries every single-payment field and adds mandate, address and capture-date fields.
 * MBWayRecurringRequestResultObject derives from MBWayReferenceRequestResultObject without adding
 * anything. As a result, code that accepts either base type also accepts the recurring one. The
 * delete object carries a Token alongside the reference identifiers, and the single-payment result
 * exposes a Token as well.
 */
using System;
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class MBWayReferenceRequestObject
    {
        public string RequestUrl { get; set; }
        public string AccountId { get; set; }
        public string ApiKey { get; set; }
        public string OperationType { get; set; }
        public string PaymentMethod { get; set; }
        public string CIN { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }

        public string RequestUrl2 { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        public string Entity { get; set; }
        public string Currency { get; set; }
        public string Language { get; set; }
        public int MP_ID { get; set; }
        public int MPO_ID { get; set; }
        public string MPO_Descricao { get; set; }
        public bool IsReccuring { get; set; }
        public bool SendSMS { get; set; }
        public bool CanDelete { get; set; }
        public string OrderID { get; set; }
        public string OrderDescription { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneIndicative { get; set; }
        public string Phone { get; set; }
        public string NIF_withCountryPrefix { get; set; }
        public string NIF_withoutCountryPrefix { get; set; }
        public decimal Value { get; set; }
        public bool Teste { get; set; }
        /// <summary>
        /// DelayHours is nullable, so null differs from a delay of 0 hours.
        /// </summary>
        public int? DelayHours { get; set; }

        /// <summary>
        /// ValidadeMinutos has only a getter with an initializer, so it is always 5 and cannot be
        /// changed after construction, not even in an object initializer.
        /// </summary>
        public int ValidadeMinutos { get; } = 5;

        /// <summary>
        /// AttemptsCount is a plain int that starts at 0, and nothing here increments it.
        /// </summary>
        public int AttemptsCount { get; set; }
        /// <summary>
        /// MinValue and MaxValue are explicitly initialized to null, which is already the default
        /// for decimal?, so a new object starts with neither bound set.
        /// </summary>
        public decimal? MinValue { get; set; } = null;
        public decimal? MaxValue { get; set; } = null;
    }

    public class MBWayRecurringRequestObject : MBWayReferenceRequestObject
    {
        public MandateType MandateType{ get; set; }
        public string MandateId { get; set; }
        public bool MandateCreationOnly { get; set; }

        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Country{ get; set; }
        public string Description{ get; set; }

        /// <summary>
        /// CaptureDate is non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CaptureDate{ get; set; }


    }

    public class MBWayReferenceRequestResultObject
    {
        public string Entity { get; set; }
        public string Reference { get; set; }
        public string ProviderOrderID { get; set; }
        public string Token { get; set; }
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public bool Success { get; set; }
    }

    /// <summary>
    /// Adds no members; as a distinct subtype, an instance can be passed wherever
    /// MBWayReferenceRequestResultObject is expected.
    /// </summary>
    public class MBWayRecurringRequestResultObject: MBWayReferenceRequestResultObject
    {

    }

    public class MBWayReferenceDeleteObject
    {
        public string RequestUrl { get; set; }
        public string RequestUrl2 { get; set; }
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
        public string OrderDescription { get; set; }
        public string PhoneIndicative { get; set; }
        public string Phone { get; set; }
        public string Token { get; set; }
    }

    public class MBWayReferenceDeleteResultObject
    {
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public bool Success { get; set; }
    }
}
