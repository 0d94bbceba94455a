/*
 * Entity type that relates two spotaxas rows through two required Guids and stores an optional
 * quantity, order and status. It has one navigation to each related spotaxas.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spotaxpacotes
    {
        public System.Guid pac_taxid { get; set; }
        /// <summary>
        /// Required like pac_taxid; together they name the two spotaxas rows this entry links.
        /// </summary>
        public System.Guid pac_taxid_incluido { get; set; }
        public Nullable<decimal> pac_quantidade { get; set; }
        public Nullable<int> pac_ordem { get; set; }
        public Nullable<bool> pac_status { get; set; }
        public Nullable<System.Guid> pac_opinsert { get; set; }
        public Nullable<System.DateTime> pac_dtinsert { get; set; }
        public Nullable<System.Guid> pac_opmodified { get; set; }
        public Nullable<System.DateTime> pac_dtmodified { get; set; }
    
        public virtual spotaxas spotaxas { get; set; }
        public virtual spotaxas spotaxas1 { get; set; }
    }
}
