/*
 * Data class holding an int key and a single string.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotesteleitores
    {
        public int tes_id { get; set; }
        public string tes_descricao { get; set; }
    }
}
