/*
 * Declares a settable record for one row with 84 nullable members, mostly prefixed TAX_ and PRM_,
 * plus PRO_, CPR_ and unprefixed ones such as DESCONTO and ESCOLHIDA. It has no constructor or
 * computed members, so every value is null until assigned and no member is derived from another.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectInscreverTaxa_Result
    {
        public Guid? TAX_ID { get; set; }
        public string TAX_DESCRICAO { get; set; }
        public bool? TAX_OBRIGATORIA { get; set; }
        public bool? TAX_EXIGIR { get; set; }
        public DateTime? INS_TERMINO { get; set; }
        public bool? TAX_SEGURO { get; set; }
        public Guid? CPR_ID { get; set; }
        public Guid? CPR_PROID { get; set; }
        public bool? TAX_DESCFAM { get; set; }
        public string TAX_TIPO { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string TAX_UNIDMEDREN { get; set; }
        public bool? TAX_ACUMULASESSOES { get; set; }
        public int? TAX_DIASVALIDADE { get; set; }
        public int? TAX_NDIAS { get; set; }
        /// <summary>
        /// TAX_QUANT and TAX_PRECO are decimal?, so fractional quantities are kept exactly, and
        /// nothing here multiplies them or applies TAX_PERCIVA.
        /// </summary>
        public decimal? TAX_QUANT { get; set; }
        public decimal? TAX_PRECO { get; set; }
        public int? TAX_IVACOD { get; set; }
        public decimal? TAX_PERCIVA { get; set; }
        public int? TAX_DURACAO { get; set; }
        public int? TAX_PONTOSINS { get; set; }
        /// <summary>
        /// TAX_NXPSEMANAHOR, TAX_NXPSEMANA and TAX_NXPMES are short?, so any value set must lie
        /// between -32768 and 32767.
        /// </summary>
        public short? TAX_NXPSEMANAHOR { get; set; }
        public short? TAX_NXPSEMANA { get; set; }
        public short? TAX_NXPMES { get; set; }
        public Guid? TAX_PROMID { get; set; }
        public Guid? TAX_MINCONTRATO { get; set; }
        public bool? TAX_TERCEIRO { get; set; }
        public bool? TAX_FIXOS { get; set; }
        public bool? TAX_CACIFO { get; set; }
        public bool? TAX_RENOVACAO { get; set; }
        public bool? TAX_RENAUT { get; set; }
        public Guid? TAX_RENOVAPARA { get; set; }
        public int? PRO_NIVELHIERARQUIA { get; set; }
        public Guid? PRO_HIERARQUIA { get; set; }
        public DateTime? TAX_INICIO { get; set; }
        public DateTime? TAX_TERMINO { get; set; }
        public DateTime? TAX_PROMINICIO { get; set; }
        public DateTime? TAX_PROMTERMINO { get; set; }
        public string TAX_UNIDUT { get; set; }
        public int? TAX_MP { get; set; }
        public string TAX_PROTEMP { get; set; }
        public decimal? TAX_PERCEMP { get; set; }
        public Guid? TAX_ENTID { get; set; }
        public string TAX_EPOESPECIAL { get; set; }
        public bool? TAX_PACOTE { get; set; }
        public bool? TAX_INSCRICAO { get; set; }
        /// <summary>
        /// TAX_TOLANT, TAX_TOLPOST, TAX_TOLANTREN and TAX_TOLPOSTREN are four independent int?
        /// values, and this type fixes no unit for them.
        /// </summary>
        public int? TAX_TOLANT { get; set; }
        public int? TAX_TOLPOST { get; set; }
        public int? TAX_TOLANTREN { get; set; }
        public int? TAX_TOLPOSTREN { get; set; }
        public string PRM_DESCRICAO { get; set; }
        public bool? PRM_INDIVIDUOS { get; set; }
        public Guid? PRM_IMAGE { get; set; }
        public string PRM_FORMAAPLICACAO { get; set; }
        /// <summary>
        /// PRM_DESID1 through PRM_PONTOS6 repeat a four-member group six times, numbered 1 to 6,
        /// always typed int?, decimal?, short?, int?. The ins_desprocod groups in
        /// spo_selectIndividuoInscricoesSuspensao_Result have the same shape, but copying between
        /// them has to go property by property.
        /// </summary>
        public int? PRM_DESID1 { get; set; }
        public decimal? PRM_PERCDESC1 { get; set; }
        public short? PRM_NPERIODOS1 { get; set; }
        public int? PRM_PONTOS1 { get; set; }
        public int? PRM_DESID2 { get; set; }
        public decimal? PRM_PERCDESC2 { get; set; }
        public short? PRM_NPERIODOS2 { get; set; }
        public int? PRM_PONTOS2 { get; set; }
        public int? PRM_DESID3 { get; set; }
        public decimal? PRM_PERCDESC3 { get; set; }
        public short? PRM_NPERIODOS3 { get; set; }
        public int? PRM_PONTOS3 { get; set; }
        public int? PRM_DESID4 { get; set; }
        public decimal? PRM_PERCDESC4 { get; set; }
        public short? PRM_NPERIODOS4 { get; set; }
        public int? PRM_PONTOS4 { get; set; }
        public int? PRM_DESID5 { get; set; }
        public decimal? PRM_PERCDESC5 { get; set; }
        public short? PRM_NPERIODOS5 { get; set; }
        public int? PRM_PONTOS5 { get; set; }
        public int? PRM_DESID6 { get; set; }
        public decimal? PRM_PERCDESC6 { get; set; }
        public short? PRM_NPERIODOS6 { get; set; }
        public int? PRM_PONTOS6 { get; set; }
        /// <summary>
        /// DESCONTO is a string here, beside the int? DESCONTOID and the decimal? DESCONTOPERC,
        /// while the DESCONTO in spo_selectIndividuoInscricoes_Result is decimal?.
        /// </summary>
        public string DESCONTO { get; set; }
        public int? DESCONTOID { get; set; }
        public decimal? DESCONTOPERC { get; set; }
        /// <summary>
        /// PROID and PRONAME are separate from CPR_PROID and the PRO_ members above, and this class
        /// does not keep them in step.
        /// </summary>
        public Guid? PROID { get; set; }
        public string PRONAME { get; set; }
        public bool? ESCOLHIDA { get; set; }
    }
}
