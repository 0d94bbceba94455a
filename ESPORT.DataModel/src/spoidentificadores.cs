/*
 * Holds only an integer key, ide_id, in this partial declaration.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoidentificadores
    {
        public int ide_id { get; set; }
    }
}
