namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoinscricoes_congelamentos
    {
        public int insc_id { get; set; }
    }
}
