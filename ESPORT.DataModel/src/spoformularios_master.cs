/*
 * Holds an integer key and two sets, spoformularios_detalhe and spoformularios_paginas. Both start
 * empty, so entries can be added straight after construction.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_master
    {
        public spoformularios_master()
        {
            this.spoformularios_detalhe = new HashSet<spoformularios_detalhe>();
            this.spoformularios_paginas = new HashSet<spoformularios_paginas>();
        }
    
        /// <summary>
        /// An int, the same type that frd_frmid and frp_frmid carry in nullable form on the child
        /// types.
        /// </summary>
        public int frm_id { get; set; }
    
        public virtual ICollection<spoformularios_detalhe> spoformularios_detalhe { get; set; }
        public virtual ICollection<spoformularios_paginas> spoformularios_paginas { get; set; }
    }
}
