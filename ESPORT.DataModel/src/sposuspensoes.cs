/*
 * Represents one suspension for an individual or an entity, with a type, a year-month string, a
 * from/to date range, an all-items flag, notes, an amount, a period count and audit stamps. It
 * links to the individual, the entity, the type and two users. It also holds the enrolments and
 * temporary enrolments tied to it, which the constructor creates empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposuspensoes
    {
        public sposuspensoes()
        {
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
        }
    
        public System.Guid sus_id { get; set; }
        public Nullable<System.Guid> sus_indid { get; set; }
        public Nullable<System.Guid> sus_entid { get; set; }
        public Nullable<bool> sus_status { get; set; }
        public Nullable<int> sus_tsusid { get; set; }
        /// <summary>
        /// sus_anomes is free text kept beside the sus_dadata and sus_adata dates, and nothing in
        /// this class keeps the two consistent.
        /// </summary>
        public string sus_anomes { get; set; }
        public Nullable<System.DateTime> sus_dadata { get; set; }
        public Nullable<System.DateTime> sus_adata { get; set; }
        /// <summary>
        /// sus_todas is a nullable bool, so null is a third state beside true and false; test it
        /// with == true or GetValueOrDefault.
        /// </summary>
        public Nullable<bool> sus_todas { get; set; }
        public string sus_obs { get; set; }
        public Nullable<decimal> sus_valorsusp { get; set; }
        public Nullable<int> sus_nperiodos { get; set; }
        public Nullable<System.Guid> sus_opinsert { get; set; }
        public Nullable<System.DateTime> sus_dtinsert { get; set; }
        public Nullable<System.Guid> sus_opmodified { get; set; }
        public Nullable<System.DateTime> sus_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual spotsuspensoes spotsuspensoes { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
    }
}
