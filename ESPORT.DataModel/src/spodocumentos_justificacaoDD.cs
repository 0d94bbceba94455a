/*
 * Part of the partial class spodocumentos_justificacaoDD, holding only the int docj_id, which
 * reads zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_justificacaoDD
    {
        public int docj_id { get; set; }
    }
}
