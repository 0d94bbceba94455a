/*
 * Data class with one int field, tip3_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotiposutilizacaolivre
    {
        public int tip3_id { get; set; }
    }
}
