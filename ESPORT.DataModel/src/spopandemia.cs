/*
 * Describes one configurable measure whose group, name, prefix, type, options and default value
 * are all held as strings. It ties the measure to per-centre values in spopandemiacentros and to
 * other rows of its own type.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spopandemia
    {
        public spopandemia()
        {
            // spopandemia1 and spopandemia2 are the two ends of a relation between rows of this
            // class: many related rows on one side, at most one on the other.
            this.spopandemia1 = new HashSet<spopandemia>();
            this.spopandemiacentros = new HashSet<spopandemiacentros>();
        }
    
        public int pan_id { get; set; }
        public string pan_grupo { get; set; }
        public string pan_medida { get; set; }
        public string pan_prefixomedida { get; set; }
        public string pan_descricao { get; set; }
        public string pan_tipo { get; set; }
        public string pan_opcoes { get; set; }
        public string pan_valorporomissao { get; set; }
        public Nullable<int> pan_escondersecampofalse { get; set; }
        public Nullable<bool> pan_status { get; set; }
        public Nullable<System.DateTime> pan_dtinsert { get; set; }
        public Nullable<System.Guid> pan_opmodified { get; set; }
        public Nullable<System.DateTime> pan_dtmodified { get; set; }
    
        public virtual ICollection<spopandemia> spopandemia1 { get; set; }
        public virtual spopandemia spopandemia2 { get; set; }
        public virtual ICollection<spopandemiacentros> spopandemiacentros { get; set; }
    }
}
