/*
 * A record keyed by a Guid that stores a byte array with a file name string, two spoindusers
 * references and a spoprojectos collection the constructor starts empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoproimages
    {
        public spoproimages()
        {
            this.spoprojectos = new HashSet<spoprojectos>();
        }
    
        public System.Guid proi_id { get; set; }
        /// <summary>
        /// The byte array is kept by reference, so a caller that changes it after assigning alters
        /// this record too.
        /// </summary>
        public byte[] proi_image { get; set; }
        public string proi_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> proi_opinsert { get; set; }
        public Nullable<System.DateTime> proi_dtinsert { get; set; }
        public Nullable<System.Guid> proi_opmodified { get; set; }
        public Nullable<System.DateTime> proi_dtmodified { get; set; }
    
        public virtual ICollection<spoprojectos> spoprojectos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
