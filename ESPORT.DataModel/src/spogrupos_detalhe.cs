/*
 * Holds only an integer key, grud_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spogrupos_detalhe
    {
        public int grud_id { get; set; }
    }
}
