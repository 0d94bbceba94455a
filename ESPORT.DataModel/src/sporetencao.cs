/*
 * Data class keyed by a Guid whose constructor starts its single spoindretencao collection empty,
 * so code can add to it without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporetencao
    {
        public sporetencao()
        {
            this.spoindretencao = new HashSet<spoindretencao>();
        }
    
        public System.Guid ret_id { get; set; }
    
        public virtual ICollection<spoindretencao> spoindretencao { get; set; }
    }
}
