/*
 * Carries one wide, flat record that puts client fields (client_, ent_ and ind_) beside ins_,
 * tax_, cpr_, cen_, mbs_, epo_, pro_ and other prefixed fields in a single object. Unlike the
 * Users family it has no constructor and no navigation properties, so every value arrives as a
 * plain settable property. Repeated settings are laid out as fixed numbered slots rather than
 * collections, so code that walks them must visit each numbered property in turn. Most value-type
 * fields are nullable; the few that are not read as zero, false or Guid.Empty when unset.
 */
using System;

namespace ESPORT.DataModel
{
    /// <summary>
    /// No member is named Id or carries a key attribute; client_id and ins_id are the only
    /// non-nullable Guids in the class.
    /// </summary>
    public class v_ClientDebts
    {
        /// <summary>
        /// client_type is a free string that nothing here limits to fixed values, and both the ent_
        /// and ind_ fields below exist on every instance whatever it holds, so each of them can be
        /// null.
        /// </summary>
        public string client_type { get; set; }
        /// <summary>
        /// Non-nullable, so an instance built without setting it carries Guid.Empty rather than
        /// null.
        /// </summary>
        public System.Guid client_id { get; set; }
        public string ent_nome { get; set; }
        public string ent_sigla { get; set; }
        public string ent_pais { get; set; }
        public string ent_ncont { get; set; }
        public string refmb { get; set; }
        public string refmbul { get; set; }
        public string ind_nome { get; set; }
        public string ind_nomecartao { get; set; }
        public string ind_pais { get; set; }
        public string ind_ncont { get; set; }
        /// <summary>
        /// ind_socion is a nullable int and ind_sociol a string; the class does not tie the two
        /// together.
        /// </summary>
        public Nullable<int> ind_socion { get; set; }
        public string ind_sociol { get; set; }
        public string Tabela { get; set; }
        /// <summary>
        /// ins_id is non-nullable while every other ins_ Guid below is nullable, so those may be
        /// absent on any instance.
        /// </summary>
        public System.Guid ins_id { get; set; }
        public Nullable<System.Guid> ins_indid { get; set; }
        public Nullable<System.Guid> ins_entid { get; set; }
        public Nullable<System.Guid> ins_cprid { get; set; }
        public Nullable<System.Guid> ins_txpid { get; set; }
        public Nullable<System.Guid> ins_prmid { get; set; }
        public string ins_tipo { get; set; }
        public Nullable<System.DateTime> ins_inicio { get; set; }
        public Nullable<System.DateTime> ins_termino { get; set; }
        /// <summary>
        /// ins_preco and ins_quant are nullable decimals; C# lifted arithmetic on them gives null
        /// when either side is null, for example 10.00m * null is null, not 0.
        /// </summary>
        public Nullable<decimal> ins_preco { get; set; }
        public Nullable<decimal> ins_quant { get; set; }
        /// <summary>
        /// ins_descod with ins_desperc and ins_desfamcod with ins_desfamperc each pair a nullable
        /// int with a nullable decimal.
        /// </summary>
        public Nullable<int> ins_descod { get; set; }
        public Nullable<decimal> ins_desperc { get; set; }
        public Nullable<int> ins_desfamcod { get; set; }
        public Nullable<decimal> ins_desfamperc { get; set; }
        /// <summary>
        /// ins_desprocodN, ins_desproperN, ins_despronperN and ins_despropon N repeat for N from 1
        /// to 6, giving six slots of four fields (int, decimal, short, int); fields with the same
        /// number belong together, any slot can be empty while a later one is filled, and adding a
        /// seventh slot means adding all four properties.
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
        /// ins_ivacod and ins_ivaperc form an int and decimal pair with the same shape as
        /// tax_ivacod and tax_perciva further down.
        /// </summary>
        public Nullable<int> ins_ivacod { get; set; }
        public Nullable<decimal> ins_ivaperc { get; set; }
        /// <summary>
        /// The only non-nullable decimal in the class, so it reads 0 when never set and an unset
        /// value cannot be told apart from a real zero.
        /// </summary>
        public decimal ins_japago { get; set; }
        public Nullable<decimal> ins_qtacumulada { get; set; }
        public Nullable<decimal> ins_qtconsumida { get; set; }
        public Nullable<System.DateTime> ins_dataultdeb { get; set; }
        public Nullable<System.Guid> ins_ptindid { get; set; }
        public Nullable<System.DateTime> ins_ultvisita { get; set; }
        public Nullable<System.Guid> ins_respindid { get; set; }
        public Nullable<System.Guid> ins_respentid { get; set; }
        public Nullable<System.Guid> ins_refid { get; set; }
        public Nullable<int> ins_tsusid { get; set; }
        /// <summary>
        /// Non-nullable int, unlike the neighbouring ins_doc fields, which are two strings and a
        /// nullable int.
        /// </summary>
        public int ins_docempid { get; set; }
        public Nullable<bool> inu_rverde { get; set; }
        public string ins_doccentro { get; set; }
        public string ins_doccodtd { get; set; }
        public Nullable<int> ins_docnumero { get; set; }
        public Nullable<decimal> ins_nperiodos { get; set; }
        public Nullable<int> ins_npagam { get; set; }
        /// <summary>
        /// ins_pago and ins_jarenovou are nullable shorts, while ins_jacancelou below is a nullable
        /// bool; each must be read with its own type.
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
        public string ins_refmb { get; set; }
        public Nullable<System.Guid> ins_susinsid { get; set; }
        public Nullable<System.DateTime> ins_dtinsert { get; set; }
        /// <summary>
        /// The tax_ flags are nullable bools, so each has a null state besides true and false.
        /// </summary>
        public string tax_descricao { get; set; }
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
        public Nullable<bool> tax_acumsessoesren { get; set; }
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
        /// tax_nXpsemanahor, tax_nXpsemana and tax_nXpmes are three independent nullable shorts.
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
        /// tax_perNN, tax_valNN, tax_qtpostNN, tax_valpostNN, tax_fixoNN and tax_desNN repeat for
        /// NN from 01 to 12, giving twelve slots of six fields; the two-digit suffix must match
        /// exactly when building a property name, for example slot 3 is tax_per03, not tax_per3.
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
        /// <summary>
        /// tax_ulvalorminimo, tax_ulvalorinc and tax_ulconsumomin are three separate nullable
        /// decimals.
        /// </summary>
        public Nullable<decimal> tax_ulvalorminimo { get; set; }
        public Nullable<decimal> tax_ulvalorinc { get; set; }
        public Nullable<decimal> tax_ulconsumomin { get; set; }
        public string tax_unidut { get; set; }
        public string tax_epoespecial { get; set; }
        /// <summary>
        /// tax_cobra13mes, tax_valor13mes and tax_sem13apartirde are a nullable bool, decimal and
        /// short, each set on its own.
        /// </summary>
        public Nullable<bool> tax_cobra13mes { get; set; }
        public Nullable<decimal> tax_valor13mes { get; set; }
        public Nullable<short> tax_sem13apartirde { get; set; }
        public Nullable<short> ins_sddemissao { get; set; }
        public Nullable<int> tax_tolantren { get; set; }
        public Nullable<int> tax_tolpostren { get; set; }
        public Nullable<System.DateTime> tax_inicio { get; set; }
        public Nullable<System.DateTime> tax_termino { get; set; }
        public Nullable<System.Guid> apj_insidold { get; set; }
        public Nullable<System.DateTime> epo_inicio { get; set; }
        public Nullable<System.DateTime> epo_termino { get; set; }
        /// <summary>
        /// Typed as int rather than bool despite its IsValid prefix, so checks must compare against
        /// a number; the class sets no range.
        /// </summary>
        public int IsValid_ind_refmb { get; set; }
        public string cenidreceita { get; set; }
        /// <summary>
        /// Non-nullable bool, so it reads false when unset and cannot show an unknown state.
        /// </summary>
        public bool emp_bloqueado { get; set; }
        public Nullable<int> exc1 { get; set; }
        public Nullable<int> exc2 { get; set; }
        public Nullable<int> exc3 { get; set; }
        public string mbs_mandatetype { get; set; }
        public string mbs_mandateid { get; set; }
        /// <summary>
        /// cpr_cfgpropinicio and cpr_cfgpropfim each head a group of a nullable bool, a forma
        /// string and four numbered day slots, each slot a short diaN followed by a decimal of the
        /// same name plus p; the start and end groups mirror each other member for member.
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
        /// <summary>
        /// cpr_descppnperN with cpr_descppnperNp repeat for N from 1 to 3, each a short followed by
        /// a decimal.
        /// </summary>
        public Nullable<short> cpr_descppnper1 { get; set; }
        public Nullable<decimal> cpr_descppnper1p { get; set; }
        public Nullable<short> cpr_descppnper2 { get; set; }
        public Nullable<decimal> cpr_descppnper2p { get; set; }
        public Nullable<short> cpr_descppnper3 { get; set; }
        public Nullable<decimal> cpr_descppnper3p { get; set; }
        public string cpr_cenid { get; set; }
        public Nullable<bool> cen_descacumulaveis { get; set; }
        public string cen_descforma { get; set; }
        public Nullable<bool> cen_cfgmulta { get; set; }
        public string cen_cfgmultatipo { get; set; }
        public string cen_cfgmultaforma { get; set; }
        /// <summary>
        /// cen_cfgmultavp1 to vp5 are five decimals, while the day values are an unnumbered
        /// cen_cfgmultadia plus dia1 to dia4, so the two series do not line up one to one by
        /// number.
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
        /// <summary>
        /// The QUO trio has the same shape as the unnumbered cen_cfgmulta fields: a forma string, a
        /// decimal and a short day.
        /// </summary>
        public string cen_cfgmultaQUOforma { get; set; }
        public Nullable<decimal> cen_cfgmultaQUOvp { get; set; }
        public Nullable<short> cen_cfgmultaQUOdia { get; set; }
        public Nullable<bool> cen_cfgmultaadiar { get; set; }
        /// <summary>
        /// Non-nullable bool, unlike the nullable cen_ flags above, so it defaults to false.
        /// </summary>
        public bool cen_enviardocsmb { get; set; }
        /// <summary>
        /// pro_tipo is a free string and pro_id a nullable Guid, so either may be absent.
        /// </summary>
        public string pro_tipo { get; set; }
        public Nullable<System.Guid> pro_id { get; set; }
    }
}
