/*
 * Holds one spomeiospagamentocnt row that ties a spomeiospagamento to a spocentros and a
 * spoindividuos. It has its own conta, contareg and codigoexterno strings alongside those on
 * spomeiospagamento.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spomeiospagamentocnt
    {
        public int mpcnt_id { get; set; }
        public Nullable<int> mpcnt_mpid { get; set; }
        public string mpcnt_centro { get; set; }
        public Nullable<System.Guid> mpcnt_indid { get; set; }
        public string mpcnt_conta { get; set; }
        public string mpcnt_contareg { get; set; }
        public string mpcnt_codigoexterno { get; set; }
        public Nullable<System.Guid> mpcnt_opinsert { get; set; }
        public Nullable<System.DateTime> mpcnt_dtinsert { get; set; }
        public Nullable<System.Guid> mpcnt_opmodified { get; set; }
        public Nullable<System.DateTime> mpcnt_dtmodified { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        /// <summary>
        /// There are two references each to spoindividuos and to spoindusers, the second of each
        /// with suffix 1, so each pair can point to two different objects.
        /// </summary>
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
    }
}
