/*
 * Data class with an int key and references to one empresa and one spotaxas object, either of
 * which may be null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoterceiros_comissoes
    {
        public int terc_id { get; set; }
    
        public virtual empresa empresa { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
