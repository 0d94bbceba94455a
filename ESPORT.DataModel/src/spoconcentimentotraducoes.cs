/*
 * Part of spoconcentimentotraducoes, with an int con2_id and a spopaises reference that starts
 * null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoconcentimentotraducoes
    {
        public int con2_id { get; set; }
    
        public virtual spopaises spopaises { get; set; }
    }
}
