/*
 * Part of spocartoes_ext, with an int carx_id and three strings. carx_carnumero is a string, while
 * spocartoes.car_numero is a nullable int, so comparing the two needs a conversion.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocartoes_ext
    {
        public int carx_id { get; set; }
        public string carx_caracompanhante64 { get; set; }
        public string carx_carcodbarras64 { get; set; }
        public string carx_carnumero { get; set; }
    }
}
