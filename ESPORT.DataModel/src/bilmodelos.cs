/*
 * Entity with an int id, a type string, two nullable Guid values and a text value, plus single
 * references to bileventos and spotaxas and two references to spoindusers.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class bilmodelos
    {
        public int bmd_id { get; set; }
        public string bmd_tipo { get; set; }
        /// <summary>
        /// bmd_taxid and bmd_bevid are nullable, so a row may exist with either or both unset.
        /// </summary>
        public Nullable<System.Guid> bmd_taxid { get; set; }
        public Nullable<System.Guid> bmd_bevid { get; set; }
        public string bmd_modelo { get; set; }
        public Nullable<System.Guid> bmd_opinsert { get; set; }
        public Nullable<System.DateTime> bmd_dtinsert { get; set; }
        public Nullable<System.Guid> bmd_opmodified { get; set; }
        public Nullable<System.DateTime> bmd_dtmodified { get; set; }
    
        public virtual bileventos bileventos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
