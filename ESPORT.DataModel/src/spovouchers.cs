/*
 * Entity for a voucher row: key, blob, texts, quantity, validity, type, status and audit dates. It
 * links to one spocenproj and one spotaxas, and to two collections, of portalcarrinhocompras rows
 * and of spovouchers_details rows. The constructor gives both collections an empty HashSet, so
 * code can add children to a new voucher without creating the collections first.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spovouchers
    {
        /// <summary>
        /// Both collections start empty rather than null on a newly built instance; a caller that
        /// calls Add on them right after construction would otherwise fail.
        /// </summary>
        public spovouchers()
        {
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.spovouchers_details = new HashSet<spovouchers_details>();
        }
    
        public int vou_id { get; set; }
        public byte[] vou_blob { get; set; }
        public Nullable<System.Guid> vou_cprid { get; set; }
        public string vou_descricao { get; set; }
        public Nullable<System.DateTime> vou_dtinsert { get; set; }
        public Nullable<System.DateTime> vou_dtmodified { get; set; }
        public Nullable<System.Guid> vou_editgroup { get; set; }
        public string vou_filtro { get; set; }
        public string vou_idexterno { get; set; }
        public Nullable<int> vou_qt { get; set; }
        public Nullable<bool> vou_status { get; set; }
        public Nullable<System.Guid> vou_taxid { get; set; }
        public Nullable<short> vou_tipo { get; set; }
        public string vou_titulo { get; set; }
        public Nullable<int> vou_validade { get; set; }
    
        /// <summary>
        /// Starts as an empty set from the constructor; nothing here stops a caller from assigning
        /// null later.
        /// </summary>
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual ICollection<spovouchers_details> spovouchers_details { get; set; }
    }
}
