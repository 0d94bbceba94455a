/*
 * Data class for one row keyed by a Guid, with nullable int limits, a name, notes and flags. It
 * links to one spocentros and one sporecfotos object and to six collections of related objects,
 * which the constructor starts empty so each can be filled without a null check. No value here is
 * checked for range or consistency.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporecintos
    {
        /// <summary>
        /// Each of the six collections gets its own new empty HashSet, so no two instances share a
        /// set.
        /// </summary>
        public sporecintos()
        {
            this.bilrectipologias_master = new HashSet<bilrectipologias_master>();
            this.mosdisplays = new HashSet<mosdisplays>();
            this.portalbilpacotes = new HashSet<portalbilpacotes>();
            this.spodocumentos_desdobramento = new HashSet<spodocumentos_desdobramento>();
            this.spohorarios_master = new HashSet<spohorarios_master>();
            this.sporectaxas = new HashSet<sporectaxas>();
        }
    
        public System.Guid rec_id { get; set; }
        /// <summary>
        /// rec_cenid is a string, while this class's own key rec_id is a Guid.
        /// </summary>
        public string rec_cenid { get; set; }
        /// <summary>
        /// These durations are nullable ints, and nothing here checks that rec_duracaomin is at
        /// most rec_duracaomax or that any value is positive.
        /// </summary>
        public Nullable<int> rec_duracao_incremento { get; set; }
        public Nullable<int> rec_duracaomax { get; set; }
        public Nullable<int> rec_duracaomin { get; set; }
        public Nullable<int> rec_lotacao { get; set; }
        public string rec_nome { get; set; }
        public string rec_obs { get; set; }
        /// <summary>
        /// Also nullable, so a missing value must be told apart from 0 by the caller.
        /// </summary>
        public Nullable<int> rec_resminantes { get; set; }
        public Nullable<int> rec_resmindps { get; set; }
        /// <summary>
        /// Nullable bool flags with three states: true, false and null.
        /// </summary>
        public Nullable<bool> rec_selfservice { get; set; }
        public Nullable<bool> rec_status { get; set; }
    
        public virtual ICollection<bilrectipologias_master> bilrectipologias_master { get; set; }
        public virtual ICollection<mosdisplays> mosdisplays { get; set; }
        public virtual ICollection<portalbilpacotes> portalbilpacotes { get; set; }
        /// <summary>
        /// Single references that may be null when no related object is set.
        /// </summary>
        public virtual spocentros spocentros { get; set; }
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        public virtual ICollection<spohorarios_master> spohorarios_master { get; set; }
        public virtual sporecfotos sporecfotos { get; set; }
        public virtual ICollection<sporectaxas> sporectaxas { get; set; }
    }
}
