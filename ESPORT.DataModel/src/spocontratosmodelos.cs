/*
 * Holds a contract model and its stored file. It gathers its article and consent join rows and its
 * related tax documents in collections, which the constructor starts empty. Two virtual references
 * point at user records.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spocontratosmodelos
    {
        public spocontratosmodelos()
        {
            this.spocontratos_artigos = new HashSet<spocontratos_artigos>();
            this.spocontratos_consentimentos = new HashSet<spocontratos_consentimentos>();
            this.spotaxdocumentos = new HashSet<spotaxdocumentos>();
        }
    
        public System.Guid con_id { get; set; }
        public string con_descricao { get; set; }
        public string con_nomedoficheirocomextensao { get; set; }
        public Nullable<bool> con_status { get; set; }
        public Nullable<short> con_tipo { get; set; }
        public Nullable<System.Guid> con_opinsert { get; set; }
        public Nullable<System.DateTime> con_dtinsert { get; set; }
        public Nullable<System.Guid> con_opmodified { get; set; }
        public Nullable<System.DateTime> con_dtmodified { get; set; }
        /// <summary>
        /// Stored as a byte array reference: assigning it shares the caller's array, so later
        /// changes to that array show through this property.
        /// </summary>
        public byte[] con_blob { get; set; }
    
        public virtual ICollection<spocontratos_artigos> spocontratos_artigos { get; set; }
        public virtual ICollection<spocontratos_consentimentos> spocontratos_consentimentos { get; set; }
        public virtual ICollection<spotaxdocumentos> spotaxdocumentos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
