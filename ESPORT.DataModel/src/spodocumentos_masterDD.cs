/*
 * Holds only an integer key, docm_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_masterDD
    {
        public int docm_id { get; set; }
    }
}
