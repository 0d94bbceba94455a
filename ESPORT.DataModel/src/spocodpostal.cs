/*
 * Part of spocodpostal, with an int cp_id and three strings, each null until set.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocodpostal
    {
        public int cp_id { get; set; }
        public string cp_codigo { get; set; }
        public string cp_descricao { get; set; }
        public string cp_localidade { get; set; }
    }
}
