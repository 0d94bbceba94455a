/*
 * Pairs an integer key with a description string.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoestcivil
    {
        public int ecv_id { get; set; }
        public string ecv_descricao { get; set; }
    }
}
