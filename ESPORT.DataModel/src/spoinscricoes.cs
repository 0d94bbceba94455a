/*
 * Models one spoinscricoes as a flat set of settable column properties plus navigation members to
 * related types, including several back to spoinscricoes itself. The constructor fills every
 * collection navigation with an empty HashSet, so code can add to or enumerate them on a new
 * instance without a null check. Single-reference navigations stay null until assigned. The class
 * is partial, so other declarations of it in the same assembly can add members. Nothing here
 * validates values or keeps the scalar ids and the navigation members in step.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoinscricoes
    {
        /// <summary>
        /// Creates all 34 collection navigations so a new instance starts with empty sets rather
        /// than nulls; because every setter is public, any set can later be replaced, even by null,
        /// so this guarantee holds only until something assigns over it.
        /// </summary>
        public spoinscricoes()
        {
            // HashSet uses the element type's Equals and GetHashCode, so adding an equal object
            // twice leaves one entry; if equality depends on fields that change after adding,
            // Contains and Remove can stop finding the item.
            this.ins_inscricaoos = new HashSet<spoinscricoesos>();
            this.bilidentificadores = new HashSet<bilidentificadores>();
            this.spohorarios_detalhe = new HashSet<spohorarios_detalhe>();
            // Five collections hold spoinscricoes itself; their suffixes (1, 11, 12, 14, 15) do
            // not line up with those of the single spoinscricoes references below, so the names
            // alone do not tell which collection goes with which reference.
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
            this.spoinscricoes11 = new HashSet<spoinscricoes>();
            this.spoinscricoes12 = new HashSet<spoinscricoes>();
            this.spoinscricoes14 = new HashSet<spoinscricoes>();
            this.spoinscricoes15 = new HashSet<spoinscricoes>();
            this.spoinshorarios = new HashSet<spoinshorarios>();
            this.spohorarios_master = new HashSet<spohorarios_master>();
            this.spodocumentos_detalhe = new HashSet<spodocumentos_detalhe>();
            this.spofacturacaoprestadores_justificacao = new HashSet<spofacturacaoprestadores_justificacao>();
            this.spoDividasInscricoes = new HashSet<spoDividasInscricoes>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.spomovime = new HashSet<spomovime>();
            this.spoSDDEmissoesJustificacoes = new HashSet<spoSDDEmissoesJustificacoes>();
            // Adding an element to this set does not set that element's own spoinscricoes
            // property, so both sides must be kept in step by the caller.
            this.spoinsadicionais = new HashSet<spoinsadicionais>();
            this.spoacrescimosabatimentos_detalhes = new HashSet<spoacrescimosabatimentos_detalhes>();
            // Several element types get two or more collections (here, and for
            // spoaltprecos_justificacao and spoavaliacao_calendario), each standing for a
            // different relation, so pick the member by name, not by type.
            this.spoacrescimosabatimentos_detalhes1 = new HashSet<spoacrescimosabatimentos_detalhes>();
            this.spoaltprecos_justificacao = new HashSet<spoaltprecos_justificacao>();
            this.spoaltprecos_justificacao1 = new HashSet<spoaltprecos_justificacao>();
            this.spoavaliacao = new HashSet<spoavaliacao>();
            this.spoavaliacao_calendario = new HashSet<spoavaliacao_calendario>();
            this.spoavaliacao_calendario1 = new HashSet<spoavaliacao_calendario>();
            this.spoavaliacao_calendario2 = new HashSet<spoavaliacao_calendario>();
            this.spoavaliacao_calendario3 = new HashSet<spoavaliacao_calendario>();
            this.spocancinscricoes_detalhes = new HashSet<spocancinscricoes_detalhes>();
            this.spodocumentos_desdobramento = new HashSet<spodocumentos_desdobramento>();
            this.spopassback = new HashSet<spopassback>();
            this.spopontos = new HashSet<spopontos>();
            this.spoutilizacaolivre = new HashSet<spoutilizacaolivre>();
            this.spovouchers_issued = new HashSet<spovouchers_issued>();
            this.spodocumentos_detalheDD = new HashSet<spodocumentos_detalheDD>();
        }

        /// <summary>
        /// ins_id is the only non-nullable Guid among the scalars, so it always carries a value;
        /// every other Guid id here is nullable, where null means no linked value.
        /// </summary>
        public System.Guid ins_id { get; set; }
        public Nullable<System.Guid> ins_indid { get; set; }
        public Nullable<System.Guid> ins_entid { get; set; }
        public Nullable<bool> ins_status { get; set; }
        public Nullable<System.Guid> ins_cprid { get; set; }
        public Nullable<System.Guid> ins_txpid { get; set; }
        public Nullable<System.Guid> ins_prmid { get; set; }
        /// <summary>
        /// ins_tipo, like every string member, has no length or format check here; the setter
        /// accepts any string, including null or empty.
        /// </summary>
        public string ins_tipo { get; set; }
        public Nullable<int> ins_contrato { get; set; }
        public Nullable<System.DateTime> ins_inicio { get; set; }
        public Nullable<System.DateTime> ins_termino { get; set; }
        /// <summary>
        /// Amounts are decimal, so base-10 values such as 0.10 are exact; null differs from zero,
        /// and arithmetic on Nullable&lt;decimal&gt; yields null if any operand is null, for
        /// example 12.50m * a null ins_quant gives null, not 0.
        /// </summary>
        public Nullable<decimal> ins_preco { get; set; }
        public Nullable<decimal> ins_quant { get; set; }
        public Nullable<int> ins_descod { get; set; }
        public Nullable<decimal> ins_desperc { get; set; }
        public Nullable<int> ins_desfamcod { get; set; }
        public Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// The six ins_desprocod groups are fixed slots of four values each (cod, perc, nper as
        /// short, pon) rather than a collection, so code reading them must visit each numbered
        /// slot, and a seventh would need four new properties here and in spoinscricoestemporarias,
        /// which repeats the same slots.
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
        /// <summary>
        /// ins_japago, ins_qtacumulada and ins_qtconsumida are independent setters; the class
        /// derives none of them from another and does not check, for example, that ins_qtconsumida
        /// stays at or below ins_qtacumulada.
        /// </summary>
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
        /// ins_pago and ins_jarenovou are short while ins_jacancelou is bool, so the first two can
        /// hold more states than true or false and must be compared as numbers, not as flags.
        /// </summary>
        public Nullable<short> ins_pago { get; set; }
        public Nullable<short> ins_jarenovou { get; set; }
        public Nullable<System.Guid> ins_renovoude { get; set; }
        public Nullable<bool> ins_jacancelou { get; set; }
        public Nullable<System.DateTime> ins_cancelarem { get; set; }
        public Nullable<System.DateTime> ins_datatransferencia { get; set; }
        public Nullable<System.Guid> ins_transferencia { get; set; }
        public Nullable<System.Guid> ins_pacote { get; set; }
        public Nullable<System.Guid> ins_insid { get; set; }
        public Nullable<System.Guid> ins_opcancelamento { get; set; }
        public Nullable<System.DateTime> ins_dtcancelamento { get; set; }
        public Nullable<int> ins_motid { get; set; }
        public Nullable<int> ins_mpid { get; set; }
        public Nullable<System.DateTime> ins_mpinicio { get; set; }
        public Nullable<System.DateTime> ins_mptermino { get; set; }
        /// <summary>
        /// ins_nib, ins_refsdd and ins_refmb are strings, which keeps leading zeros that a numeric
        /// type would drop.
        /// </summary>
        public string ins_nib { get; set; }
        public string ins_refsdd { get; set; }
        public Nullable<short> ins_sddemissao { get; set; }
        public Nullable<decimal> ins_sddvmax { get; set; }
        public Nullable<System.DateTime> ins_sdddtmax { get; set; }
        public Nullable<System.Guid> ins_cobrador { get; set; }
        public Nullable<System.Guid> ins_hodid { get; set; }
        public string ins_obs { get; set; }
        public string ins_refmb { get; set; }
        /// <summary>
        /// ins_assutente is short while the similarly named ins_assgestor is bool, so the two do
        /// not take the same kind of value even though each has a matching date property.
        /// </summary>
        public Nullable<short> ins_assutente { get; set; }
        public Nullable<System.DateTime> ins_assutentedata { get; set; }
        public Nullable<bool> ins_assgestor { get; set; }
        public Nullable<System.DateTime> ins_assgestordata { get; set; }
        public Nullable<System.Guid> ins_assidgestor { get; set; }
        public Nullable<bool> ins_mail { get; set; }
        public Nullable<System.DateTime> ins_maildata { get; set; }
        public Nullable<int> ins_pontos { get; set; }
        /// <summary>
        /// These four members are not filled in anywhere in this class; whoever creates or changes
        /// an instance must set them.
        /// </summary>
        public Nullable<System.Guid> ins_opinsert { get; set; }
        public Nullable<System.DateTime> ins_dtinsert { get; set; }
        public Nullable<System.Guid> ins_opmodified { get; set; }
        public Nullable<System.DateTime> ins_dtmodified { get; set; }
        /// <summary>
        /// ins_pacid, ins_bilid, ins_rendas, ins_rgpd, ins_voiid and ins_ptaxid further down have
        /// no counterpart in spoinscricoestemporarias, so values moved between the two types have
        /// nowhere to go in one direction and no source in the other.
        /// </summary>
        public Nullable<int> ins_pacid { get; set; }
        public Nullable<int> ins_bilid { get; set; }
        public Nullable<int> ins_rendas { get; set; }
        public Nullable<bool> ins_rgpd { get; set; }
        public Nullable<int> ins_voiid { get; set; }
    
        /// <summary>
        /// Reference navigations such as spocenproj start as null, and setting one does not change
        /// any scalar property of this class, nor does setting a scalar change a reference.
        /// </summary>
        public virtual ICollection<bilidentificadores> bilidentificadores { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual ICollection<spohorarios_detalhe> spohorarios_detalhe { get; set; }
        /// <summary>
        /// spohorarios_detalhe1 is a single reference while spohorarios_detalhe above is a
        /// collection of the same type, so the two name different relations.
        /// </summary>
        public virtual spohorarios_detalhe spohorarios_detalhe1 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual spoinscricoes spoinscricoes2 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes11 { get; set; }
        public virtual spoinscricoes spoinscricoes3 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes12 { get; set; }
        public virtual spoinscricoes spoinscricoes4 { get; set; }
        public virtual spoinscricoes spoinscricoes13 { get; set; }
        public virtual spoinscricoes spoinscricoes5 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes14 { get; set; }
        public virtual spoinscricoes spoinscricoes6 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes15 { get; set; }
        public virtual spoinscricoes spoinscricoes7 { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual ICollection<spoinshorarios> spoinshorarios { get; set; }
        /// <summary>
        /// The three spodescontos references, four spoindividuos references and two spoentidades
        /// references each stand for a separate link; only the member name tells them apart.
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual ICollection<spohorarios_master> spohorarios_master { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe { get; set; }
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoindividuos spoindividuos2 { get; set; }
        public virtual spoindividuos spoindividuos3 { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
        public virtual spotsuspensoes spotsuspensoes { get; set; }
        public virtual spoiva spoiva { get; set; }
        public virtual sposuspensoes sposuspensoes { get; set; }
        public virtual ICollection<spofacturacaoprestadores_justificacao> spofacturacaoprestadores_justificacao { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoentidades spoentidades1 { get; set; }
        public virtual spomotivos spomotivos { get; set; }
        public virtual ICollection<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<spoSDDEmissoesJustificacoes> spoSDDEmissoesJustificacoes { get; set; }
        public virtual portalbilpacotes portalbilpacotes { get; set; }
        public virtual ICollection<spoinsadicionais> spoinsadicionais { get; set; }
        public virtual spofacturacaoprestadores_rendascfg spofacturacaoprestadores_rendascfg { get; set; }
        public virtual portalpacotes portalpacotes { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes { get; set; }
        public virtual ICollection<spoacrescimosabatimentos_detalhes> spoacrescimosabatimentos_detalhes1 { get; set; }
        public virtual ICollection<spoaltprecos_justificacao> spoaltprecos_justificacao { get; set; }
        public virtual ICollection<spoaltprecos_justificacao> spoaltprecos_justificacao1 { get; set; }
        public virtual ICollection<spoavaliacao> spoavaliacao { get; set; }
        public virtual ICollection<spoavaliacao_calendario> spoavaliacao_calendario { get; set; }
        public virtual ICollection<spoavaliacao_calendario> spoavaliacao_calendario1 { get; set; }
        public virtual ICollection<spoavaliacao_calendario> spoavaliacao_calendario2 { get; set; }
        public virtual ICollection<spoavaliacao_calendario> spoavaliacao_calendario3 { get; set; }
        public virtual ICollection<spocancinscricoes_detalhes> spocancinscricoes_detalhes { get; set; }
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        public virtual ICollection<spopassback> spopassback { get; set; }
        public virtual ICollection<spopontos> spopontos { get; set; }
        public virtual ICollection<spoutilizacaolivre> spoutilizacaolivre { get; set; }
        public virtual ICollection<spovouchers_issued> spovouchers_issued { get; set; }
        /// <summary>
        /// spovouchers_issued1 is a single reference beside the spovouchers_issued collection
        /// above, again two different relations to one type.
        /// </summary>
        public virtual spovouchers_issued spovouchers_issued1 { get; set; }
        public virtual ICollection<spodocumentos_detalheDD> spodocumentos_detalheDD { get; set; }
        /// <summary>
        /// ins_ptaxid is a scalar declared among the navigation members; its place has no effect in
        /// C#, but it is easy to miss when listing the scalar columns.
        /// </summary>
        public Nullable<int> ins_ptaxid { get; set; }
        /// <summary>
        /// ins_inscricaoos is a collection despite its column-style name, and it is the first set
        /// the constructor creates.
        /// </summary>
        public virtual ICollection<spoinscricoesos> ins_inscricaoos { get; set; }
    }
}
