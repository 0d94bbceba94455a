/*
 * Holds an integer key and two separate sposegmentos references, sposegmentos and sposegmentos1,
 * which may point at different objects.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoentsegmentos
    {
        public int ent3_id { get; set; }
    
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual sposegmentos sposegmentos1 { get; set; }
    }
}
