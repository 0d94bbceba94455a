/*
 * Declares data-only classes, each a flat set of public auto-properties with no methods,
 * constructors, validation or shared state. Values only move in and out through the property
 * getters and setters, and no order of calls is required. Most value-type properties are wrapped
 * in Nullable, so a missing value stays null. The few plain bool, int and Guid properties read
 * their type's default when never set. Every class except the first is partial, so other
 * declarations in the same namespace and assembly may add members to it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.DataModel
{
    /// <summary>
    /// Unlike every other class in this namespace here, this one is not declared partial, so all of
    /// its members must live in this single declaration. Every property is either a string or a
    /// Nullable value type, so a freshly constructed instance holds nothing but nulls.
    /// </summary>
    public class spo_selectProfissionalHorariosCheckin_Result
    {
        public Nullable<System.Guid> TMP_ID { get; set; }
        public Nullable<System.Guid> TMP_HOMID { get; set; }
        public string TMP_HOMDESCRICAO { get; set; }
        /// <summary>
        /// This is Nullable&lt;int&gt;, while the similarly named PRO_NIVELHIERARQUIA in other
        /// classes here is Nullable&lt;short&gt;. Copying from there into here is implicit, but
        /// copying from here into there needs an explicit cast. That cast wraps out-of-range values
        /// in an unchecked context, so 40000 would become -25536.
        /// </summary>
        public Nullable<int> TMP_PRONIVELHIERARQUIA { get; set; }
        public Nullable<System.Guid> TMP_PROHIERARQUIA { get; set; }
        public Nullable<System.Guid> TMP_PROID { get; set; }
        public string TMP_PRONOME { get; set; }
        public string TMP_CENDESCRICAO { get; set; }
        public Nullable<bool> TMP_APAGA { get; set; }
        /// <summary>
        /// TMP_DAHORA and TMP_AHORA are stored as plain strings, so any comparison or arithmetic on
        /// them needs parsing first. Comparing them as strings follows character order, not numeric
        /// value, so "9" sorts after "10".
        /// </summary>
        public string TMP_DAHORA { get; set; }
        public string TMP_AHORA { get; set; }
        public Nullable<System.Guid> TMP_PROLOGO { get; set; }
        public Nullable<int> TMP_DURACAOMEDIA { get; set; }
        public Nullable<System.Guid> TMP_CPRID { get; set; }
        public Nullable<System.Guid> TMP_HODID { get; set; }
        public Nullable<System.Guid> TMP_HODHODID { get; set; }
        public Nullable<bool> TMP_MARCADO { get; set; }
        /// <summary>
        /// A short holds only -32768 to 32767, so assigning an int count here needs an explicit
        /// cast and is exposed to the same wrap-around.
        /// </summary>
        public Nullable<short> TMP_NTECNICOSMARCADOS { get; set; }
        public Nullable<System.Guid> TMP_MARCADOPROFID { get; set; }
        public string TMP_MARCADOPROFNOME { get; set; }
        public string TMP_MARCADOPROFNOMECAR { get; set; }
        public Nullable<bool> TMP_PROCAFD { get; set; }
        /// <summary>
        /// TMP_CERTIFICADO is an int? rather than a bool?, so it can carry more than two non-null
        /// states.
        /// </summary>
        public Nullable<int> TMP_CERTIFICADO { get; set; }
        public Nullable<System.Guid> TMP_PROFID { get; set; }
        public Nullable<System.Guid> TMP_PROFIDSUBSTITUIDO { get; set; }
    }

    public partial class spo_selectProjectosHierarquiaAbaixoSemCentro_Result
    {
        /// <summary>
        /// PRO_ID is a plain Guid and cannot hold null, while every other value-type property in
        /// this class is nullable.
        /// </summary>
        public System.Guid PRO_ID { get; set; }
        public string PRO_NOME { get; set; }
        public string PRO_TIPO { get; set; }
        public Nullable<short> PRO_NIVELHIERARQUIA { get; set; }
        public Nullable<System.Guid> PRO_HIERARQUIA { get; set; }
        public Nullable<System.Guid> PRO_LOGO { get; set; }
        /// <summary>
        /// PRO_TOLANT and PRO_TOLDEP are int?, so null and 0 stay distinct, and code reading them
        /// must decide how a null is treated before doing arithmetic.
        /// </summary>
        public Nullable<int> PRO_TOLANT { get; set; }
        public Nullable<int> PRO_TOLDEP { get; set; }
    }

    public partial class spo_selectProjectosSub_Result
    {
        /// <summary>
        /// The names in this class are lower case. C# is case-sensitive, so pro_id here and PRO_ID
        /// in other classes are unrelated identifiers, and copying between them has to be written
        /// out member by member.
        /// </summary>
        public string parente { get; set; }
        public Nullable<System.Guid> pro_id { get; set; }
        public string pro_nome { get; set; }
        public string pro_sigla { get; set; }
        public string pro_objectivos { get; set; }
        public string pro_link { get; set; }
        /// <summary>
        /// As a bool?, tem_subprojectos has three states: true, false and null. An if test needs ==
        /// true or GetValueOrDefault, which turns null into false.
        /// </summary>
        public Nullable<bool> tem_subprojectos { get; set; }
        public Nullable<System.Guid> pro_logo { get; set; }
        public Nullable<System.Guid> pro_anexo { get; set; }
    }

    public partial class spo_selectProjetoCentroTaxas_Result
    {
        /// <summary>
        /// tax_id, tax_status and tax_pt are plain value types. An unset tax_status or tax_pt reads
        /// false, so a row that never had the value assigned can't be told apart from one where it
        /// was false.
        /// </summary>
        public System.Guid tax_id { get; set; }
        public string tax_descricao { get; set; }
        public bool tax_status { get; set; }
        public Nullable<System.Guid> tax_cprid { get; set; }
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        /// <summary>
        /// tax_quant and tax_preco are decimal?, which keeps base-10 amounts exact, unlike double.
        /// For example, 3 × 12.50 gives exactly 37.50. Multiplying two decimal? values yields null
        /// if either is null.
        /// </summary>
        public Nullable<decimal> tax_quant { get; set; }
        public Nullable<decimal> tax_preco { get; set; }
        public string tax_unidut { get; set; }
        public bool tax_pt { get; set; }
        /// <summary>
        /// These four count fields are Nullable&lt;short&gt;, the same type as the same-named
        /// fields in the other tax classes here, so values copy across without casts.
        /// </summary>
        public Nullable<short> tax_nXpsemana { get; set; }
        public Nullable<short> tax_nXpinscricao { get; set; }
        public Nullable<short> tax_nXpmes { get; set; }
        public Nullable<short> tax_nXpsemanahor { get; set; }
        public string tax_segmentos { get; set; }
        public Nullable<int> tax_ninscritos { get; set; }
        /// <summary>
        /// As a DateTime?, an absent tax_dtmodified stays null instead of being confused with
        /// DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> tax_dtmodified { get; set; }
        public Nullable<short> tax_tipoutilizacao { get; set; }
        public Nullable<bool> tax_terminada { get; set; }
    }

    public partial class spo_selectUserCentrosTipoProjetoTaxas_Result
    {
        public System.Guid tax_id { get; set; }
        public string tax_descricao { get; set; }
        /// <summary>
        /// tax_status is bool? here but a plain bool in spo_selectProjetoCentroTaxas_Result.
        /// Copying from here into there needs GetValueOrDefault or a null check, and
        /// GetValueOrDefault maps null to false.
        /// </summary>
        public Nullable<bool> tax_status { get; set; }
        public Nullable<System.Guid> tax_cprid { get; set; }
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
        /// <summary>
        /// tax_ivacod is a plain int here but an int? in spo_WS_selectProjectoTaxas_Result. An
        /// unset value reads 0 here, and copying from there into here needs a null check.
        /// </summary>
        public int tax_ivacod { get; set; }
        public Nullable<decimal> tax_perciva { get; set; }
        public Nullable<int> tax_pontosins { get; set; }
        public Nullable<int> tax_pontosper { get; set; }
        public Nullable<int> tax_pontosren { get; set; }
        public Nullable<short> tax_nXpsemanahor { get; set; }
        public Nullable<short> tax_nXpsemana { get; set; }
        public Nullable<short> tax_nXpmes { get; set; }
        public Nullable<System.Guid> tax_promid { get; set; }
        public Nullable<System.DateTime> tax_prominicio { get; set; }
        public Nullable<System.DateTime> tax_promtermino { get; set; }
        public Nullable<bool> tax_fixos { get; set; }
        /// <summary>
        /// Twelve groups follow, suffixed 01 to 12, each with the same six members in the same
        /// order: tax_perNN, tax_valNN, tax_qtpostNN and tax_valpostNN as decimal?, tax_fixoNN as
        /// short?, and tax_desNN as string. They are separate properties rather than a collection,
        /// so code that walks all twelve must name each one or use reflection. Any change to one
        /// group's shape has to be repeated in all twelve to keep them uniform.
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
        /// pro_tipo is a string placed among the tax_ members. It shares its name with PRO_TIPO in
        /// spo_selectProjectosHierarquiaAbaixoSemCentro_Result only up to letter case.
        /// </summary>
        public string pro_tipo { get; set; }
        /// <summary>
        /// These four flags are plain bools, so each reads false until set and can never carry a
        /// null.
        /// </summary>
        public bool tax_selfservice { get; set; }
        public bool tax_vending { get; set; }
        public bool tax_atribuirident { get; set; }
        public bool tax_bilgrupo { get; set; }
        public string tax_teclavenda { get; set; }
        /// <summary>
        /// bev_id, tho_id, bev_lotmaximavenda and rec_lotacao are non-nullable. A null from
        /// whatever fills this class cannot be stored in them without substituting a value, and an
        /// unset int reads 0.
        /// </summary>
        public System.Guid bev_id { get; set; }
        public System.Guid tho_id { get; set; }
        public int bev_lotmaximavenda { get; set; }
        public int rec_lotacao { get; set; }
        public Nullable<System.DateTime> tax_inicio { get; set; }
        public Nullable<System.DateTime> tax_termino { get; set; }
        public string tax_epoespecial { get; set; }
        /// <summary>
        /// bev_tmaid is int?, unlike the plain int bev_lotmaximavenda above, so only this one can
        /// record that no value exists.
        /// </summary>
        public Nullable<int> bev_tmaid { get; set; }
        public Nullable<System.DateTime> tax_dtmodified { get; set; }
        /// <summary>
        /// tax_opmodified is a plain Guid while tax_dtmodified beside it is nullable, so the pair
        /// cannot mark absence with nulls on both sides.
        /// </summary>
        public System.Guid tax_opmodified { get; set; }
    }

    public partial class spo_updateCntDocumento_Result
    {
        /// <summary>
        /// Reading RESULT.Value throws InvalidOperationException when it is null, so callers check
        /// HasValue or use GetValueOrDefault first. A null RESULT is distinct from every numeric
        /// result.
        /// </summary>
        public Nullable<int> RESULT { get; set; }
    }

    public partial class spo_updateInscricaoRenovacao_Result
    {
        /// <summary>
        /// All three members are nullable and independent, so a non-null ESTADO does not guarantee
        /// that HOM_ID or HOM_DESCRICAO is set.
        /// </summary>
        public Nullable<int> ESTADO { get; set; }
        public Nullable<System.Guid> HOM_ID { get; set; }
        public string HOM_DESCRICAO { get; set; }
    }

    public partial class spo_WS_selectCentrosProjectosTaxas_Result
    {
        /// <summary>
        /// id and parentId are Guid? here, but strings in spo_WS_selectProjectos_Result. Moving
        /// values between the two needs ToString in one direction and Guid.Parse or Guid.TryParse
        /// in the other.
        /// </summary>
        public Nullable<System.Guid> id { get; set; }
        public Nullable<System.Guid> parentId { get; set; }
        public string PARENT_DESCRICAO { get; set; }
        public string DESCRICAO { get; set; }
        public Nullable<int> HIERARCHY { get; set; }
        /// <summary>
        /// CEN_ID is a string, not a Guid, as are CEN_ID, cen_id, CPR_CENID and REC_CENID in every
        /// other class here that has one. String comparison is ordinal and case-sensitive unless a
        /// comparer is given.
        /// </summary>
        public string CEN_ID { get; set; }
        public Nullable<decimal> TAX_PRECO { get; set; }
        public string TAX_REGRAS { get; set; }
        /// <summary>
        /// TAX_IDADEMIN and TAX_IDADEMAX are independent int? values. Nothing here keeps the
        /// minimum at or below the maximum, so that rule, if needed, is enforced where they are set
        /// or read.
        /// </summary>
        public Nullable<int> TAX_IDADEMIN { get; set; }
        public Nullable<int> TAX_IDADEMAX { get; set; }
        public string LINK { get; set; }
        public Nullable<bool> PODEMARCAR { get; set; }
    }

    public partial class spo_WS_selectCentros_Result
    {
        public string CEN_ID { get; set; }
        public string CEN_DESCRICAO { get; set; }
        public string CEN_SIGLA { get; set; }
        /// <summary>
        /// CEN_LATITUDE and CEN_LONGITUDE are decimal?, so the digits given are kept exactly and
        /// either may be null on its own.
        /// </summary>
        public Nullable<decimal> CEN_LATITUDE { get; set; }
        public Nullable<decimal> CEN_LONGITUDE { get; set; }
        /// <summary>
        /// These three nullable DateTime members are not ordered against each other by this class.
        /// </summary>
        public Nullable<System.DateTime> CEN_ABERTURA { get; set; }
        public Nullable<System.DateTime> CEN_ESPORT { get; set; }
        public Nullable<System.DateTime> CEN_ENCERRA { get; set; }
        public string CEN_MORADA1 { get; set; }
        public string CEN_MORADA2 { get; set; }
        public string CEN_CODPOSTAL { get; set; }
        /// <summary>
        /// These strings are accepted as given: the class carries no DataAnnotations attributes and
        /// no checks, so any format rule must be applied elsewhere.
        /// </summary>
        public string CEN_EMAIL { get; set; }
        public string CEN_EMAIL1 { get; set; }
        public string CEN_TELEFONE1 { get; set; }
        public string CEN_TELEFONE2 { get; set; }
        public string CEN_WEBSITE { get; set; }
        public string CEN_OBS { get; set; }
        public string cp_localidade { get; set; }
    }

    public partial class spo_WS_selectIndividuoHorariosCheckin_Result
    {
        public string CEN_ID { get; set; }
        public Nullable<System.Guid> INS_ID { get; set; }
        /// <summary>
        /// INS_SESSOES_DISPONIVEIS is decimal? rather than an integer type, so it can hold
        /// fractional amounts such as 2.5.
        /// </summary>
        public Nullable<decimal> INS_SESSOES_DISPONIVEIS { get; set; }
        public Nullable<System.DateTime> INS_SESSOES_VALIDADATA { get; set; }
        public Nullable<System.Guid> CPR_ID { get; set; }
        public Nullable<System.Guid> PRO_ID { get; set; }
        public string PRO_NOME { get; set; }
        public Nullable<System.Guid> PRO_LOGO { get; set; }
        public Nullable<System.Guid> TAX_ID { get; set; }
        /// <summary>
        /// TAX_PT and TAX_ABATECHECKIN are bool? here, while tax_pt is a plain bool in
        /// spo_selectProjetoCentroTaxas_Result.
        /// </summary>
        public Nullable<bool> TAX_PT { get; set; }
        public Nullable<bool> TAX_ABATECHECKIN { get; set; }
        public string TAX_TIPO { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string TAX_UNIDUT { get; set; }
        public Nullable<System.Guid> HOR_ID { get; set; }
        public Nullable<System.Guid> HOD_ID { get; set; }
        public string HOR_NOME { get; set; }
        /// <summary>
        /// HORAINI and HORAFIM are strings, like TMP_DAHORA and TMP_AHORA, and carry the same
        /// parsing and ordering concerns.
        /// </summary>
        public string HORAINI { get; set; }
        public string HORAFIM { get; set; }
        public Nullable<int> HOR_DURACAO_MEDIA { get; set; }
        public Nullable<int> HOR_LOTCHECKIN { get; set; }
        public Nullable<int> HOR_LOTACTUAL { get; set; }
        /// <summary>
        /// HOR_UL and HOR_UL_VALOR are independently nullable, so a value can be present in either
        /// without the other.
        /// </summary>
        public Nullable<bool> HOR_UL { get; set; }
        public Nullable<decimal> HOR_UL_VALOR { get; set; }
        public Nullable<System.Guid> HOR_PROFID { get; set; }
        public string HOR_PROFNOME { get; set; }
    }

    public partial class spo_WS_selectProjectos_Result
    {
        /// <summary>
        /// id, PAI and parentId are strings here, whereas id and parentId are Guid? in the
        /// tree-shaped classes spo_WS_selectCentrosProjectosTaxas_Result and
        /// spo_WS_selectRecintosCentros_Result.
        /// </summary>
        public string id { get; set; }
        public string PAI { get; set; }
        public string parentId { get; set; }
        public string CEN_ID { get; set; }
        public string CEN_DESCRICAO { get; set; }
        public Nullable<System.Guid> PRO_ID { get; set; }
        /// <summary>
        /// CPR_ID is a plain Guid while PRO_ID above it is Guid?, so only PRO_ID can be null in
        /// this class.
        /// </summary>
        public System.Guid CPR_ID { get; set; }
        public string PRO_NOME { get; set; }
        public string PRO_SIGLA { get; set; }
        public string PRO_COR { get; set; }
        public string PRO_OBJECTIVOS { get; set; }
        public string PRO_LINK { get; set; }
        public Nullable<System.Guid> PRO_LOGO { get; set; }
        public Nullable<System.Guid> PRO_ANEXO { get; set; }
        public Nullable<short> PRO_NIVELHIERARQUIA { get; set; }
        public Nullable<System.Guid> PRO_HIERARQUIA { get; set; }
        public Nullable<System.DateTime> CPR_INICIO { get; set; }
        public Nullable<System.DateTime> CPR_TERMINO { get; set; }
        public Nullable<bool> PRO_TEMHORARIOS { get; set; }
        public Nullable<bool> PRO_PODEINSCREVER { get; set; }
    }

    public partial class spo_WS_selectProjectoTaxas_Result
    {
        /// <summary>
        /// tax_id is Guid? here but a plain Guid in the other two tax classes, so copying it there
        /// needs a null check.
        /// </summary>
        public Nullable<System.Guid> tax_id { get; set; }
        public Nullable<int> tax_idsaft { get; set; }
        public string tax_descricao { get; set; }
        public Nullable<bool> tax_status { get; set; }
        public Nullable<bool> tax_obrigatoria { get; set; }
        public Nullable<bool> tax_seguro { get; set; }
        public Nullable<System.Guid> tax_cprid { get; set; }
        public Nullable<bool> tax_multa { get; set; }
        public Nullable<bool> tax_propinicio { get; set; }
        public Nullable<bool> tax_propfim { get; set; }
        public Nullable<bool> tax_suspensoes { get; set; }
        public Nullable<bool> tax_descfam { get; set; }
        public Nullable<bool> tax_descqt { get; set; }
        public Nullable<bool> tax_recprincipal { get; set; }
        public Nullable<System.DateTime> tax_inicio { get; set; }
        public Nullable<System.DateTime> tax_termino { get; set; }
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        public string tax_unidmedren { get; set; }
        public string tax_epoespecial { get; set; }
        public Nullable<bool> tax_acumulasessoes { get; set; }
        public Nullable<bool> tax_acumsessoesren { get; set; }
        public Nullable<int> tax_diasvalidade { get; set; }
        public Nullable<bool> tax_todoscentros { get; set; }
        public Nullable<int> tax_ndias { get; set; }
        public Nullable<bool> tax_renovacao { get; set; }
        public Nullable<bool> tax_renaut { get; set; }
        public Nullable<System.Guid> tax_renovapara { get; set; }
        public Nullable<decimal> tax_quant { get; set; }
        public Nullable<decimal> tax_preco { get; set; }
        /// <summary>
        /// tax_ivacod is int? here, while spo_selectUserCentrosTipoProjetoTaxas_Result has it as a
        /// plain int.
        /// </summary>
        public Nullable<int> tax_ivacod { get; set; }
        public Nullable<decimal> tax_perciva { get; set; }
        public Nullable<int> tax_duracao { get; set; }
        public Nullable<int> tax_pontosins { get; set; }
        public Nullable<int> tax_pontosper { get; set; }
        public Nullable<int> tax_pontosren { get; set; }
        public Nullable<int> tax_mp { get; set; }
        public string tax_unidut { get; set; }
        public Nullable<bool> tax_pt { get; set; }
        public Nullable<bool> tax_confirmapro { get; set; }
        public Nullable<bool> tax_cacifo { get; set; }
        /// <summary>
        /// tax_toalhas is a short?, limited to -32768 to 32767.
        /// </summary>
        public Nullable<short> tax_toalhas { get; set; }
        public Nullable<short> tax_nXpsemanahor { get; set; }
        public Nullable<short> tax_nXpsemana { get; set; }
        public Nullable<short> tax_nXpmes { get; set; }
        public Nullable<short> tax_nXpinscricao { get; set; }
        public Nullable<System.Guid> tax_promid { get; set; }
        public Nullable<System.DateTime> tax_prominicio { get; set; }
        public Nullable<System.DateTime> tax_promtermino { get; set; }
        public Nullable<bool> tax_abateul { get; set; }
        public Nullable<decimal> tax_ulvalorminimo { get; set; }
        public Nullable<decimal> tax_ulvalorinc { get; set; }
        public Nullable<decimal> tax_ulconsumomin { get; set; }
        public Nullable<System.Guid> tax_anexo { get; set; }
        public Nullable<System.Guid> tax_mincontrato { get; set; }
        public string tax_regras { get; set; }
        public Nullable<System.Guid> tax_opinsert { get; set; }
        public Nullable<System.DateTime> tax_dtinsert { get; set; }
        public Nullable<System.Guid> tax_opmodified { get; set; }
        public Nullable<System.DateTime> tax_dtmodified { get; set; }
        public Nullable<bool> tax_inscricao { get; set; }
        public Nullable<int> tax_tolant { get; set; }
        public Nullable<int> tax_tolpost { get; set; }
        public Nullable<int> tax_tolantren { get; set; }
        public Nullable<int> tax_tolpostren { get; set; }
        public Nullable<int> tax_idademin { get; set; }
        public Nullable<int> tax_idademax { get; set; }
        public string cen_id { get; set; }
        public Nullable<System.Guid> pro_id { get; set; }
        public string pro_nome { get; set; }
        /// <summary>
        /// These upper-case EPO_ members sit among lower-case ones. C# is case-sensitive, so each
        /// name must be matched exactly.
        /// </summary>
        public Nullable<bool> EPO_PROX_PODE { get; set; }
        public Nullable<System.DateTime> EPO_INICIO { get; set; }
        public Nullable<System.DateTime> EPOANT_TERMINO { get; set; }
        /// <summary>
        /// mp_id and tax_mp are both int? and are kept as separate properties, so nothing here ties
        /// their values together.
        /// </summary>
        public Nullable<int> mp_id { get; set; }
        public string mp_descricao { get; set; }
        public string mp_sigla { get; set; }
        public string mp_icone { get; set; }
        public string prm_descricao { get; set; }
        public string minuta_docu_nomeficheirocomextensao { get; set; }
    }

    public partial class spo_WS_selectRecintosCentros_Result
    {
        /// <summary>
        /// REC_ORDEM is the only non-nullable property in this class. It reads 0 when unset, so
        /// when sorting by it an unset row lands before any row with a positive value.
        /// </summary>
        public int REC_ORDEM { get; set; }
        public string CPR_CENID { get; set; }
        public Nullable<System.Guid> CPR_ID { get; set; }
        public Nullable<System.Guid> PRO_ID { get; set; }
        public Nullable<System.Guid> PRO_HIERARQUIA { get; set; }
        public string PRO_NOME { get; set; }
        /// <summary>
        /// id and parentId are Guid? here, matching spo_WS_selectCentrosProjectosTaxas_Result but
        /// not the string-typed pair in spo_WS_selectProjectos_Result.
        /// </summary>
        public Nullable<System.Guid> id { get; set; }
        public Nullable<System.Guid> REC_ID { get; set; }
        public string REC_NOME { get; set; }
        public Nullable<System.Guid> REC_INDFOTO { get; set; }
        public Nullable<System.Guid> REC_RECID { get; set; }
        public Nullable<System.Guid> parentId { get; set; }
        public Nullable<int> REC_LOTACAO { get; set; }
        /// <summary>
        /// REC_NIVEL is short?, the same type as PRO_NIVELHIERARQUIA elsewhere, not int?.
        /// </summary>
        public Nullable<short> REC_NIVEL { get; set; }
        public string REC_CENID { get; set; }
        public string REC_OBS { get; set; }
        public string LINK { get; set; }
        public Nullable<bool> PODEMARCAR { get; set; }
    }
}
