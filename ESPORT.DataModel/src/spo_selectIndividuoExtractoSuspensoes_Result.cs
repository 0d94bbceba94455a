/*
 * Stores one row that pairs sus_ columns with tsus_ columns as settable properties with no logic.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectIndividuoExtractoSuspensoes_Result
    /// </summary>
    public class spo_selectIndividuoExtractoSuspensoes_Result
    {
        public System.Guid sus_id { get; set; }
        public Nullable<System.Guid> sus_indid { get; set; }
        /// <summary>
        /// sus_status, sus_todas, tsus_id, tsus_status and tsus_nperiodos are non-nullable.
        /// Unassigned, they read as false or 0 rather than null, so they cannot mark a missing
        /// value.
        /// </summary>
        public bool sus_status { get; set; }
        public Nullable<int> sus_tsusid { get; set; }
        public string sus_anomes { get; set; }
        public Nullable<System.DateTime> sus_dadata { get; set; }
        public Nullable<System.DateTime> sus_adata { get; set; }
        /// <summary>
        /// sus_todas is a bool while tsus_todas is a string, and sus_nperiodos is a Nullable int
        /// while tsus_nperiodos is a short. Values therefore do not transfer between the two groups
        /// without conversion.
        /// </summary>
        public bool sus_todas { get; set; }
        public string sus_obs { get; set; }
        public Nullable<decimal> sus_valorsusp { get; set; }
        public Nullable<int> sus_nperiodos { get; set; }
        public Nullable<System.Guid> sus_opinsert { get; set; }
        public Nullable<System.DateTime> sus_dtinsert { get; set; }
        public Nullable<System.Guid> sus_opmodified { get; set; }
        public Nullable<System.DateTime> sus_dtmodified { get; set; }
        public int tsus_id { get; set; }
        public string tsus_descricao { get; set; }
        public bool tsus_status { get; set; }
        public string tsus_tipo { get; set; }
        public string tsus_indicacao { get; set; }
        public string tsus_todas { get; set; }
        public string tsus_fcontagem { get; set; }
        public Nullable<int> tsus_naceites { get; set; }
        public Nullable<decimal> tsus_percabater { get; set; }
        public Nullable<decimal> tsus_valorminimo { get; set; }
        public short tsus_nperiodos { get; set; }
        public Nullable<System.Guid> tsus_opinsert { get; set; }
        public Nullable<System.DateTime> tsus_dtinsert { get; set; }
        public Nullable<System.Guid> tsus_opmodified { get; set; }
        public Nullable<System.DateTime> tsus_dtmodified { get; set; }
    }
}
