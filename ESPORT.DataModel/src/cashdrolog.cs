/*
 * Entity that records amounts as nullable decimals, together with string transaction ids, short
 * operation and result codes, flags, a note and an insert stamp, and one reference to spoindusers.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class cashdrolog
    {
        public int cash_id { get; set; }
        /// <summary>
        /// Both transaction ids are strings, so == compares them as text and is case-sensitive.
        /// </summary>
        public string cash_transactid { get; set; }
        public string cash_originaltransactid { get; set; }
        public Nullable<short> cash_operation { get; set; }
        /// <summary>
        /// The amounts are decimal rather than double, so a value such as 0.10 is stored exactly
        /// and 0.10 + 0.20 equals 0.30.
        /// </summary>
        public Nullable<decimal> cash_amount { get; set; }
        public Nullable<decimal> cash_totalin { get; set; }
        public Nullable<decimal> cash_totalout { get; set; }
        public Nullable<decimal> cash_change { get; set; }
        public Nullable<bool> cash_status { get; set; }
        public Nullable<short> cash_result { get; set; }
        public Nullable<bool> cash_completed { get; set; }
        public string cash_obs { get; set; }
        public Nullable<System.Guid> cash_opinsert { get; set; }
        public Nullable<System.DateTime> cash_dtinsert { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
    }
}
