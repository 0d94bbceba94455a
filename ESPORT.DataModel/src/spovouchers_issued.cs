/*
 * Entity for an issued voucher with use, validity and sale dates, several Guid references, an
 * external id, a transaction id, a used flag and the voucher it comes from (voi_vouid, typed like
 * spovouchers.vou_id). It has two links to spoinscricoes, a single reference and a collection. The
 * constructor starts the collection as an empty HashSet.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spovouchers_issued
    {
        public spovouchers_issued()
        {
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
        }
    
        public int voi_id { get; set; }
        public Nullable<System.DateTime> voi_datautilizacao { get; set; }
        public Nullable<System.DateTime> voi_datavalidade { get; set; }
        public Nullable<System.DateTime> voi_datavenda { get; set; }
        public Nullable<System.DateTime> voi_dtinsert { get; set; }
        public Nullable<System.DateTime> voi_dtmodified { get; set; }
        public Nullable<System.Guid> voi_entidvenda { get; set; }
        public string voi_idexterno { get; set; }
        public Nullable<System.Guid> voi_indid { get; set; }
        public Nullable<System.Guid> voi_indidvenda { get; set; }
        /// <summary>
        /// Unlike the other Guid columns, voi_insidvenda, voi_opinsert and voi_opmodified are not
        /// nullable, so they always hold a value and cannot express "none" as null.
        /// </summary>
        public System.Guid voi_insidvenda { get; set; }
        public System.Guid voi_opinsert { get; set; }
        public System.Guid voi_opmodified { get; set; }
        public Nullable<bool> voi_status { get; set; }
        public string voi_transactionId { get; set; }
        public Nullable<bool> voi_utilizado { get; set; }
        public Nullable<int> voi_vouid { get; set; }
    
        public virtual spoinscricoes spoinscricoes { get; set; }
        /// <summary>
        /// Collection side of the second spoinscricoes link; kept apart from the single
        /// spoinscricoes reference above and starts empty, not null.
        /// </summary>
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual spovouchers spovouchers { get; set; }
    }
}
