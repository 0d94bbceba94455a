/*
 * Plain data class holding two non-nullable Guid values and no references to any other class.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoinscricoes_congelamentos
    {
        public System.Guid cong_id { get; set; }
        public System.Guid cong_insid { get; set; }
    }
}
