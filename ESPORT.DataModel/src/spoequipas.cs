/*
 * Holds only an integer key, equ3_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoequipas
    {
        public int equ3_id { get; set; }
    }
}
