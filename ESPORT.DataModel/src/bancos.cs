/*
 * Entity made of string fields, a nullable status flag, two Guid and DateTime pairs and two
 * navigation properties to spoindusers.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class bancos
    {
        public string id_banco { get; set; }
        public string nome_banco { get; set; }
        public string bic_banco { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; gives three states: true, false and null for unset.
        /// </summary>
        public Nullable<bool> status_banco { get; set; }
        public Nullable<System.Guid> opinsert_banco { get; set; }
        public Nullable<System.DateTime> dtinsert_banco { get; set; }
        public Nullable<System.Guid> opmodified_banco { get; set; }
        public Nullable<System.DateTime> dtmodified_banco { get; set; }
        public string codpais_banco { get; set; }
    
        /// <summary>
        /// These two properties share one type but stand for two separate relationships; the
        /// numeric suffix only keeps their names apart. Being virtual, they can be loaded lazily by
        /// an Entity Framework proxy.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
