/*
 * Data class with one int field, reme_id, and no references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporemuneracoes_erros
    {
        public int reme_id { get; set; }
    }
}
