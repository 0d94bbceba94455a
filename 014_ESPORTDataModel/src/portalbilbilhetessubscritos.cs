namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalbilbilhetessubscritos
    {
        public int por_id { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
