/*
 * Plain property holder for one spoinshorarios row: a Guid key, nullable Guid references, start
 * and end times, and navigation properties to related records. It has no constructor or logic, so
 * nothing is set up beyond type defaults.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spoinshorarios
    {
        public System.Guid inh_id { get; set; }
        public Nullable<System.Guid> inh_insid { get; set; }
        public Nullable<System.Guid> inh_homid { get; set; }
        public Nullable<System.DateTime> inh_inicio { get; set; }
        public Nullable<System.DateTime> inh_termino { get; set; }
        public string inh_equipa { get; set; }
        public Nullable<bool> inh_compensacao { get; set; }
        public Nullable<System.Guid> inh_acbhid { get; set; }
        public Nullable<System.Guid> inh_opinsert { get; set; }
        public Nullable<System.DateTime> inh_dtinsert { get; set; }
        public Nullable<System.Guid> inh_opmodified { get; set; }
        public Nullable<System.DateTime> inh_dtmodified { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        /// <summary>
        /// spoindusers and spoindusers1 are two separate references of the same type, so each can
        /// point to a different spoindusers object.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoacrescimosabatimentos_horarios spoacrescimosabatimentos_horarios { get; set; }
    }
}
