/*
 * Data contract bundling currency code and symbol, MB and SDD references, UserDebts, Invoices, an
 * optional Saldo, two PaymentMethod lists and QuantityDiscount entries; it repeats most Debts
 * members and adds the SDD reference, invoices, balance and payment methods.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Financial
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencySymbol { get; set; }
        [DataMember]
        public MBReference MBReference { get; set; }
        [DataMember]
        public SDDReference SDDReference { get; set; }
        [DataMember]
        public List<UserDebts> UserDebts { get; set; }
        [DataMember]
        public List<Invoices> Invoices { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing value stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? Saldo { get; set; }

        /// <summary>
        /// Both lists share one element type; which list an entry sits in is the only thing that
        /// tells them apart.
        /// </summary>
        [DataMember]
        public List<PaymentMethod> UpdatePaymentMethods { get; set; }
        [DataMember]
        public List<PaymentMethod> OnlinePaymentMethods { get; set; }
        [DataMember]
        public IList<QuantityDiscount> QuantityDiscounts { get; set; }

    }
}
