/*
 * Holds only an integer key, equ2_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoequimages
    {
        public int equ2_id { get; set; }
    }
}
