/*
 * Data class with an int key whose constructor starts its single spopontos collection as an empty
 * HashSet, so code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotiposponto
    {
        public spotiposponto()
        {
            this.spopontos = new HashSet<spopontos>();
        }
    
        public int tpo_id { get; set; }
    
        public virtual ICollection<spopontos> spopontos { get; set; }
    }
}
