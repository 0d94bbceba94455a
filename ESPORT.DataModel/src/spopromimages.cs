/*
 * A record keyed by a Guid that stores a file name and a byte array, with op and dt fields and a
 * spopromocoes_master collection the constructor starts empty, so it can take items without a null
 * check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spopromimages
    {
        public spopromimages()
        {
            this.spopromocoes_master = new HashSet<spopromocoes_master>();
        }
    
        public System.Guid promi_id { get; set; }
        public string promi_nomeficheirocomextensao { get; set; }
        public byte[] promi_imagem { get; set; }
        public Nullable<System.Guid> promi_opinsert { get; set; }
        public Nullable<System.DateTime> promi_dtinsert { get; set; }
        public Nullable<System.Guid> promi_opmodified { get; set; }
        public Nullable<System.DateTime> promi_dtmodified { get; set; }
    
        public virtual ICollection<spopromocoes_master> spopromocoes_master { get; set; }
    }
}
