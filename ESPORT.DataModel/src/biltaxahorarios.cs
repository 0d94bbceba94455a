/*
 * Entity keyed by a Guid that holds nullable Guid and int id values next to single references to
 * spotaxas, bileventos, bilsetores and two spoindusers. It also exposes a child collection of
 * bilidentificadores, which the constructor starts empty so rows can be added to a new instance at
 * once.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class biltaxahorarios
    {
        public biltaxahorarios()
        {
            this.bilidentificadores = new HashSet<bilidentificadores>();
        }
    
        /// <summary>
        /// tho_id is a non-nullable Guid, unlike the other ids here, so every instance carries one.
        /// </summary>
        public System.Guid tho_id { get; set; }
        public Nullable<System.Guid> tho_taxid { get; set; }
        public Nullable<System.Guid> tho_bevid { get; set; }
        /// <summary>
        /// tho_setid is a nullable int while tho_taxid and tho_bevid are nullable Guids, so these
        /// ids are of different kinds.
        /// </summary>
        public Nullable<int> tho_setid { get; set; }
        public string tho_teclavenda { get; set; }
        public Nullable<bool> tho_status { get; set; }
        public Nullable<System.Guid> tho_opinsert { get; set; }
        public Nullable<System.DateTime> tho_dtinsert { get; set; }
        public Nullable<System.Guid> tho_opmodified { get; set; }
        public Nullable<System.DateTime> tho_dtmodified { get; set; }
    
        public virtual ICollection<bilidentificadores> bilidentificadores { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual bileventos bileventos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual bilsetores bilsetores { get; set; }
    }
}
