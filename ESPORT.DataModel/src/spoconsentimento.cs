/*
 * Holds one consent definition: an int cons_id, several text fields, nullable flags and ints, and
 * a plain bool cons_visible. It also has two collections of related records, which the constructor
 * pre-fills. Every other bool is nullable, so readers must treat null as a third state.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoconsentimento
    {
        /// <summary>
        /// Both collections get empty HashSets, so adding spocontratos_consentimentos or
        /// spoindividuosconsentimentos needs no null check first.
        /// </summary>
        public spoconsentimento()
        {
            this.spocontratos_consentimentos = new HashSet<spocontratos_consentimentos>();
            this.spoindividuosconsentimentos = new HashSet<spoindividuosconsentimentos>();
        }
    
        public int cons_id { get; set; }
        /// <summary>
        /// Three string properties with numeric suffixes, each independent and null until set.
        /// </summary>
        public string cons_0 { get; set; }
        public string cons_12 { get; set; }
        public string cons_7 { get; set; }
        public string cons_definicao { get; set; }
        public Nullable<bool> cons_implicito { get; set; }
        public Nullable<bool> cons_obrigatorio { get; set; }
        public Nullable<int> cons_order { get; set; }
        public Nullable<bool> cons_status { get; set; }
        public string cons_tipoconsentimento { get; set; }
        public string cons_titulo { get; set; }
        /// <summary>
        /// cons_validadeconsentimento is a nullable int. Null means unset here, which differs from
        /// zero.
        /// </summary>
        public Nullable<int> cons_validadeconsentimento { get; set; }
        /// <summary>
        /// cons_visible is a plain bool, unlike the other flags, so a new instance reads false
        /// rather than null.
        /// </summary>
        public bool cons_visible { get; set; }
    
        public virtual ICollection<spocontratos_consentimentos> spocontratos_consentimentos { get; set; }
        public virtual ICollection<spoindividuosconsentimentos> spoindividuosconsentimentos { get; set; }
    }
}
