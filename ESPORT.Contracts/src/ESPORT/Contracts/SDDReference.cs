/*
 * Data contract for an SDD reference: a Reference string, IBAN, BankName and SWIFT, an optional
 * PaymentDate, a DDState, an optional decimal Value and a list of UserDebts.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SDDReference
    {
        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string IBAN { get; set; }

        [DataMember]
        public string BankName { get; set; }

        [DataMember]
        public string SWIFT { get; set; }

        [DataMember]
        public DateTime? PaymentDate { get; set; }

        [DataMember]
        public DDState SDDState { get; set; }

        /// <summary>
        /// Not computed from Debts; the two are set independently, and null stays distinct from
        /// zero.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public List<UserDebts> Debts { get; set; }
    }
}
