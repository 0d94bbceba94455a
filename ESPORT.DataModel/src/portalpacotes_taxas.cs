/*
 * Holds one row keyed by ptax_id that ties a portalpacotes to a spotaxas, and may also tie it to a
 * spohorarios_master and a spodescontos. It does this through nullable int and Guid id fields. It
 * also carries an order int, a ptax_tipo string and insert and modify pairs with two spoindusers
 * links.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalpacotes_taxas
    {
        public int ptax_id { get; set; }
        public Nullable<int> ptax_pacid { get; set; }
        public Nullable<System.Guid> ptax_taxid { get; set; }
        /// <summary>
        /// ptax_hasAgreement and ptax_nocancel are plain bools, so a new object starts with both
        /// false.
        /// </summary>
        public bool ptax_hasAgreement { get; set; }
        public System.Guid ptax_opinsert { get; set; }
        public Nullable<System.DateTime> ptax_dtinsert { get; set; }
        public System.Guid ptax_opmodified { get; set; }
        public Nullable<System.DateTime> ptax_dtmodified { get; set; }
        public Nullable<int> ptax_ordem { get; set; }
        public Nullable<System.Guid> ptax_homid { get; set; }
        public Nullable<int> ptax_desid { get; set; }
        public bool ptax_nocancel { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spodescontos spodescontos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual portalpacotes portalpacotes { get; set; }
        public string ptax_tipo { get; set; }
    }
}
