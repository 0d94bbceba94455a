/*
 * A record keyed by a Guid holding a byte array, a file name string, op and dt fields, two
 * spoindusers references and a spoprojectos collection the constructor starts empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprodocumentos
    {
        public spoprodocumentos()
        {
            this.spoprojectos = new HashSet<spoprojectos>();
        }
    
        public System.Guid docu_id { get; set; }
        /// <summary>
        /// The setter keeps the array reference it is given, so later writes to that array show
        /// through here.
        /// </summary>
        public byte[] docu_data { get; set; }
        public string docu_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> docu_opinsert { get; set; }
        public Nullable<System.DateTime> docu_dtinsert { get; set; }
        public Nullable<System.Guid> docu_opmodified { get; set; }
        public Nullable<System.DateTime> docu_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoprojectos> spoprojectos { get; set; }
    }
}
