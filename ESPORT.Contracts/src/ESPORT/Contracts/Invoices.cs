/*
 * Data contract for one invoice: a Number string, Date, decimal Value, integer PaymentType with
 * description and icon strings, a Document, nullable CMA_ fields and a list of InvoiceDetails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Invoices
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public decimal Value { get; set; }
        /// <summary>
        /// A raw int; the description and icon strings next to it are stored values, not looked up
        /// from it.
        /// </summary>
        [DataMember]
        public int PaymentType { get; set; }
        [DataMember]
        public Document Document { get; set; }
        [DataMember]
        public string PaymentTypeDescription { get; set; }
        [DataMember]
        public string PaymentTypeIcon { get; set; }
        [DataMember]
        public int? CMA_EMPID { get; set; }
        [DataMember]
        public string CMA_CENTRO { get; set; }
        [DataMember]
        public string CMA_CODTD { get; set; }
        [DataMember]
        public int? CMA_NUMERO { get; set; }

        /// <summary>
        /// Null until set; nothing here checks that the detail values add up to Value.
        /// </summary>
        [DataMember]
        public List<InvoiceDetails> Details { get; set; }
    }
}
