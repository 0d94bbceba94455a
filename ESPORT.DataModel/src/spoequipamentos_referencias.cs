/*
 * Holds only an integer key, equr_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoequipamentos_referencias
    {
        public int equr_id { get; set; }
    }
}
