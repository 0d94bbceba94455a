/*
 * Holds only an integer key, horr_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohorarios_recintos
    {
        public int horr_id { get; set; }
    }
}
