/*
 * Part of spocompetencias_master, with an int comm_id and a spoprograma_peravaliacao reference
 * that starts null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocompetencias_master
    {
        public int comm_id { get; set; }
    
        public virtual spoprograma_peravaliacao spoprograma_peravaliacao { get; set; }
    }
}
