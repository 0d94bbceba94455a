/*
 * Holds only an integer key, forl2_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_listas
    {
        public int forl2_id { get; set; }
    }
}
