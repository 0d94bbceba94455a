/*
 * Request and result holders for the Visa operations, plus one extension method, with no other
 * logic. VisaRequestObject carries endpoint, credential, order, amount, date, recurrence and
 * customer fields. VisaRequestResultObject returns a CheckoutId among other values, and
 * VisaOperationstatusObject also has a CheckoutId property. VisaCancellationRequestObject targets
 * a ProviderID. Every result type reports Success and ErrorMessage.
 */
using System;
using System.Collections.Generic;

namespace Shared.Pagamentos.Interfaces
{
    public class VisaRequestObject
    {
        public string RequestUrl { get; set; }
        public string CheckoutUrl { get; set; }
        public string EntityID { get; set; }
        public string Currency { get; set; }
        public string PaymentType { get; set; }
        public string AuthorizationHeader { get; set; }
        public string Entity { get; set; }
        public string ApiKey { get; set; }
        public string OperationType { get; set; }
        public string OrderID { get; set; }
        public string OrderDescription { get; set; }
        /// <summary>
        /// Amount is a non-nullable decimal that reads 0 when unset, unlike the nullable
        /// ReccuringValidityDate below it, where null marks that no date was given.
        /// </summary>
        public decimal Amount { get; set; }
        public int MP_ID { get; set; }
        public int MPO_ID { get; set; }
        public string MPO_Descricao { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool Teste { get; set; }
        /// <summary>
        /// RecurringVisa and IsReccuring are two independent bools, and nothing here keeps them in
        /// step.
        /// </summary>
        public bool RecurringVisa { get; set; }
        public bool IsReccuring { get; set; }
        public DateTime? ReccuringValidityDate { get; set; }
        public AmountQualifier AmountQualifier { get; set; }

        public string ReccuringDescription { get; set; }
        public string CustomerName { get; set; }
        public string CustomerEmail { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string Postcode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string NIF_withCountryPrefix { get; set; }

    }

    public class VisaRequestResultObject
    {
        public bool Success { get; set; }
        public string CheckoutId { get; set; }
        public string TransactionSignature { get; set; }
        public string FormContext { get; set; }
        public string ProviderUrl { get; set; }
        public string ErrorMessage { get; set; }
    }


    public class VisaOperationstatusObject
    {
        public string RequestUrl { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        public string ApiKey { get; set; }
        public string CheckoutId { get; set; }
        /// <summary>
        /// Teste is a plain bool that reads false when not set.
        /// </summary>
        public bool Teste { get; set; }
    }

    public class VisaOperationstatusResultObject
    {
        public string Status { get; set; }
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string Token { get; set; }
    }

    public class VisaCancellationRequestObject
    {
        public string RequestUrl { get; set; }
        public string ApiKey { get; set; }
        public string EntityID { get; set; }
        public string AuthorizationHeader { get; set; }
        public string Entity { get; set; }
        public string OrderID { get; set; }
        public string ProviderID { get; set; }
        public decimal Value { get; set; }
    }

    public class VisaCancellationResultObject
    {
        public string ErrorMessage { get; set; }
        public Dictionary<string, object> JSONResult { get; set; }
        public bool Success { get; set; }
    }



    /// <summary>
    /// Supplies GetDescription as an extension method, so it can be called as
    /// value.GetDescription() on an AmountQualifier.
    /// </summary>
    public static class AmountQualifierExtensions
    {
        /// <summary>
        /// Returns the constant "DEFAULT" whatever value it is called on; for example, any value of
        /// aq, including its default, gives "DEFAULT".
        /// </summary>
        public static string GetDescription(this AmountQualifier aq)
        {
            return "DEFAULT";
        }

    }
}
