/*
 * Entity type holding a stored file as a byte array, with audit Guids and timestamps. Its virtual
 * navigation properties can be loaded on demand when the object comes from a context with lazy
 * loading enabled.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotaxdocumentos
    {
        /// <summary>
        /// Both collections start empty so that related spotaxas objects can be added to a new
        /// instance without a null check.
        /// </summary>
        public spotaxdocumentos()
        {
            this.spotaxas = new HashSet<spotaxas>();
            this.spotaxas1 = new HashSet<spotaxas>();
        }
    
        public System.Guid docu_id { get; set; }
        /// <summary>
        /// The whole file content is held in memory whenever this entity is loaded.
        /// </summary>
        public byte[] docu_data { get; set; }
        public string docu_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> docu_conid { get; set; }
        public Nullable<System.Guid> docu_opinsert { get; set; }
        public Nullable<System.DateTime> docu_dtinsert { get; set; }
        public Nullable<System.Guid> docu_opmodified { get; set; }
        public Nullable<System.DateTime> docu_dtmodified { get; set; }
    
        public virtual spocontratosmodelos spocontratosmodelos { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
        public virtual ICollection<spotaxas> spotaxas1 { get; set; }
        /// <summary>
        /// Two separate references to the same type let this entity point to other spotaxdocumentos
        /// rows through different relationships.
        /// </summary>
        public virtual spotaxdocumentos spotaxdocumentos1 { get; set; }
        public virtual spotaxdocumentos spotaxdocumentos2 { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
