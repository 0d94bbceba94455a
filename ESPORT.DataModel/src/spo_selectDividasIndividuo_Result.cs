/*
 * Carries one result row as a flat set of public read/write auto-properties, with no constructor,
 * validation or computed members, so whatever creates it sets members by name and callers read
 * them back unchanged. Members fall into blocks by prefix (ind_, ins_, cpr_, pro_, tax_, cen_) and
 * then an upper-case block. Several blocks repeat a numbered group of fields, and code must
 * address each one as a separate property. Every value member except NLINHA is Nullable, so absent
 * data reads as null rather than zero, and lifted operators carry that null through arithmetic and
 * comparisons.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// The implicit parameterless constructor lets object initializers or name-based mappers build
    /// an instance. Any member never assigned keeps its default, which is null for every member
    /// except NLINHA, which reads 0.
    /// </summary>
    public class spo_selectDividasIndividuo_Result
    {
        /// <summary>
        /// The ind_ strings read null, not empty, when unset. Concatenation with + treats null as
        /// empty, but a call such as Trim or ToUpper on a null one throws NullReferenceException.
        /// </summary>
        public string ind_nome { get; set; }
        public string ind_nomecartao { get; set; }
        public string ind_pais { get; set; }
        public string ind_ncont { get; set; }
        /// <summary>
        /// The Guid? identifiers compare with lifted ==: two nulls are equal, and a null never
        /// equals a Guid. So a filter like row.ins_indid == someId skips every row whose value is
        /// null.
        /// </summary>
        public Nullable<System.Guid> ins_id { get; set; }
        public Nullable<System.Guid> ins_indid { get; set; }
        public Nullable<System.Guid> ins_cprid { get; set; }
        public Nullable<System.Guid> ins_txpid { get; set; }
        public Nullable<System.Guid> ins_prmid { get; set; }
        public string ins_tipo { get; set; }
        /// <summary>
        /// Subtracting ins_inicio from ins_termino yields TimeSpan?, which is null when either end
        /// is null. With termino ten days after inicio, (row.ins_termino - row.ins_inicio)?.Days
        /// gives 10.
        /// </summary>
        public Nullable<System.DateTime> ins_inicio { get; set; }
        public Nullable<System.DateTime> ins_termino { get; set; }
        /// <summary>
        /// Lifted decimal operators apply here: 12.50 times 3 gives 37.50, but a null on either
        /// side makes the product null. A total that should count a missing value as zero needs ??
        /// 0 on each operand.
        /// </summary>
        public Nullable<decimal> ins_preco { get; set; }
        public Nullable<decimal> ins_quant { get; set; }
        /// <summary>
        /// ins_descod with ins_desperc, and ins_desfamcod with ins_desfamperc, each pair an int?
        /// code with a decimal? perc member. The class does not check that both members of a pair
        /// are set or both null.
        /// </summary>
        public Nullable<int> ins_descod { get; set; }
        public Nullable<decimal> ins_desperc { get; set; }
        public Nullable<int> ins_desfamcod { get; set; }
        public Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// ins_desprocod1 through ins_desprocod6 each open a group of four members sharing that
        /// digit (int? cod, decimal? perc, short? nper, int? pon), six groups in all. No array
        /// backs them, so a loop over the groups has to name each property or use reflection.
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
        public Nullable<System.DateTime> ins_dataultdeb { get; set; }
        public Nullable<System.Guid> ins_ptindid { get; set; }
        public Nullable<System.DateTime> ins_ultvisita { get; set; }
        public Nullable<System.Guid> ins_respindid { get; set; }
        public Nullable<System.Guid> ins_respentid { get; set; }
        public Nullable<System.Guid> ins_refid { get; set; }
        public Nullable<int> ins_tsusid { get; set; }
        public Nullable<int> ins_docempid { get; set; }
        public string ins_doccentro { get; set; }
        public string ins_doccodtd { get; set; }
        public Nullable<int> ins_docnumero { get; set; }
        public Nullable<decimal> ins_nperiodos { get; set; }
        public Nullable<int> ins_npagam { get; set; }
        /// <summary>
        /// ins_pago and ins_jarenovou are short?, but ins_jacancelou is bool?. The first two are
        /// tested as numbers and the third with == true. C# has no == between short? and bool, so
        /// swapping the forms does not compile.
        /// </summary>
        public Nullable<short> ins_pago { get; set; }
        public Nullable<short> ins_jarenovou { get; set; }
        public Nullable<System.Guid> ins_renovoude { get; set; }
        public Nullable<bool> ins_jacancelou { get; set; }
        public Nullable<System.DateTime> ins_cancelarem { get; set; }
        public Nullable<System.Guid> ins_opcancelamento { get; set; }
        public Nullable<System.DateTime> ins_dtcancelamento { get; set; }
        public Nullable<int> ins_mpid { get; set; }
        public string ins_obs { get; set; }
        public string ins_refsdd { get; set; }
        public Nullable<System.DateTime> ins_dtinsert { get; set; }

        /// <summary>
        /// cpr_cenid is a string, not a Guid? like the ins_ ids, so matching it is a text
        /// comparison, which is ordinal and case-sensitive with ==.
        /// </summary>
        public string cpr_cenid { get; set; }
        /// <summary>
        /// cpr_cfgpropinicio and cpr_cfgpropfim head two blocks of the same shape: a bool? switch,
        /// a string forma, then four pairs of a short? dia and a decimal? with a trailing p. Only
        /// the inicio/fim part of the names differs.
        /// </summary>
        public Nullable<bool> cpr_cfgpropinicio { get; set; }
        public string cpr_cfgpropinicioforma { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia1 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia1p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia2 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia2p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia3 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia3p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia4 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia4p { get; set; }
        public Nullable<bool> cpr_cfgpropfim { get; set; }
        public string cpr_cfgpropfimforma { get; set; }
        public Nullable<short> cpr_cfgpropfimdia1 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia1p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia2 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia2p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia3 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia3p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia4 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia4p { get; set; }
        public Nullable<short> cpr_descppnper1 { get; set; }
        public Nullable<decimal> cpr_descppnper1p { get; set; }
        public Nullable<short> cpr_descppnper2 { get; set; }
        public Nullable<decimal> cpr_descppnper2p { get; set; }
        public Nullable<short> cpr_descppnper3 { get; set; }
        public Nullable<decimal> cpr_descppnper3p { get; set; }

        /// <summary>
        /// pro_tipo, ins_tipo and tax_tipo are all strings, so == among them or against literals is
        /// ordinal and case-sensitive.
        /// </summary>
        public string pro_tipo { get; set; }

        public string tax_descricao { get; set; }
        /// <summary>
        /// The tax_ flags are bool? with three states, so if (row.tax_multa) does not compile.
        /// row.tax_multa == true treats null as false, while row.tax_multa != false treats null as
        /// true.
        /// </summary>
        public Nullable<bool> tax_multa { get; set; }
        public Nullable<bool> tax_propinicio { get; set; }
        public Nullable<bool> tax_propfim { get; set; }
        public Nullable<bool> tax_suspensoes { get; set; }
        public Nullable<bool> tax_descfam { get; set; }
        public Nullable<bool> tax_descqt { get; set; }
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        public string tax_unidmedren { get; set; }
        public Nullable<bool> tax_acumulasessoes { get; set; }
        public Nullable<int> tax_diasvalidade { get; set; }
        public Nullable<int> tax_ndias { get; set; }
        public Nullable<bool> tax_renovacao { get; set; }
        public Nullable<bool> tax_renaut { get; set; }
        public Nullable<System.Guid> tax_renovapara { get; set; }
        public Nullable<decimal> tax_quant { get; set; }
        public Nullable<decimal> tax_preco { get; set; }
        public Nullable<int> tax_ivacod { get; set; }
        public Nullable<decimal> tax_perciva { get; set; }
        public Nullable<int> tax_pontosins { get; set; }
        public Nullable<int> tax_pontosper { get; set; }
        public Nullable<int> tax_pontosren { get; set; }
        public string tax_protemp { get; set; }
        /// <summary>
        /// Arithmetic on the short? members is lifted to int?, so row.tax_nXpsemana +
        /// row.tax_nXpmes gives an int?. Storing the sum back into a short? needs an explicit cast.
        /// </summary>
        public Nullable<short> tax_nXpsemanahor { get; set; }
        public Nullable<short> tax_nXpsemana { get; set; }
        public Nullable<short> tax_nXpmes { get; set; }
        public Nullable<System.Guid> tax_promid { get; set; }
        public Nullable<System.DateTime> tax_prominicio { get; set; }
        public Nullable<System.DateTime> tax_promtermino { get; set; }
        public Nullable<bool> tax_terceiro { get; set; }
        public Nullable<bool> tax_fixos { get; set; }
        /// <summary>
        /// tax_per01 through tax_per12 each open a group of six members sharing a two-digit suffix
        /// (per, val, qtpost and valpost as decimal?, fixo as short?, des as string), twelve groups
        /// in all. The suffix is zero-padded, unlike the single digits of the ins_ and cpr_ groups.
        /// A property name built from a number therefore needs the D2 format, so 7 becomes
        /// tax_per07.
        /// </summary>
        public Nullable<decimal> tax_per01 { get; set; }
        public Nullable<decimal> tax_val01 { get; set; }
        public Nullable<decimal> tax_qtpost01 { get; set; }
        public Nullable<decimal> tax_valpost01 { get; set; }
        public Nullable<short> tax_fixo01 { get; set; }
        public string tax_des01 { get; set; }
        public Nullable<decimal> tax_per02 { get; set; }
        public Nullable<decimal> tax_val02 { get; set; }
        public Nullable<decimal> tax_qtpost02 { get; set; }
        public Nullable<decimal> tax_valpost02 { get; set; }
        public Nullable<short> tax_fixo02 { get; set; }
        public string tax_des02 { get; set; }
        public Nullable<decimal> tax_per03 { get; set; }
        public Nullable<decimal> tax_val03 { get; set; }
        public Nullable<decimal> tax_qtpost03 { get; set; }
        public Nullable<decimal> tax_valpost03 { get; set; }
        public Nullable<short> tax_fixo03 { get; set; }
        public string tax_des03 { get; set; }
        public Nullable<decimal> tax_per04 { get; set; }
        public Nullable<decimal> tax_val04 { get; set; }
        public Nullable<decimal> tax_qtpost04 { get; set; }
        public Nullable<decimal> tax_valpost04 { get; set; }
        public Nullable<short> tax_fixo04 { get; set; }
        public string tax_des04 { get; set; }
        public Nullable<decimal> tax_per05 { get; set; }
        public Nullable<decimal> tax_val05 { get; set; }
        public Nullable<decimal> tax_qtpost05 { get; set; }
        public Nullable<decimal> tax_valpost05 { get; set; }
        public Nullable<short> tax_fixo05 { get; set; }
        public string tax_des05 { get; set; }
        public Nullable<decimal> tax_per06 { get; set; }
        public Nullable<decimal> tax_val06 { get; set; }
        public Nullable<decimal> tax_qtpost06 { get; set; }
        public Nullable<decimal> tax_valpost06 { get; set; }
        public Nullable<short> tax_fixo06 { get; set; }
        public string tax_des06 { get; set; }
        public Nullable<decimal> tax_per07 { get; set; }
        public Nullable<decimal> tax_val07 { get; set; }
        public Nullable<decimal> tax_qtpost07 { get; set; }
        public Nullable<decimal> tax_valpost07 { get; set; }
        public Nullable<short> tax_fixo07 { get; set; }
        public string tax_des07 { get; set; }
        public Nullable<decimal> tax_per08 { get; set; }
        public Nullable<decimal> tax_val08 { get; set; }
        public Nullable<decimal> tax_qtpost08 { get; set; }
        public Nullable<decimal> tax_valpost08 { get; set; }
        public Nullable<short> tax_fixo08 { get; set; }
        public string tax_des08 { get; set; }
        public Nullable<decimal> tax_per09 { get; set; }
        public Nullable<decimal> tax_val09 { get; set; }
        public Nullable<decimal> tax_qtpost09 { get; set; }
        public Nullable<decimal> tax_valpost09 { get; set; }
        public Nullable<short> tax_fixo09 { get; set; }
        public string tax_des09 { get; set; }
        public Nullable<decimal> tax_per10 { get; set; }
        public Nullable<decimal> tax_val10 { get; set; }
        public Nullable<decimal> tax_qtpost10 { get; set; }
        public Nullable<decimal> tax_valpost10 { get; set; }
        public Nullable<short> tax_fixo10 { get; set; }
        public string tax_des10 { get; set; }
        public Nullable<decimal> tax_per11 { get; set; }
        public Nullable<decimal> tax_val11 { get; set; }
        public Nullable<decimal> tax_qtpost11 { get; set; }
        public Nullable<decimal> tax_valpost11 { get; set; }
        public Nullable<short> tax_fixo11 { get; set; }
        public string tax_des11 { get; set; }
        public Nullable<decimal> tax_per12 { get; set; }
        public Nullable<decimal> tax_val12 { get; set; }
        public Nullable<decimal> tax_qtpost12 { get; set; }
        public Nullable<decimal> tax_valpost12 { get; set; }
        public Nullable<short> tax_fixo12 { get; set; }
        public string tax_des12 { get; set; }
        public Nullable<bool> tax_cobra13mes { get; set; }
        public Nullable<decimal> tax_valor13mes { get; set; }
        public Nullable<short> tax_sem13apartirde { get; set; }
        /// <summary>
        /// Math.Max and Math.Min have no Nullable overloads, so these decimal? members must be
        /// unwrapped first, as in Math.Max(x, row.tax_ulvalorminimo ?? 0).
        /// </summary>
        public Nullable<decimal> tax_ulvalorminimo { get; set; }
        public Nullable<decimal> tax_ulvalorinc { get; set; }
        public Nullable<decimal> tax_ulconsumomin { get; set; }
        public string tax_unidut { get; set; }

        public Nullable<bool> cen_descacumulaveis { get; set; }
        public string cen_descforma { get; set; }
        public Nullable<bool> cen_cfgmulta { get; set; }
        public string cen_cfgmultatipo { get; set; }
        public string cen_cfgmultaforma { get; set; }
        /// <summary>
        /// cen_cfgmultavp1 to 5 give five decimal? values, but cen_cfgmultadia1 to 4 give four
        /// short? days plus the unnumbered cen_cfgmultadia. Code pairing a value with a day by
        /// index cannot assume one of each.
        /// </summary>
        public Nullable<decimal> cen_cfgmultavp1 { get; set; }
        public Nullable<decimal> cen_cfgmultavp2 { get; set; }
        public Nullable<decimal> cen_cfgmultavp3 { get; set; }
        public Nullable<decimal> cen_cfgmultavp4 { get; set; }
        public Nullable<decimal> cen_cfgmultavp5 { get; set; }
        public Nullable<short> cen_cfgmultadia { get; set; }
        public Nullable<short> cen_cfgmultadia1 { get; set; }
        public Nullable<short> cen_cfgmultadia2 { get; set; }
        public Nullable<short> cen_cfgmultadia3 { get; set; }
        public Nullable<short> cen_cfgmultadia4 { get; set; }
        public string cen_cfgmultaQUOforma { get; set; }
        public Nullable<decimal> cen_cfgmultaQUOvp { get; set; }
        public Nullable<short> cen_cfgmultaQUOdia { get; set; }
        public Nullable<bool> cen_cfgmultaadiar { get; set; }

        /// <summary>
        /// NLINHA is the only non-nullable member, so sorting or keying rows on it never meets a
        /// null. An unassigned instance reads 0.
        /// </summary>
        public int NLINHA { get; set; }
        public Nullable<System.DateTime> INICIODIVIDA { get; set; }
        public Nullable<System.DateTime> TERMINODIVIDA { get; set; }
        /// <summary>
        /// QUANTIDADEDIVIDA is double?, while the other quantities and prices here are decimal?. C#
        /// has no implicit conversion between the two, so (decimal?)row.QUANTIDADEDIVIDA *
        /// row.UNITARIOCOMDESCONTO needs the cast. A value such as 0.1 is not held exactly in a
        /// double.
        /// </summary>
        public Nullable<double> QUANTIDADEDIVIDA { get; set; }
        /// <summary>
        /// Nothing links DESCONTOUNITARIO and UNITARIOCOMDESCONTO: both are plain settable values,
        /// so changing one leaves the other as it was.
        /// </summary>
        public Nullable<decimal> DESCONTOUNITARIO { get; set; }
        public Nullable<decimal> UNITARIOCOMDESCONTO { get; set; }
        public Nullable<bool> OBRIGATORIO { get; set; }
        public Nullable<bool> EMULTA { get; set; }
        public Nullable<bool> E13 { get; set; }
        public Nullable<bool> FIMINSCRICAO { get; set; }
        public Nullable<bool> PARARENOVAR { get; set; }
        public Nullable<bool> EXISTENABD { get; set; }
        /// <summary>
        /// Enumerable.Sum over a sequence of VALOREMDIVIDA skips nulls. It returns 0, not null, for
        /// an empty or all-null sequence.
        /// </summary>
        public Nullable<decimal> VALOREMDIVIDA { get; set; }
        public Nullable<System.DateTime> ACOBRAREM { get; set; }
        public string DESCRICAOPOSTERIORES { get; set; }
        /// <summary>
        /// ins_pacid and ins_bilid carry the ins_ prefix but are declared after the upper-case
        /// block. Both are int? and read null when unset.
        /// </summary>
        public Nullable<int> ins_pacid { get; set; }
        public Nullable<int> ins_bilid { get; set; }
    }
}
