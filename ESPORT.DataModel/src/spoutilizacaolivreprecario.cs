/*
 * Entity with an integer key and navigations to one sposegmentos and one spotaxas.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoutilizacaolivreprecario
    {
        public int uti_id { get; set; }
    
        public virtual sposegmentos sposegmentos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
