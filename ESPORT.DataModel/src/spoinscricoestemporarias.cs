/*
 * Models one spoinscricoestemporarias with the same scalar ins_ members as spoinscricoes from
 * ins_id through ins_dtmodified, but without ins_pacid, ins_bilid, ins_rendas, ins_rgpd, ins_voiid
 * and ins_ptaxid. It also has its own set of navigation members. The constructor gives each of the
 * five collection navigations, all holding spoinscricoestemporarias itself, an empty HashSet;
 * every other navigation is a single reference that stays null until set. The class is partial and
 * has no logic, so any checking or copying of values happens in callers.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoinscricoestemporarias
    {
        /// <summary>
        /// Only the five self-referencing collections exist here, unlike spoinscricoes, which also
        /// has collections of other types, so these are all the constructor needs to create.
        /// </summary>
        public spoinscricoestemporarias()
        {
            // HashSet ignores a second add of an equal element, judged by the element type's
            // Equals and GetHashCode; the setters are public, so a caller can still replace any of
            // these sets, even with null.
            this.spoinscricoestemporarias1 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias11 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias12 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias14 = new HashSet<spoinscricoestemporarias>();
            this.spoinscricoestemporarias15 = new HashSet<spoinscricoestemporarias>();
        }

        /// <summary>
        /// ins_id is non-nullable while every other Guid id is nullable, so only ins_id always
        /// carries a value.
        /// </summary>
        public System.Guid ins_id { get; set; }
        public Nullable<System.Guid> ins_indid { get; set; }
        public Nullable<System.Guid> ins_entid { get; set; }
        public Nullable<bool> ins_status { get; set; }
        public Nullable<System.Guid> ins_cprid { get; set; }
        public Nullable<System.Guid> ins_txpid { get; set; }
        public Nullable<System.Guid> ins_prmid { get; set; }
        public string ins_tipo { get; set; }
        public Nullable<int> ins_contrato { get; set; }
        public Nullable<System.DateTime> ins_inicio { get; set; }
        public Nullable<System.DateTime> ins_termino { get; set; }
        /// <summary>
        /// Nullable&lt;decimal&gt; arithmetic yields null when any operand is null; for example
        /// 12.50m * a null ins_quant gives null, not 0, so totals built from these need an explicit
        /// default such as ?? 0m.
        /// </summary>
        public Nullable<decimal> ins_preco { get; set; }
        public Nullable<decimal> ins_quant { get; set; }
        public Nullable<int> ins_descod { get; set; }
        public Nullable<decimal> ins_desperc { get; set; }
        public Nullable<int> ins_desfamcod { get; set; }
        public Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// The six numbered discount groups are fixed slots of four values each, matching
        /// spoinscricoes slot for slot, so a change to one type's slots has to be repeated on the
        /// other.
        /// </summary>
        public Nullable<int> ins_desprocod1 { get; set; }
        public Nullable<decimal> ins_desproperc1 { get; set; }
        public Nullable<short> ins_despronper1 { get; set; }
        public Nullable<int> ins_despropon1 { get; set; }
        public Nullable<int> ins_desprocod2 { get; set; }
        public Nullable<decimal> ins_desproperc2 { get; set; }
        public Nullable<short> ins_despronper2 { get; set; }
        public Nullable<int> ins_despropon2 { get; set; }
        public Nullable<int> ins_desprocod3 { get; set; }
        public Nullable<decimal> ins_desproperc3 { get; set; }
        public Nullable<short> ins_despronper3 { get; set; }
        public Nullable<int> ins_despropon3 { get; set; }
        public Nullable<int> ins_desprocod4 { get; set; }
        public Nullable<decimal> ins_desproperc4 { get; set; }
        public Nullable<short> ins_despronper4 { get; set; }
        public Nullable<int> ins_despropon4 { get; set; }
        public Nullable<int> ins_desprocod5 { get; set; }
        public Nullable<decimal> ins_desproperc5 { get; set; }
        public Nullable<short> ins_despronper5 { get; set; }
        public Nullable<int> ins_despropon5 { get; set; }
        public Nullable<int> ins_desprocod6 { get; set; }
        public Nullable<decimal> ins_desproperc6 { get; set; }
        public Nullable<short> ins_despronper6 { get; set; }
        public Nullable<int> ins_despropon6 { get; set; }
        public Nullable<int> ins_ivacod { get; set; }
        public Nullable<decimal> ins_ivaperc { get; set; }
        public Nullable<decimal> ins_japago { get; set; }
        public Nullable<decimal> ins_qtacumulada { get; set; }
        public Nullable<decimal> ins_qtconsumida { get; set; }
        public Nullable<int> ins_cacifo { get; set; }
        public Nullable<System.DateTime> ins_dataultdeb { get; set; }
        public Nullable<System.Guid> ins_ptindid { get; set; }
        public Nullable<System.DateTime> ins_ultvisita { get; set; }
        public Nullable<System.Guid> ins_respindid { get; set; }
        public Nullable<System.Guid> ins_respentid { get; set; }
        public Nullable<decimal> ins_percentagem { get; set; }
        public Nullable<System.Guid> ins_idacordo { get; set; }
        public Nullable<System.Guid> ins_refid { get; set; }
        public Nullable<int> ins_tsusid { get; set; }
        public Nullable<System.Guid> ins_susid { get; set; }
        public Nullable<System.Guid> ins_susinsid { get; set; }
        public string ins_doccentro { get; set; }
        public string ins_doccodtd { get; set; }
        public Nullable<int> ins_docempid { get; set; }
        public Nullable<int> ins_docnumero { get; set; }
        public Nullable<decimal> ins_nperiodos { get; set; }
        public Nullable<int> ins_npagam { get; set; }
        /// <summary>
        /// ins_pago and ins_jarenovou are short rather than bool, so they can hold more than two
        /// states and must be compared as numbers.
        /// </summary>
        public Nullable<short> ins_pago { get; set; }
        public Nullable<short> ins_jarenovou { get; set; }
        public Nullable<System.Guid> ins_renovoude { get; set; }
        public Nullable<bool> ins_jacancelou { get; set; }
        public Nullable<System.DateTime> ins_cancelarem { get; set; }
        public Nullable<System.DateTime> ins_datatransferencia { get; set; }
        public Nullable<System.Guid> ins_transferencia { get; set; }
        public Nullable<System.Guid> ins_pacote { get; set; }
        /// <summary>
        /// ins_insid, ins_renovoude and ins_transferencia are plain Guid values; nothing in this
        /// class links them to the self-referencing navigations below, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public Nullable<System.Guid> ins_insid { get; set; }
        public Nullable<System.Guid> ins_opcancelamento { get; set; }
        public Nullable<System.DateTime> ins_dtcancelamento { get; set; }
        public Nullable<int> ins_motid { get; set; }
        public Nullable<int> ins_mpid { get; set; }
        public Nullable<System.DateTime> ins_mpinicio { get; set; }
        public Nullable<System.DateTime> ins_mptermino { get; set; }
        public string ins_nib { get; set; }
        public string ins_refsdd { get; set; }
        public Nullable<short> ins_sddemissao { get; set; }
        public Nullable<decimal> ins_sddvmax { get; set; }
        public Nullable<System.DateTime> ins_sdddtmax { get; set; }
        public Nullable<System.Guid> ins_cobrador { get; set; }
        public Nullable<System.Guid> ins_hodid { get; set; }
        public string ins_obs { get; set; }
        public string ins_refmb { get; set; }
        public Nullable<short> ins_assutente { get; set; }
        public Nullable<System.DateTime> ins_assutentedata { get; set; }
        public Nullable<bool> ins_assgestor { get; set; }
        public Nullable<System.DateTime> ins_assgestordata { get; set; }
        public Nullable<System.Guid> ins_assidgestor { get; set; }
        public Nullable<bool> ins_mail { get; set; }
        public Nullable<System.DateTime> ins_maildata { get; set; }
        public Nullable<int> ins_pontos { get; set; }
        /// <summary>
        /// These four members are not set by this class, so a caller that creates or changes an
        /// instance must fill them itself.
        /// </summary>
        public Nullable<System.Guid> ins_opinsert { get; set; }
        public Nullable<System.DateTime> ins_dtinsert { get; set; }
        public Nullable<System.Guid> ins_opmodified { get; set; }
        public Nullable<System.DateTime> ins_dtmodified { get; set; }
    
        /// <summary>
        /// spocacifos, the three spoindusers references and spopromocoes_master appear here but not
        /// on spoinscricoes, while the collections that spoinscricoes has to other types are
        /// missing, so code handling navigations cannot be shared member for member between the two
        /// types.
        /// </summary>
        public virtual spocacifos spocacifos { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoentidades spoentidades1 { get; set; }
        /// <summary>
        /// spohorarios_detalhe is a single reference here but a collection on spoinscricoes, so
        /// code written against one type's member will not compile against the other's.
        /// </summary>
        public virtual spohorarios_detalhe spohorarios_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoindividuos spoindividuos2 { get; set; }
        public virtual spoindividuos spoindividuos3 { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoindusers spoindusers2 { get; set; }
        /// <summary>
        /// Each self-referencing collection sits among single references of the same type, but the
        /// suffixes do not line up (collections 1, 11, 12, 14, 15; references 2 to 7 and 13), so
        /// the names alone do not show which belong together.
        /// </summary>
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias1 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias2 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias11 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias3 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias12 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias4 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias13 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias5 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias14 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias6 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias15 { get; set; }
        public virtual spoinscricoestemporarias spoinscricoestemporarias7 { get; set; }
        /// <summary>
        /// Like the other references, spoiva starts null, and setting it leaves ins_ivacod and
        /// ins_ivaperc unchanged.
        /// </summary>
        public virtual spoiva spoiva { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
        public virtual spomotivos spomotivos { get; set; }
        public virtual spopromocoes_master spopromocoes_master { get; set; }
        public virtual sposuspensoes sposuspensoes { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual spotsuspensoes spotsuspensoes { get; set; }
    }
}
