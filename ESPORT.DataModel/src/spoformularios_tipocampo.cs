/*
 * Holds only an integer key, fort_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_tipocampo
    {
        public int fort_id { get; set; }
    }
}
