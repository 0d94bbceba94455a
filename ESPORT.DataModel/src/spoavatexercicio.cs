/*
 * Part of spoavatexercicio, pairing the int tex_id with a collection of spoavaexercicios.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavatexercicio
    {
        /// <summary>
        /// The collection starts as an empty HashSet, so a new instance can add items without a
        /// null check.
        /// </summary>
        public spoavatexercicio()
        {
            this.spoavaexercicios = new HashSet<spoavaexercicios>();
        }
    
        public int tex_id { get; set; }
    
        public virtual ICollection<spoavaexercicios> spoavaexercicios { get; set; }
    }
}
