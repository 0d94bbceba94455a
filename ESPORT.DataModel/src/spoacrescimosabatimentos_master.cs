/*
 * Header record with a centre id string, a simulation flag, type text, a nullable total, two
 * nullable int counts (acbm_vagas and acbm_jainsc), a validity window and notes. It owns detail
 * and schedule collections, which the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoacrescimosabatimentos_master
    {
        public spoacrescimosabatimentos_master()
        {
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spoacrescimosabatimentos_horarios = new HashSet<spoacrescimosabatimentos_horarios>();
        }

        public int acbm_id { get; set; }
        public string acbm_cenid { get; set; }
        /// <summary>
        /// Because this is a nullable bool, null, false and true are three separate states that
        /// callers must handle.
        /// </summary>
        public Nullable<bool> acbm_simulacao { get; set; }
        public string acbm_tipo { get; set; }
        public Nullable<decimal> acbm_total { get; set; }
        public Nullable<int> acbm_vagas { get; set; }
        public Nullable<int> acbm_jainsc { get; set; }
        /// <summary>
        /// Both validity bounds are nullable, so the window can be open on either side.
        /// </summary>
        public Nullable<System.DateTime> acbm_validadeinicio { get; set; }
        public Nullable<System.DateTime> acbm_validadetermino { get; set; }
        public string acbm_observacoes { get; set; }
        /// <summary>
        /// Only the insert audit pair exists here, and both fields are required; there is no
        /// modified pair.
        /// </summary>
        public System.Guid acbm_opinsert { get; set; }
        public System.DateTime acbm_dtinsert { get; set; }

        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_horarios> spoacrescimosabatimentos_horarios { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual spoindusers spoindusers { get; set; }
    }
}
