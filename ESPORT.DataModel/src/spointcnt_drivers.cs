/*
 * Holds one spointcnt_drivers record: text settings such as layout, separators and date, time and
 * number formats, plus nullable boolean switches. It is the parent side of three one-to-many
 * navigations, to spointcnt_master, spointcnt_tiposlinha and spointfc_master, which the
 * constructor creates empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spointcnt_drivers
    {
        public spointcnt_drivers()
        {
            // Each collection starts as an empty HashSet, so adding children to a newly built
            // driver never meets a null collection.
            this.spointcnt_master = new HashSet<spointcnt_master>();
            this.spointcnt_tiposlinha = new HashSet<spointcnt_tiposlinha>();
            this.spointfc_master = new HashSet<spointfc_master>();
        }
    
        public int cntd_id { get; set; }
        public string cntd_designacao { get; set; }
        public string cntd_versao { get; set; }
        /// <summary>
        /// The boolean options are Nullable&lt;bool&gt; and so have three states. Code that reads
        /// them must decide how to treat null; GetValueOrDefault(), for example, gives false.
        /// </summary>
        public Nullable<bool> cntd_agrupavds { get; set; }
        public Nullable<bool> cntd_agrupafacs { get; set; }
        public Nullable<bool> cntd_agrupaconta { get; set; }
        public string cntd_layout { get; set; }
        public string cntd_tficheiro { get; set; }
        public string cntd_sepcampos { get; set; }
        public string cntd_formatodata { get; set; }
        public string cntd_formatohora { get; set; }
        public string cntd_formatonum { get; set; }
        public string cntd_separadordec { get; set; }
        public Nullable<bool> cntd_registoszero { get; set; }
        public Nullable<bool> cntd_obrigacntproveitos { get; set; }
        public Nullable<bool> cntd_obrigacntdiferidos { get; set; }
        public Nullable<bool> cntd_obrigacntregproveitos { get; set; }
        public Nullable<bool> cntd_obrigacntregdiferidos { get; set; }
        public Nullable<System.Guid> cntd_opinsert { get; set; }
        public Nullable<System.DateTime> cntd_dtinsert { get; set; }
        public Nullable<System.Guid> cntd_opmodified { get; set; }
        public Nullable<System.DateTime> cntd_dtmodified { get; set; }
    
        public virtual ICollection<spointcnt_master> spointcnt_master { get; set; }
        public virtual ICollection<spointcnt_tiposlinha> spointcnt_tiposlinha { get; set; }
        public virtual ICollection<spointfc_master> spointfc_master { get; set; }
    }
}
