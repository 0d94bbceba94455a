/*
 * Data class with one int field, remd_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporemuneracoes_detalhe
    {
        public int remd_id { get; set; }
    }
}
