/*
 * Data contract grouping currency code and symbol, an MBReference, an optional SDDDebitDate, and
 * lists of UserDebts and QuantityDiscount entries; Financial repeats most of these members.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Debts
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string CurrencySymbol { get; set; }
        [DataMember]
        public MBReference MBReference { get; set; }
        /// <summary>
        /// Nullable, so an absent date stays distinct from DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SDDDebitDate { get; set; }
        [DataMember]
        public List<UserDebts> UserDebts { get; set; }
        [DataMember]
        public IList<QuantityDiscount> QuantityDiscounts { get; set; }
    }
}
