/*
 * Carries one row that combines ins_ columns with a few tax_, pro_, cma_ and cpr_ columns in
 * public auto-properties, with no methods. Callers assign and read the values directly, and the
 * class neither checks nor derives any of them.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectIndividuoInscricoesAbatimento_Result
    /// </summary>
    public class spo_selectIndividuoInscricoesAbatimento_Result
    {
        /// <summary>
        /// ins_id is the only non-nullable value-type property here. All others, including tax_id,
        /// may be null and need a HasValue check before Value is read.
        /// </summary>
        public System.Guid ins_id { get; set; }
        public Nullable<System.Guid> ins_cprid { get; set; }
        /// <summary>
        /// ins_inicio, ins_termino and ins_dataultdeb are unrelated as far as this class goes, and
        /// no ordering among the dates is enforced.
        /// </summary>
        public Nullable<System.DateTime> ins_inicio { get; set; }
        public Nullable<System.DateTime> ins_termino { get; set; }
        public Nullable<System.DateTime> ins_dataultdeb { get; set; }
        public Nullable<System.Guid> ins_ptindid { get; set; }
        public Nullable<decimal> ins_preco { get; set; }
        public Nullable<decimal> ins_quant { get; set; }
        public Nullable<int> ins_ivacod { get; set; }
        public Nullable<decimal> ins_ivaperc { get; set; }
        public Nullable<System.Guid> ins_respindid { get; set; }
        public Nullable<System.Guid> ins_respentid { get; set; }
        public Nullable<int> ins_mpid { get; set; }
        public Nullable<System.Guid> ins_prmid { get; set; }
        public Nullable<int> ins_descod { get; set; }
        public Nullable<decimal> ins_desperc { get; set; }
        public Nullable<int> ins_desfamcod { get; set; }
        public Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// The ins_desprocodN, ins_despropercN, ins_despronperN and ins_desproponN properties
        /// repeat as six numbered sets, 1 through 6. Supporting a seventh set means adding four
        /// properties, and code that walks the sets must name each one.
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
        /// <summary>
        /// ins_docempid, ins_doccentro, ins_doccodtd and ins_docnumero hold four parts of one
        /// reference as separate properties. Nothing checks that they are all set or all null
        /// together.
        /// </summary>
        public Nullable<int> ins_docempid { get; set; }
        public string ins_doccentro { get; set; }
        public string ins_doccodtd { get; set; }
        public Nullable<int> ins_docnumero { get; set; }
        public Nullable<decimal> ins_percentagem { get; set; }
        /// <summary>
        /// ins_jarenovou is a Nullable short while ins_jacancelou is a Nullable bool, so the two
        /// are read with different types.
        /// </summary>
        public Nullable<short> ins_jarenovou { get; set; }
        public Nullable<bool> ins_jacancelou { get; set; }
        public Nullable<System.DateTime> ins_cancelarem { get; set; }
        public Nullable<System.Guid> ins_opcancelamento { get; set; }
        public Nullable<System.DateTime> ins_dtcancelamento { get; set; }
        public string ins_nib { get; set; }
        public string ins_refsdd { get; set; }
        public Nullable<short> ins_sddemissao { get; set; }
        /// <summary>
        /// ins_sddvmax and ins_sdddtmax are stored independently, and no limit is applied against
        /// ins_preco or ins_quant here.
        /// </summary>
        public Nullable<decimal> ins_sddvmax { get; set; }
        public Nullable<System.DateTime> ins_sdddtmax { get; set; }
        public string ins_obs { get; set; }
        public Nullable<System.Guid> tax_id { get; set; }
        public string tax_descricao { get; set; }
        public string tax_unidmed { get; set; }
        public string tax_tipo { get; set; }
        public Nullable<bool> tax_terceiro { get; set; }
        public string tax_protemp { get; set; }
        public string pro_tipo { get; set; }
        public Nullable<System.DateTime> cma_dataemi { get; set; }
        public string cpr_cenid { get; set; }
    }
}
