/*
 * Data class with an int key whose constructor starts its single spoorcamento_detalhe collection
 * as an empty HashSet, so code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporubricasorcamentais
    {
        public sporubricasorcamentais()
        {
            this.spoorcamento_detalhe = new HashSet<spoorcamento_detalhe>();
        }
    
        public int rub_id { get; set; }
    
        public virtual ICollection<spoorcamento_detalhe> spoorcamento_detalhe { get; set; }
    }
}
