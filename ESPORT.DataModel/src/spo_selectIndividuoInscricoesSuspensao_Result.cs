/*
 * Declares a mutable record whose public auto-properties carry one row of values under lowercase
 * names prefixed ins_, tax_, cen_ and cpr_, plus the uppercase INICIO and TERMINO. It has no
 * constructor, validation or computed members, so every property starts at its type's default and
 * keeps whatever a caller assigns. Most members are nullable, so a missing value stays distinct
 * from zero, false or DateTime.MinValue; ins_id and tax_id are the exceptions.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectIndividuoInscricoesSuspensao_Result
    {
        /// <summary>
        /// Non-nullable, so an instance that was never assigned holds Guid.Empty here rather than
        /// null, and callers cannot test for null to detect a missing key.
        /// </summary>
        public Guid ins_id { get; set; }
        public Guid? ins_cprid { get; set; }
        public DateTime? ins_inicio { get; set; }
        public DateTime? ins_termino { get; set; }
        public DateTime? ins_dataultdeb { get; set; }
        public Guid? ins_ptindid { get; set; }
        public decimal? ins_preco { get; set; }
        public decimal? ins_quant { get; set; }
        /// <summary>
        /// INICIO and TERMINO have the same DateTime? type as ins_inicio and ins_termino, but
        /// nothing links the two pairs, so each is set and read on its own.
        /// </summary>
        public DateTime? INICIO { get; set; }
        public DateTime? TERMINO { get; set; }
        public int? ins_ivacod { get; set; }
        public decimal? ins_ivaperc { get; set; }
        public Guid? ins_respindid { get; set; }
        public Guid? ins_respentid { get; set; }
        public int? ins_mpid { get; set; }
        public Guid? ins_cobrador { get; set; }
        public Guid? ins_prmid { get; set; }
        public int? ins_descod { get; set; }
        public decimal? ins_desperc { get; set; }
        public int? ins_desfamcod { get; set; }
        public decimal? ins_desfamperc { get; set; }
        /// <summary>
        /// ins_desprocod1 through ins_despropon6 repeat one four-member group six times, numbered 1
        /// to 6, always typed int?, decimal?, short?, int?. There is no array or indexer over them,
        /// so code must reach each numbered property by name.
        /// </summary>
        public int? ins_desprocod1 { get; set; }
        public decimal? ins_desproperc1 { get; set; }
        public short? ins_despronper1 { get; set; }
        public int? ins_despropon1 { get; set; }
        public int? ins_desprocod2 { get; set; }
        public decimal? ins_desproperc2 { get; set; }
        public short? ins_despronper2 { get; set; }
        public int? ins_despropon2 { get; set; }
        public int? ins_desprocod3 { get; set; }
        public decimal? ins_desproperc3 { get; set; }
        public short? ins_despronper3 { get; set; }
        public int? ins_despropon3 { get; set; }
        public int? ins_desprocod4 { get; set; }
        public decimal? ins_desproperc4 { get; set; }
        public short? ins_despronper4 { get; set; }
        public int? ins_despropon4 { get; set; }
        public int? ins_desprocod5 { get; set; }
        public decimal? ins_desproperc5 { get; set; }
        public short? ins_despronper5 { get; set; }
        public int? ins_despropon5 { get; set; }
        public int? ins_desprocod6 { get; set; }
        public decimal? ins_desproperc6 { get; set; }
        public short? ins_despronper6 { get; set; }
        public int? ins_despropon6 { get; set; }
        public decimal? ins_percentagem { get; set; }
        /// <summary>
        /// ins_jarenovou is a short? here, while INS_JARENOVOU in
        /// spo_selectIndividuoInscricoes_Result is bool?, so values cannot pass between the two
        /// types without an explicit conversion.
        /// </summary>
        public short? ins_jarenovou { get; set; }
        public bool? ins_jacancelou { get; set; }
        public DateTime? ins_cancelarem { get; set; }
        public Guid? ins_opcancelamento { get; set; }
        public DateTime? ins_dtcancelamento { get; set; }
        /// <summary>
        /// String members stay null, not the empty string, when left unassigned.
        /// </summary>
        public string ins_nib { get; set; }
        public string ins_refsdd { get; set; }
        public short? ins_sddemissao { get; set; }
        public decimal? ins_sddvmax { get; set; }
        public DateTime? ins_sdddtmax { get; set; }
        public string ins_obs { get; set; }
        /// <summary>
        /// Like ins_id, tax_id is a non-nullable Guid and reads as Guid.Empty until set.
        /// </summary>
        public Guid tax_id { get; set; }
        public string tax_descricao { get; set; }
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        public int? tax_ndias { get; set; }
        public string tax_epoespecial { get; set; }
        public bool? tax_terceiro { get; set; }
        public int? ins_cacifo { get; set; }
        public string tax_protemp { get; set; }
        public int? ins_npagam { get; set; }
        public string cen_descforma { get; set; }
        public bool? cen_descacumulaveis { get; set; }
        public string cpr_cenid { get; set; }
    }

}
