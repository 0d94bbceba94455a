/*
 * Data class for one row keyed by a Guid, holding six numbered groups of nullable int, short and
 * decimal values, an unnumbered decimal, start and end DateTimes and a status flag. Eight
 * spodescontos references and three collections link each instance to related objects. The
 * constructor starts all three collections empty, so code can add related objects at once without
 * checking for null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spopromocoes_master
    {
        /// <summary>
        /// Each collection gets its own new empty HashSet, so instances never share a set; a
        /// HashSet ignores an add of an item it already holds.
        /// </summary>
        public spopromocoes_master()
        {
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spopromocoes_detalhe = new HashSet<spopromocoes_detalhe>();
            this.spotaxas = new HashSet<spotaxas>();
        }
    
        public System.Guid prm_id { get; set; }
        /// <summary>
        /// Every id, count and percentage below is nullable, so each numbered group can be left
        /// partly or wholly empty on its own; nothing in this class keeps the groups filled
        /// together.
        /// </summary>
        public Nullable<int> prm_descod { get; set; }
        public Nullable<int> prm_desid1 { get; set; }
        public Nullable<int> prm_desid2 { get; set; }
        public Nullable<int> prm_desid3 { get; set; }
        public Nullable<int> prm_desid4 { get; set; }
        public Nullable<int> prm_desid5 { get; set; }
        public Nullable<int> prm_desid6 { get; set; }
        /// <summary>
        /// Both DateTimes are nullable, and this class does not check that prm_dtinicio comes
        /// before prm_dttermino.
        /// </summary>
        public Nullable<System.DateTime> prm_dtinicio { get; set; }
        public Nullable<System.DateTime> prm_dttermino { get; set; }
        /// <summary>
        /// A free string with no allowed values or length enforced by this class.
        /// </summary>
        public string prm_formaaplicacao { get; set; }
        public Nullable<short> prm_nperiodos1 { get; set; }
        public Nullable<short> prm_nperiodos2 { get; set; }
        public Nullable<short> prm_nperiodos3 { get; set; }
        public Nullable<short> prm_nperiodos4 { get; set; }
        public Nullable<short> prm_nperiodos5 { get; set; }
        public Nullable<short> prm_nperiodos6 { get; set; }
        /// <summary>
        /// prm_percdesc has no number and is a separate value from prm_percdesc1 to prm_percdesc6.
        /// </summary>
        public Nullable<decimal> prm_percdesc { get; set; }
        public Nullable<decimal> prm_percdesc1 { get; set; }
        public Nullable<decimal> prm_percdesc2 { get; set; }
        public Nullable<decimal> prm_percdesc3 { get; set; }
        public Nullable<decimal> prm_percdesc4 { get; set; }
        public Nullable<decimal> prm_percdesc5 { get; set; }
        public Nullable<decimal> prm_percdesc6 { get; set; }
        public Nullable<int> prm_pontos1 { get; set; }
        public Nullable<bool> prm_status { get; set; }
    
        /// <summary>
        /// spodescontos through spodescontos7 are eight separate references of the same type, and
        /// any of them may be null.
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodescontos spodescontos3 { get; set; }
        public virtual spodescontos spodescontos4 { get; set; }
        public virtual spodescontos spodescontos5 { get; set; }
        public virtual spodescontos spodescontos6 { get; set; }
        public virtual spodescontos spodescontos7 { get; set; }
        /// <summary>
        /// These collections may still be replaced later through their public setters, including
        /// with null.
        /// </summary>
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual spopromimages spopromimages { get; set; }
        public virtual ICollection<spopromocoes_detalhe> spopromocoes_detalhe { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
    }
}
