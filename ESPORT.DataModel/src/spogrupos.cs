/*
 * Holds only an integer key, gru_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spogrupos
    {
        public int gru_id { get; set; }
    }
}
