/*
 * Holds only an integer key, docm2_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_mpagDD
    {
        public int docm2_id { get; set; }
    }
}
