/*
 * Data contract for paying cart debts or a reservation: it carries the items, the payment method
 * and platform, client contact and fiscal details, card billing and shipping addresses, and
 * redirect and checkout identifiers. Every property is a DataMember, so all of them travel in the
 * serialised payload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// A payment request for cart debts
    /// </summary>
    [DataContract]
    public class TransactionRequestModel
    {
        /// <summary>
        /// A list of debt items and a single reservation item sit side by side; either may be left
        /// null.
        /// </summary>
        [DataMember]
        public List<ShoppingCartDebtItem> Debts { get; set; }

        [DataMember]
        public ShoppingCartReservationItem Reservation { get; set; }

        [DataMember]
        public string PaymentMethod { get; set; }

        [DataMember]
        public DateTime? BillDate { get; set; }

        [DataMember]
        public string Platform { get; set; }

        [DataMember]
        public Guid ClientId { get; set; }

        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public string ClientEmail { get; set; }

        [DataMember]
        public string ClientPhone { get; set; }

        [DataMember]
        public string ClientAlternativeEmail { get; set; }

        [DataMember]
        public string ClientAlternativePhone { get; set; }

        [DataMember]
        public string MobilePhoneNumber { get; set; }

        [DataMember]
        public string FiscalNumber { get; set; }

        [DataMember]
        public string NIF { get; set; }

        [DataMember]
        public string AccountId { get; set; }

        /// <summary>
        /// Addresses use CreditCard.AddressInfo, with City and a single Address line, not
        /// DebtDataPaymentMethod.AddressData.
        /// </summary>
        [DataMember]
        public CreditCard.AddressInfo BillingAddress { get; set; }

        [DataMember]
        public CreditCard.AddressInfo ShippingAddress { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string Redirect_Url { get; set; }

        /// <summary>
        /// Nullable, so an absent value stays distinct from an explicit false.
        /// </summary>
        [DataMember]
        public bool? OneClick { get; set; }

        [DataMember]
        public string ReclectorId { get; set; }

        [DataMember]
        public string VisaCheckoutCallId { get; set; }
    }
}
