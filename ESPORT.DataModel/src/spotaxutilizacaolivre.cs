/*
 * Data class with an int key and one reference to a spotaxas object, which may be null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotaxutilizacaolivre
    {
        public int tax2_id { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
    }
}
