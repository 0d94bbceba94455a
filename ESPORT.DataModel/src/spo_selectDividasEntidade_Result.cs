/*
 * Holds one wide flat record as public auto-properties, with no constructor, logic or validation.
 * Members are grouped by prefix (ent_, ind_, ins_, cpr_, pro_, tax_, cen_), followed by an
 * uppercase block running from NLINHA to DESCRICAOPOSTERIORES. Types are spelled as
 * System.Nullable<...> with full namespaces, so the file needs no using directive. Repeated
 * settings are flattened into numbered properties instead of arrays, so code that walks them must
 * name each one or use reflection.
 */
namespace ESPORT.DataModel
{
    /// <summary>
    /// Members are strings or Nullable value types throughout. Lifted comparisons return false when
    /// either side is null, so a filter such as ins_termino &lt; today drops every row whose
    /// ins_termino is null.
    /// </summary>
    public class spo_selectDividasEntidade_Result
    {
        /// <summary>
        /// The ent_ and ind_ text members are plain strings with no length or format checks here,
        /// so null and empty are both possible and are different values.
        /// </summary>
        public string ent_nome { get; set; }
        public string ent_sigla { get; set; }
        public string ent_pais { get; set; }
        public string ent_ncont { get; set; }
        public string ind_nome { get; set; }
        public string ind_nomecartao { get; set; }
        public string ind_pais { get; set; }
        public string ind_ncont { get; set; }
        /// <summary>
        /// The ins_ Guid members are all nullable. Reading .Value on one whose HasValue is false
        /// throws InvalidOperationException, so lookups keyed on them must test for null first.
        /// </summary>
        public System.Nullable<System.Guid> ins_id { get; set; }
        public System.Nullable<System.Guid> ins_indid { get; set; }
        public System.Nullable<System.Guid> ins_entid { get; set; }
        public System.Nullable<System.Guid> ins_cprid { get; set; }
        public System.Nullable<System.Guid> ins_txpid { get; set; }
        public System.Nullable<System.Guid> ins_prmid { get; set; }
        public string ins_tipo { get; set; }
        public System.Nullable<System.DateTime> ins_inicio { get; set; }
        public System.Nullable<System.DateTime> ins_termino { get; set; }
        /// <summary>
        /// ins_preco and ins_quant are decimal? and multiply under lifted arithmetic. For example,
        /// 12.50m * 3m gives 37.50m, but 12.50m * null gives null. A later sum over that result
        /// also becomes null unless the caller substitutes a default.
        /// </summary>
        public System.Nullable<decimal> ins_preco { get; set; }
        public System.Nullable<decimal> ins_quant { get; set; }
        public System.Nullable<int> ins_descod { get; set; }
        public System.Nullable<decimal> ins_desperc { get; set; }
        public System.Nullable<int> ins_desfamcod { get; set; }
        public System.Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// The ins_desprocod, ins_desproperc, ins_despronper and ins_despropon members form six
        /// sets numbered 1 to 6. Each set mixes int?, decimal? and short?. Combining a short? count
        /// with a decimal? percentage works because C# widens short to decimal implicitly.
        /// </summary>
        public System.Nullable<int> ins_desprocod1 { get; set; }
        public System.Nullable<decimal> ins_desproperc1 { get; set; }
        public System.Nullable<short> ins_despronper1 { get; set; }
        public System.Nullable<int> ins_despropon1 { get; set; }
        public System.Nullable<int> ins_desprocod2 { get; set; }
        public System.Nullable<decimal> ins_desproperc2 { get; set; }
        public System.Nullable<short> ins_despronper2 { get; set; }
        public System.Nullable<int> ins_despropon2 { get; set; }
        public System.Nullable<int> ins_desprocod3 { get; set; }
        public System.Nullable<decimal> ins_desproperc3 { get; set; }
        public System.Nullable<short> ins_despronper3 { get; set; }
        public System.Nullable<int> ins_despropon3 { get; set; }
        public System.Nullable<int> ins_desprocod4 { get; set; }
        public System.Nullable<decimal> ins_desproperc4 { get; set; }
        public System.Nullable<short> ins_despronper4 { get; set; }
        public System.Nullable<int> ins_despropon4 { get; set; }
        public System.Nullable<int> ins_desprocod5 { get; set; }
        public System.Nullable<decimal> ins_desproperc5 { get; set; }
        public System.Nullable<short> ins_despronper5 { get; set; }
        public System.Nullable<int> ins_despropon5 { get; set; }
        public System.Nullable<int> ins_desprocod6 { get; set; }
        public System.Nullable<decimal> ins_desproperc6 { get; set; }
        public System.Nullable<short> ins_despronper6 { get; set; }
        public System.Nullable<int> ins_despropon6 { get; set; }
        public System.Nullable<int> ins_ivacod { get; set; }
        public System.Nullable<decimal> ins_ivaperc { get; set; }
        /// <summary>
        /// ins_japago, ins_qtacumulada and ins_qtconsumida are decimal?. ins_qtacumulada minus
        /// ins_qtconsumida gives 6 for 10 and 4, but null if either is null.
        /// </summary>
        public System.Nullable<decimal> ins_japago { get; set; }
        public System.Nullable<decimal> ins_qtacumulada { get; set; }
        public System.Nullable<decimal> ins_qtconsumida { get; set; }
        public System.Nullable<System.DateTime> ins_dataultdeb { get; set; }
        public System.Nullable<System.Guid> ins_ptindid { get; set; }
        public System.Nullable<System.DateTime> ins_ultvisita { get; set; }
        public System.Nullable<System.Guid> ins_respindid { get; set; }
        public System.Nullable<System.Guid> ins_respentid { get; set; }
        public System.Nullable<System.Guid> ins_refid { get; set; }
        public System.Nullable<int> ins_tsusid { get; set; }
        public System.Nullable<int> ins_docempid { get; set; }
        public string ins_doccentro { get; set; }
        public string ins_doccodtd { get; set; }
        public System.Nullable<int> ins_docnumero { get; set; }
        public System.Nullable<decimal> ins_nperiodos { get; set; }
        public System.Nullable<int> ins_npagam { get; set; }
        /// <summary>
        /// ins_pago and ins_jarenovou are short? and must be compared with numbers, while
        /// ins_jacancelou is bool?. None of the three can be used directly as an if condition.
        /// </summary>
        public System.Nullable<short> ins_pago { get; set; }
        public System.Nullable<short> ins_jarenovou { get; set; }
        public System.Nullable<System.Guid> ins_renovoude { get; set; }
        public System.Nullable<bool> ins_jacancelou { get; set; }
        public System.Nullable<System.DateTime> ins_cancelarem { get; set; }
        public System.Nullable<System.Guid> ins_opcancelamento { get; set; }
        public System.Nullable<System.DateTime> ins_dtcancelamento { get; set; }
        public System.Nullable<int> ins_mpid { get; set; }
        public string ins_obs { get; set; }
        public string ins_refsdd { get; set; }
        public System.Nullable<System.DateTime> ins_dtinsert { get; set; }
        public string cpr_cenid { get; set; }
        public System.Nullable<bool> cpr_cfgpropinicio { get; set; }
        public string cpr_cfgpropinicioforma { get; set; }
        /// <summary>
        /// The cpr_cfgpropinicio and cpr_cfgpropfim groups each pair a short? member (dia1 to dia4)
        /// with a decimal? member of the same name ending in p, giving four pairs per group.
        /// cpr_descppnper1 to 3 follow the same short?/decimal? pairing with three pairs.
        /// </summary>
        public System.Nullable<short> cpr_cfgpropiniciodia1 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropiniciodia1p { get; set; }
        public System.Nullable<short> cpr_cfgpropiniciodia2 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropiniciodia2p { get; set; }
        public System.Nullable<short> cpr_cfgpropiniciodia3 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropiniciodia3p { get; set; }
        public System.Nullable<short> cpr_cfgpropiniciodia4 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropiniciodia4p { get; set; }
        public System.Nullable<bool> cpr_cfgpropfim { get; set; }
        public string cpr_cfgpropfimforma { get; set; }
        public System.Nullable<short> cpr_cfgpropfimdia1 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropfimdia1p { get; set; }
        public System.Nullable<short> cpr_cfgpropfimdia2 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropfimdia2p { get; set; }
        public System.Nullable<short> cpr_cfgpropfimdia3 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropfimdia3p { get; set; }
        public System.Nullable<short> cpr_cfgpropfimdia4 { get; set; }
        public System.Nullable<decimal> cpr_cfgpropfimdia4p { get; set; }
        public System.Nullable<short> cpr_descppnper1 { get; set; }
        public System.Nullable<decimal> cpr_descppnper1p { get; set; }
        public System.Nullable<short> cpr_descppnper2 { get; set; }
        public System.Nullable<decimal> cpr_descppnper2p { get; set; }
        public System.Nullable<short> cpr_descppnper3 { get; set; }
        public System.Nullable<decimal> cpr_descppnper3p { get; set; }
        public string pro_tipo { get; set; }
        public string tax_descricao { get; set; }
        public System.Nullable<bool> tax_multa { get; set; }
        public System.Nullable<bool> tax_propinicio { get; set; }
        public System.Nullable<bool> tax_propfim { get; set; }
        public System.Nullable<bool> tax_suspensoes { get; set; }
        public System.Nullable<bool> tax_descfam { get; set; }
        public System.Nullable<bool> tax_descqt { get; set; }
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        public string tax_unidmedren { get; set; }
        public System.Nullable<bool> tax_acumulasessoes { get; set; }
        /// <summary>
        /// tax_diasvalidade and tax_ndias are int?. Using one with a date, as in
        /// ins_inicio.Value.AddDays(tax_diasvalidade.Value), throws if either value is null.
        /// </summary>
        public System.Nullable<int> tax_diasvalidade { get; set; }
        public System.Nullable<int> tax_ndias { get; set; }
        public System.Nullable<bool> tax_renovacao { get; set; }
        public System.Nullable<bool> tax_renaut { get; set; }
        public System.Nullable<System.Guid> tax_renovapara { get; set; }
        public System.Nullable<decimal> tax_quant { get; set; }
        public System.Nullable<decimal> tax_preco { get; set; }
        public System.Nullable<int> tax_ivacod { get; set; }
        public System.Nullable<decimal> tax_perciva { get; set; }
        public System.Nullable<int> tax_pontosins { get; set; }
        public System.Nullable<int> tax_pontosper { get; set; }
        public System.Nullable<int> tax_pontosren { get; set; }
        public string tax_protemp { get; set; }
        /// <summary>
        /// tax_nXpsemanahor, tax_nXpsemana and tax_nXpmes keep a capital X. C# names are
        /// case-sensitive, so code referring to them must match that casing exactly.
        /// </summary>
        public System.Nullable<short> tax_nXpsemanahor { get; set; }
        public System.Nullable<short> tax_nXpsemana { get; set; }
        public System.Nullable<short> tax_nXpmes { get; set; }
        public System.Nullable<System.Guid> tax_promid { get; set; }
        public System.Nullable<System.DateTime> tax_prominicio { get; set; }
        public System.Nullable<System.DateTime> tax_promtermino { get; set; }
        public System.Nullable<bool> tax_terceiro { get; set; }
        public System.Nullable<bool> tax_fixos { get; set; }
        /// <summary>
        /// tax_per01 to tax_des12 form twelve numbered sets. Each set has tax_per, tax_val,
        /// tax_qtpost and tax_valpost as decimal?, tax_fixo as short?, and tax_des as string.
        /// Suffixes below 10 carry a leading zero. For example, set 7 is tax_per07 through
        /// tax_des07, and n.ToString("00") with n = 7 yields the suffix "07".
        /// </summary>
        public System.Nullable<decimal> tax_per01 { get; set; }
        public System.Nullable<decimal> tax_val01 { get; set; }
        public System.Nullable<decimal> tax_qtpost01 { get; set; }
        public System.Nullable<decimal> tax_valpost01 { get; set; }
        public System.Nullable<short> tax_fixo01 { get; set; }
        public string tax_des01 { get; set; }
        public System.Nullable<decimal> tax_per02 { get; set; }
        public System.Nullable<decimal> tax_val02 { get; set; }
        public System.Nullable<decimal> tax_qtpost02 { get; set; }
        public System.Nullable<decimal> tax_valpost02 { get; set; }
        public System.Nullable<short> tax_fixo02 { get; set; }
        public string tax_des02 { get; set; }
        public System.Nullable<decimal> tax_per03 { get; set; }
        public System.Nullable<decimal> tax_val03 { get; set; }
        public System.Nullable<decimal> tax_qtpost03 { get; set; }
        public System.Nullable<decimal> tax_valpost03 { get; set; }
        public System.Nullable<short> tax_fixo03 { get; set; }
        public string tax_des03 { get; set; }
        public System.Nullable<decimal> tax_per04 { get; set; }
        public System.Nullable<decimal> tax_val04 { get; set; }
        public System.Nullable<decimal> tax_qtpost04 { get; set; }
        public System.Nullable<decimal> tax_valpost04 { get; set; }
        public System.Nullable<short> tax_fixo04 { get; set; }
        public string tax_des04 { get; set; }
        public System.Nullable<decimal> tax_per05 { get; set; }
        public System.Nullable<decimal> tax_val05 { get; set; }
        public System.Nullable<decimal> tax_qtpost05 { get; set; }
        public System.Nullable<decimal> tax_valpost05 { get; set; }
        public System.Nullable<short> tax_fixo05 { get; set; }
        public string tax_des05 { get; set; }
        public System.Nullable<decimal> tax_per06 { get; set; }
        public System.Nullable<decimal> tax_val06 { get; set; }
        public System.Nullable<decimal> tax_qtpost06 { get; set; }
        public System.Nullable<decimal> tax_valpost06 { get; set; }
        public System.Nullable<short> tax_fixo06 { get; set; }
        public string tax_des06 { get; set; }
        public System.Nullable<decimal> tax_per07 { get; set; }
        public System.Nullable<decimal> tax_val07 { get; set; }
        public System.Nullable<decimal> tax_qtpost07 { get; set; }
        public System.Nullable<decimal> tax_valpost07 { get; set; }
        public System.Nullable<short> tax_fixo07 { get; set; }
        public string tax_des07 { get; set; }
        public System.Nullable<decimal> tax_per08 { get; set; }
        public System.Nullable<decimal> tax_val08 { get; set; }
        public System.Nullable<decimal> tax_qtpost08 { get; set; }
        public System.Nullable<decimal> tax_valpost08 { get; set; }
        public System.Nullable<short> tax_fixo08 { get; set; }
        public string tax_des08 { get; set; }
        public System.Nullable<decimal> tax_per09 { get; set; }
        public System.Nullable<decimal> tax_val09 { get; set; }
        public System.Nullable<decimal> tax_qtpost09 { get; set; }
        public System.Nullable<decimal> tax_valpost09 { get; set; }
        public System.Nullable<short> tax_fixo09 { get; set; }
        public string tax_des09 { get; set; }
        public System.Nullable<decimal> tax_per10 { get; set; }
        public System.Nullable<decimal> tax_val10 { get; set; }
        public System.Nullable<decimal> tax_qtpost10 { get; set; }
        public System.Nullable<decimal> tax_valpost10 { get; set; }
        public System.Nullable<short> tax_fixo10 { get; set; }
        public string tax_des10 { get; set; }
        public System.Nullable<decimal> tax_per11 { get; set; }
        public System.Nullable<decimal> tax_val11 { get; set; }
        public System.Nullable<decimal> tax_qtpost11 { get; set; }
        public System.Nullable<decimal> tax_valpost11 { get; set; }
        public System.Nullable<short> tax_fixo11 { get; set; }
        public string tax_des11 { get; set; }
        public System.Nullable<decimal> tax_per12 { get; set; }
        public System.Nullable<decimal> tax_val12 { get; set; }
        public System.Nullable<decimal> tax_qtpost12 { get; set; }
        public System.Nullable<decimal> tax_valpost12 { get; set; }
        public System.Nullable<short> tax_fixo12 { get; set; }
        public string tax_des12 { get; set; }
        /// <summary>
        /// tax_cobra13mes, tax_valor13mes and tax_sem13apartirde sit apart from the twelve numbered
        /// sets. They are typed bool?, decimal? and short? respectively.
        /// </summary>
        public System.Nullable<bool> tax_cobra13mes { get; set; }
        public System.Nullable<decimal> tax_valor13mes { get; set; }
        public System.Nullable<short> tax_sem13apartirde { get; set; }
        public System.Nullable<decimal> tax_ulvalorminimo { get; set; }
        public System.Nullable<decimal> tax_ulvalorinc { get; set; }
        public System.Nullable<decimal> tax_ulconsumomin { get; set; }
        public string tax_unidut { get; set; }
        public System.Nullable<bool> cen_descacumulaveis { get; set; }
        public string cen_descforma { get; set; }
        public System.Nullable<bool> cen_cfgmulta { get; set; }
        public string cen_cfgmultatipo { get; set; }
        public string cen_cfgmultaforma { get; set; }
        /// <summary>
        /// cen_cfgmultavp1 to vp5 are five decimal? members. Beside them are five short? members:
        /// the unsuffixed cen_cfgmultadia and then dia1 to dia4.
        /// </summary>
        public System.Nullable<decimal> cen_cfgmultavp1 { get; set; }
        public System.Nullable<decimal> cen_cfgmultavp2 { get; set; }
        public System.Nullable<decimal> cen_cfgmultavp3 { get; set; }
        public System.Nullable<decimal> cen_cfgmultavp4 { get; set; }
        public System.Nullable<decimal> cen_cfgmultavp5 { get; set; }
        public System.Nullable<short> cen_cfgmultadia { get; set; }
        public System.Nullable<short> cen_cfgmultadia1 { get; set; }
        public System.Nullable<short> cen_cfgmultadia2 { get; set; }
        public System.Nullable<short> cen_cfgmultadia3 { get; set; }
        public System.Nullable<short> cen_cfgmultadia4 { get; set; }
        /// <summary>
        /// cen_cfgmultaQUOforma, QUOvp and QUOdia repeat the forma/vp/dia pattern a single time,
        /// with QUO in uppercase inside each name.
        /// </summary>
        public string cen_cfgmultaQUOforma { get; set; }
        public System.Nullable<decimal> cen_cfgmultaQUOvp { get; set; }
        public System.Nullable<short> cen_cfgmultaQUOdia { get; set; }
        public System.Nullable<bool> cen_cfgmultaadiar { get; set; }
        /// <summary>
        /// From here on, names are uppercase and carry no prefix. NLINHA is the only non-nullable
        /// value member, so it holds 0 when never assigned.
        /// </summary>
        public int NLINHA { get; set; }
        public System.Nullable<System.DateTime> INICIODIVIDA { get; set; }
        public System.Nullable<System.DateTime> TERMINODIVIDA { get; set; }
        /// <summary>
        /// QUANTIDADEDIVIDA is double?, while the price members near it are decimal?. C# has no
        /// implicit conversion between double and decimal, so multiplying it by UNITARIOCOMDESCONTO
        /// needs an explicit cast; for example, (decimal)3.0 * 12.50m gives 37.50.
        /// </summary>
        public System.Nullable<double> QUANTIDADEDIVIDA { get; set; }
        public System.Nullable<decimal> DESCONTOUNITARIO { get; set; }
        public System.Nullable<decimal> UNITARIOCOMDESCONTO { get; set; }
        /// <summary>
        /// OBRIGATORIO through EXISTENABD are six bool? flags. == true treats null as false and !=
        /// false treats null as true, so the chosen test decides how an unset flag behaves.
        /// </summary>
        public System.Nullable<bool> OBRIGATORIO { get; set; }
        public System.Nullable<bool> EMULTA { get; set; }
        public System.Nullable<bool> E13 { get; set; }
        public System.Nullable<bool> FIMINSCRICAO { get; set; }
        public System.Nullable<bool> PARARENOVAR { get; set; }
        public System.Nullable<bool> EXISTENABD { get; set; }
        /// <summary>
        /// VALOREMDIVIDA is decimal? and ACOBRAREM is DateTime?. LINQ Sum over VALOREMDIVIDA skips
        /// nulls, so rows holding 10, null and 5 total 15.
        /// </summary>
        public System.Nullable<decimal> VALOREMDIVIDA { get; set; }
        public System.Nullable<System.DateTime> ACOBRAREM { get; set; }
        public string DESCRICAOPOSTERIORES { get; set; }
    }
}
