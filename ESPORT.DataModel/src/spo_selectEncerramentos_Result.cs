/*
 * Holds one result row of upper-case read/write auto-properties. Every member is nullable or a
 * string, so an unset row reads all nulls.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class spo_selectEncerramentos_Result
    {
        public Nullable<System.Guid> HOM_ID { get; set; }
        public Nullable<System.Guid> HOD_ID { get; set; }
        public string CEN_ID { get; set; }
        public Nullable<System.Guid> REC_ID { get; set; }
        public Nullable<bool> FERIADO { get; set; }
        public string NOMEFERIADO { get; set; }
        public Nullable<System.DateTime> DATA { get; set; }
        /// <summary>
        /// HORAINI and HORAFIM are strings while DATA is DateTime?, so combining a time with DATA
        /// needs parsing first. == on the strings is an ordinal text comparison.
        /// </summary>
        public string HORAINI { get; set; }
        public string HORAFIM { get; set; }
        public Nullable<bool> HOM_STATUS { get; set; }
        public Nullable<System.DateTime> HOM_INICIO { get; set; }
        public Nullable<System.DateTime> HOM_TERMINO { get; set; }
        public string REC_NOME { get; set; }
    }
}
