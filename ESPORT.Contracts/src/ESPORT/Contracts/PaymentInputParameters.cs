/*
 * Payment request holding the cart type, method, amount and payer contact details, plus flags for
 * the MPOS, evaluation, voucher and recurring Visa paths.
 */
using System;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    [DataContract]
    public class PaymentInputParameters : GeneralInputParameters
    {
        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public bool FinalConsumer { get; set; }

        [DataMember]
        public int PaymentMethodId { get; set; }

        /// <summary>
        /// Decimal keeps the amount exact in base ten. A missing Value deserializes as 0.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string ResourcePath { get; set; }

        [DataMember]
        public bool MPOS { get; set; }

        [DataMember]
        public bool Evaluation { get; set; }

        [DataMember]
        public bool ByVoucher { get; set; }

        /// <summary>
        /// MposLogId and ServicePaymentId are nullable, so they stay null rather than 0 or an empty
        /// Guid when not sent.
        /// </summary>
        [DataMember]
        public int? MposLogId { get; set; }

        [DataMember]
        public Guid? ServicePaymentId { get; set; }

        [DataMember]
        public bool RecurringVisa { get; set; }
    }
}
