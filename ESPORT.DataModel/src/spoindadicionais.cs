/*
 * Holds a Guid-keyed row with a string iad_value, the nullable Guid ids iad_entid, iad_frdid and
 * iad_indid, and a reference to one spoformularios_detalhe.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoindadicionais
    {
        /// <summary>
        /// Left empty because this class has no collections to initialise.
        /// </summary>
        public spoindadicionais()
        {
        }
    
        public System.Guid iad_id { get; set; }
        public Nullable<System.DateTime> iad_dtinsert { get; set; }
        public Nullable<System.DateTime> iad_dtmodified { get; set; }
        public Nullable<System.Guid> iad_entid { get; set; }
        public Nullable<System.Guid> iad_frdid { get; set; }
        public Nullable<System.Guid> iad_indid { get; set; }
        public Nullable<System.Guid> iad_opinsert { get; set; }
        public Nullable<System.Guid> iad_opmodified { get; set; }
        /// <summary>
        /// A plain string; this class neither parses nor validates it.
        /// </summary>
        public string iad_valor { get; set; }
    
        /// <summary>
        /// iad_frdid has the same base type as frd_id on spoformularios_detalhe, but the two are
        /// separate properties that are not synced here.
        /// </summary>
        public virtual spoformularios_detalhe spoformularios_detalhe { get; set; }
    }
}
