/*
 * Data class for one row with an int key, strings, nullable numbers and a flag, linked to three
 * collections of related objects. The constructor starts each collection as its own empty HashSet,
 * so objects can be added without null checks, and a repeated add of the same item is ignored. No
 * value here is checked for range.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spotsuspensoes
    {
        public spotsuspensoes()
        {
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.sposuspensoes = new HashSet<sposuspensoes>();
        }
    
        public int tsus_id { get; set; }
        public string tsus_fcontagem { get; set; }
        public string tsus_indicacao { get; set; }
        public Nullable<int> tsus_naceites { get; set; }
        /// <summary>
        /// tsus_nperiodos is a non-nullable short, so it reads as 0 when never set, unlike the
        /// nullable numbers around it.
        /// </summary>
        public short tsus_nperiodos { get; set; }
        /// <summary>
        /// Both decimals are nullable, so a missing value must be told apart from 0 by the caller.
        /// </summary>
        public Nullable<decimal> tsus_percabater { get; set; }
        public string tsus_tipo { get; set; }
        public string tsus_todas { get; set; }
        public Nullable<decimal> tsus_valorminimo { get; set; }
        public Nullable<bool> tsus_valortotal { get; set; }
    
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<sposuspensoes> sposuspensoes { get; set; }
    }
}
