/*
 * Holds one detail row tied to a spomgm_master record through its navigation property. The row
 * also has two references to spoindividuos, several guid fields, an int count and a decimal
 * amount.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomgm_detalhe
    {
        public System.Guid mgd_id { get; set; }
        public Nullable<System.Guid> mgd_mgmid { get; set; }
        public string mgd_tipo { get; set; }
        public Nullable<System.Guid> mgd_gestor { get; set; }
        public Nullable<int> mgd_estidgestor { get; set; }
        public Nullable<System.Guid> mgd_associado { get; set; }
        public Nullable<int> mgd_estidassociado { get; set; }
        public string mgd_descricao { get; set; }
        public Nullable<System.Guid> mgd_inscricao { get; set; }
        public Nullable<System.Guid> mgd_avisolancamento { get; set; }
        public Nullable<int> mgd_nsocios { get; set; }
        /// <summary>
        /// Nullable decimal, so arithmetic with it yields null whenever it is null. For example,
        /// 100m - mgd_desconto gives null, not 100, when no value is set.
        /// </summary>
        public Nullable<decimal> mgd_desconto { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
        /// <summary>
        /// A second spoindividuos reference, distinct from spoindividuos, so the two can point to
        /// different records.
        /// </summary>
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spomgm_master spomgm_master { get; set; }
    }
}
