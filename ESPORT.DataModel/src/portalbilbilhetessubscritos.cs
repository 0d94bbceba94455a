/*
 * Partial entity class with an int sbi_id, nullable sbi_bilid, sbi_data and sbi_insid columns, and
 * a virtual spoinscricoes reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalbilbilhetessubscritos
    {
        public int sbi_id { get; set; }
        public Nullable<int> sbi_bilid { get; set; }
        public Nullable<System.DateTime> sbi_data { get; set; }
        public Nullable<System.Guid> sbi_insid { get; set; }
    
        /// <summary>
        /// Virtual, so Entity Framework can lazy-load it through a proxy.
        /// </summary>
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
