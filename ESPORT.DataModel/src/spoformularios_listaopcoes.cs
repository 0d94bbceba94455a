/*
 * Holds only an integer key, forl_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_listaopcoes
    {
        public int forl_id { get; set; }
    }
}
