/*
 * Partial entity class exposing a single integer column, sdd2_id.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDErrosAvisos
    {
        public int sdd2_id { get; set; }
    }
}
