/*
 * A record keyed by a Guid with three nullable Guid keys, two decimals, a text field, a base code
 * and percentage, and six numbered groups of code, percentage, period count and points, plus seven
 * spodescontos, two spoindusers and one spopromocoes_master reference; it has no logic of its own.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopromocoes_detalhe
    {
        public System.Guid prd_id { get; set; }
        public Nullable<System.Guid> prd_prmid { get; set; }
        public Nullable<System.Guid> prd_cprid { get; set; }
        public Nullable<System.Guid> prd_taxid { get; set; }
        public Nullable<decimal> prd_quant { get; set; }
        public Nullable<decimal> prd_preco { get; set; }
        public string prd_formaaplicacao { get; set; }
        public Nullable<int> prd_descod { get; set; }
        public Nullable<decimal> prd_percdesc { get; set; }
        /// <summary>
        /// Each group N holds prd_desidN, prd_percdescN, prd_nperiodosN and prd_pontosN, and any
        /// member may be null, so a loop over the six groups must check each value, not the group
        /// as a whole.
        /// </summary>
        public Nullable<int> prd_desid1 { get; set; }
        public Nullable<decimal> prd_percdesc1 { get; set; }
        public Nullable<short> prd_nperiodos1 { get; set; }
        public Nullable<int> prd_pontos1 { get; set; }
        public Nullable<int> prd_desid2 { get; set; }
        public Nullable<decimal> prd_percdesc2 { get; set; }
        public Nullable<short> prd_nperiodos2 { get; set; }
        public Nullable<int> prd_pontos2 { get; set; }
        public Nullable<int> prd_desid3 { get; set; }
        public Nullable<decimal> prd_percdesc3 { get; set; }
        /// <summary>
        /// In group 3 the period count is int? while the other five groups use short?, so code
        /// handling all six alike must widen each to int? before comparing.
        /// </summary>
        public Nullable<int> prd_nperiodos3 { get; set; }
        public Nullable<int> prd_pontos3 { get; set; }
        public Nullable<int> prd_desid4 { get; set; }
        public Nullable<decimal> prd_percdesc4 { get; set; }
        public Nullable<short> prd_nperiodos4 { get; set; }
        public Nullable<int> prd_pontos4 { get; set; }
        public Nullable<int> prd_desid5 { get; set; }
        public Nullable<decimal> prd_percdesc5 { get; set; }
        public Nullable<short> prd_nperiodos5 { get; set; }
        public Nullable<int> prd_pontos5 { get; set; }
        public Nullable<int> prd_desid6 { get; set; }
        public Nullable<decimal> prd_percdesc6 { get; set; }
        public Nullable<short> prd_nperiodos6 { get; set; }
        public Nullable<int> prd_pontos6 { get; set; }
        public Nullable<System.Guid> prd_opinsert { get; set; }
        public Nullable<System.DateTime> prd_dtinsert { get; set; }
        public Nullable<System.Guid> prd_opmodified { get; set; }
        public Nullable<System.DateTime> prd_dtmodified { get; set; }
    
        /// <summary>
        /// Seven spodescontos references stand beside seven int codes, prd_descod and prd_desid1 to
        /// prd_desid6; this class does not say which reference goes with which code.
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodescontos spodescontos3 { get; set; }
        public virtual spodescontos spodescontos4 { get; set; }
        public virtual spodescontos spodescontos5 { get; set; }
        public virtual spodescontos spodescontos6 { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spopromocoes_master spopromocoes_master { get; set; }
    }
}
