/*
 * Part of the partial class spocompetencias_detalhe, holding only the int comd_id, which reads
 * zero until it is assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocompetencias_detalhe
    {
        public int comd_id { get; set; }
    }
}
