/*
 * Part of spodocumentos_detalheDD, with an int docd_id and a spoinscricoes reference that starts
 * null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_detalheDD
    {
        public int docd_id { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
