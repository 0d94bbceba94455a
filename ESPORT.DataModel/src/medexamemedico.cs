/*
 * Holds one medexamemedico record as a plain bag of settable properties: a Guid key, many nullable
 * numbered flags, shorts, ints and Guids, a few strings and dates, and references to other model
 * types. Nothing in the class validates, computes or links values, so every field is read and
 * written only by callers. Almost every scalar is nullable, so null is a normal state beside true,
 * false or a number. The constructor fills the two collection properties with empty sets, while
 * the single-object references stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class medexamemedico
    {
        /// <summary>
        /// Runs before any caller can touch the object, so medanexos and meddeclaracaopessoal start
        /// as empty HashSet instances and code can Add to them at once; the setters stay public, so
        /// a caller can still swap either for another collection or for null.
        /// </summary>
        public medexamemedico()
        {
            this.medanexos = new HashSet<medanexos>();
            this.meddeclaracaopessoal = new HashSet<meddeclaracaopessoal>();
        }
    
        /// <summary>
        /// The only non-nullable identifier in the class; nothing here assigns it, so whoever
        /// creates the instance must set it.
        /// </summary>
        public System.Guid mem_id { get; set; }
        public Nullable<System.Guid> mem_indidmedico { get; set; }
        public Nullable<System.Guid> mem_indidutente { get; set; }
        public Nullable<System.DateTime> mem_dataexame { get; set; }
        public Nullable<System.Guid> mem_mdpid { get; set; }
        /// <summary>
        /// From here to mem_28fam each bool? sits beside a short? with the same number prefix; each
        /// can be null on its own, and a test such as mem_21 == true is false for both null and
        /// false.
        /// </summary>
        public Nullable<bool> mem_21 { get; set; }
        public Nullable<short> mem_21fam { get; set; }
        public Nullable<bool> mem_22 { get; set; }
        public Nullable<short> mem_22fam { get; set; }
        public Nullable<bool> mem_23 { get; set; }
        public Nullable<short> mem_23fam { get; set; }
        public Nullable<bool> mem_24 { get; set; }
        public Nullable<short> mem_24fam { get; set; }
        public Nullable<bool> mem_25 { get; set; }
        public Nullable<short> mem_25fam { get; set; }
        public Nullable<bool> mem_26 { get; set; }
        public Nullable<short> mem_26fam { get; set; }
        public Nullable<bool> mem_27 { get; set; }
        public Nullable<short> mem_27fam { get; set; }
        public Nullable<bool> mem_28 { get; set; }
        public Nullable<short> mem_28fam { get; set; }
        /// <summary>
        /// A few numbered entries break the bool? pattern and are Guid? instead: this one, mem_314,
        /// mem_68, mem_74, mem_102, mem_113 and mem_133.
        /// </summary>
        public Nullable<System.Guid> mem_29 { get; set; }
        /// <summary>
        /// The mem_pag2 to mem_pag13 bool? flags follow their numbered groups, except mem_pag13,
        /// which sits near the end after mem_dtmail rather than beside mem_131 to mem_133.
        /// </summary>
        public Nullable<bool> mem_pag2 { get; set; }
        public Nullable<bool> mem_31 { get; set; }
        public Nullable<bool> mem_32 { get; set; }
        public Nullable<bool> mem_33 { get; set; }
        public Nullable<bool> mem_34 { get; set; }
        public Nullable<bool> mem_35 { get; set; }
        public Nullable<bool> mem_36 { get; set; }
        public Nullable<bool> mem_37 { get; set; }
        public Nullable<bool> mem_38 { get; set; }
        public Nullable<bool> mem_39 { get; set; }
        public Nullable<bool> mem_310 { get; set; }
        public Nullable<bool> mem_311 { get; set; }
        public Nullable<bool> mem_312 { get; set; }
        public Nullable<bool> mem_313 { get; set; }
        public Nullable<System.Guid> mem_314 { get; set; }
        public Nullable<bool> mem_pag3 { get; set; }
        public Nullable<bool> mem_41 { get; set; }
        public Nullable<bool> mem_42 { get; set; }
        public Nullable<bool> mem_43 { get; set; }
        public Nullable<short> mem_44 { get; set; }
        public Nullable<bool> mem_pag4 { get; set; }
        /// <summary>
        /// mem_51 is decimal? while mem_52 is int?, so only the first can hold a fractional value.
        /// </summary>
        public Nullable<decimal> mem_51 { get; set; }
        public Nullable<int> mem_52 { get; set; }
        public Nullable<bool> mem_pag5 { get; set; }
        public Nullable<bool> mem_61 { get; set; }
        public Nullable<bool> mem_62 { get; set; }
        public Nullable<bool> mem_63 { get; set; }
        public Nullable<bool> mem_64 { get; set; }
        public Nullable<bool> mem_65 { get; set; }
        public Nullable<bool> mem_66 { get; set; }
        public Nullable<bool> mem_67 { get; set; }
        public Nullable<System.Guid> mem_68 { get; set; }
        public Nullable<bool> mem_pag6 { get; set; }
        /// <summary>
        /// The dir and esq values are separate int? properties, so one side can be set while the
        /// other stays null.
        /// </summary>
        public Nullable<int> mem_71dir { get; set; }
        public Nullable<int> mem_71esq { get; set; }
        public Nullable<int> mem_72dir { get; set; }
        public Nullable<int> mem_72esq { get; set; }
        public Nullable<int> mem_73dir { get; set; }
        public Nullable<int> mem_73esq { get; set; }
        public Nullable<System.Guid> mem_74 { get; set; }
        public Nullable<bool> mem_pag7 { get; set; }
        public Nullable<bool> mem_81dir { get; set; }
        public Nullable<bool> mem_81esq { get; set; }
        public Nullable<bool> mem_82dir { get; set; }
        public Nullable<bool> mem_82esq { get; set; }
        public Nullable<bool> mem_pag8 { get; set; }
        public Nullable<bool> mem_91 { get; set; }
        public Nullable<bool> mem_92 { get; set; }
        public Nullable<bool> mem_pag9 { get; set; }
        public Nullable<bool> mem_101 { get; set; }
        public Nullable<System.Guid> mem_102 { get; set; }
        public Nullable<bool> mem_pag10 { get; set; }
        public Nullable<bool> mem_111 { get; set; }
        public Nullable<bool> mem_112 { get; set; }
        public Nullable<System.Guid> mem_113 { get; set; }
        public Nullable<bool> mem_pag11 { get; set; }
        public Nullable<bool> mem_121radial { get; set; }
        public Nullable<bool> mem_121femoral { get; set; }
        public Nullable<bool> mem_122 { get; set; }
        public Nullable<bool> mem_123 { get; set; }
        public Nullable<int> mem_124 { get; set; }
        /// <summary>
        /// mem_125max here and mem_125min near the end are both int?; nothing in the class keeps
        /// min at or below max.
        /// </summary>
        public Nullable<int> mem_125max { get; set; }
        public Nullable<bool> mem_pag12 { get; set; }
        public Nullable<bool> mem_131 { get; set; }
        /// <summary>
        /// mem_132data is a DateTime? stored next to the bool? mem_132; either can be set without
        /// the other.
        /// </summary>
        public Nullable<System.DateTime> mem_132data { get; set; }
        public Nullable<bool> mem_132 { get; set; }
        public Nullable<System.Guid> mem_133 { get; set; }
        /// <summary>
        /// Strings start as null, not empty, and their length and content are unchecked here.
        /// </summary>
        public string mem_obs { get; set; }
        public Nullable<int> mem_estado { get; set; }
        public Nullable<bool> mem_referenciado { get; set; }
        /// <summary>
        /// The flag mem_temrestricoes and the text mem_restricoes are independent, so they agree
        /// only if callers set them together.
        /// </summary>
        public Nullable<bool> mem_temrestricoes { get; set; }
        public string mem_restricoes { get; set; }
        public Nullable<System.DateTime> mem_dtmodified { get; set; }
        public Nullable<bool> mem_pdf { get; set; }
        public Nullable<bool> mem_mail { get; set; }
        public Nullable<System.DateTime> mem_dtmail { get; set; }
        public Nullable<bool> mem_pag13 { get; set; }
        public Nullable<int> mem_125min { get; set; }
        public Nullable<int> mem_111idade { get; set; }
    
        /// <summary>
        /// Both collections are filled by the constructor; being virtual, they and the references
        /// below can be overridden by a derived type.
        /// </summary>
        public virtual ICollection<medanexos> medanexos { get; set; }
        public virtual ICollection<meddeclaracaopessoal> meddeclaracaopessoal { get; set; }
        /// <summary>
        /// A single meddeclaracaopessoal reference kept apart from the collection of the same type
        /// above; setting one does not touch the other.
        /// </summary>
        public virtual meddeclaracaopessoal meddeclaracaopessoal1 { get; set; }
        /// <summary>
        /// Seven medobservacoes references, medobservacoes through medobservacoes6, matching the
        /// seven medexamemedico collections on medobservacoes; nothing shown here says which
        /// reference pairs with which collection.
        /// </summary>
        public virtual medobservacoes medobservacoes { get; set; }
        public virtual medobservacoes medobservacoes1 { get; set; }
        public virtual medobservacoes medobservacoes2 { get; set; }
        public virtual medobservacoes medobservacoes3 { get; set; }
        public virtual medobservacoes medobservacoes4 { get; set; }
        public virtual medobservacoes medobservacoes5 { get; set; }
        public virtual medobservacoes medobservacoes6 { get; set; }
        /// <summary>
        /// Single references that stay null until assigned, like the medobservacoes ones above.
        /// </summary>
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
    }
}
