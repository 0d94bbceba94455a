/*
 * Holds one entry with a description, a status flag, an ordering number, a control string and a
 * boolean flag, plus audit fields. It is referenced from four collections of related record types.
 * The constructor starts each collection as an empty HashSet, so they can be filled or enumerated
 * at once.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spomotivos
    {
        public spomotivos()
        {
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spocancelamentos_justificacao = new HashSet<spocancelamentos_justificacao>();
            this.spocancelamentos_master = new HashSet<spocancelamentos_master>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
        }

        public int mot_id { get; set; }
        public string mot_descricao { get; set; }
        public Nullable<bool> mot_status { get; set; }
        /// <summary>
        /// Nullable ordering value. Sorting by it with LINQ OrderBy places null before any number,
        /// so entries without an order come first.
        /// </summary>
        public Nullable<int> mot_ordem { get; set; }
        public string mot_controlo { get; set; }
        /// <summary>
        /// Nullable like the status flag; null is neither true nor false in a comparison such as
        /// mot_divida == true.
        /// </summary>
        public Nullable<bool> mot_divida { get; set; }
        public Nullable<System.Guid> mot_opinsert { get; set; }
        public Nullable<System.DateTime> mot_dtinsert { get; set; }
        public Nullable<System.Guid> mot_opmodified { get; set; }
        public Nullable<System.DateTime> mot_dtmodified { get; set; }

        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        /// <summary>
        /// Two references of the same type, kept as distinct relationships; neither one implies the
        /// other.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spocancelamentos_justificacao> spocancelamentos_justificacao { get; set; }
        public virtual ICollection<spocancelamentos_master> spocancelamentos_master { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
    }
}
