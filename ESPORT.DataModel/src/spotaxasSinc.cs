/*
 * Declares a flat class with the same scalar properties as spotaxas from tax_id through
 * tax_cntregmulta, each with the same name and type. It has no constructor logic, navigation
 * references, collections, enum helpers or metadata attribute. Because it carries no
 * relationships, an instance has nothing to initialize or load, and it holds ids where spotaxas
 * can hold related objects. The eleven columns that spotaxas declares after its navigation block,
 * tax_apagarem onward, are absent here, so those values do not survive a copy through this class.
 */
using System;

namespace ESPORT.DataModel
{
    /// <summary>
    /// Keep this list in step with spotaxas. A column added there needs an identical name and type
    /// here, or any name-based copy between the two leaves that column behind.
    /// </summary>
    public class spotaxasSinc
    {
        /// <summary>
        /// Each property starts at its type's default. Null applies to strings and nullables.
        /// tax_id, tax_idsaft, tax_ivacod, tax_opinsert and tax_opmodified are the only
        /// non-nullable ones, so an unset value in them looks like a real default.
        /// </summary>
        public System.Guid tax_id { get; set; }
        public int tax_idsaft { get; set; }
        public string tax_descricao { get; set; }
        /// <summary>
        /// The nullable flags keep three states here too, so a copy preserves null rather than
        /// turning it into false.
        /// </summary>
        public Nullable<bool> tax_status { get; set; }
        public Nullable<bool> tax_obrigatoria { get; set; }
        /// <summary>
        /// Guid columns such as tax_cprid, tax_entid, tax_indid and tax_promid are held only as
        /// ids. With no navigation properties on this class, reaching the related record needs a
        /// separate lookup.
        /// </summary>
        public Nullable<System.Guid> tax_cprid { get; set; }
        public Nullable<bool> tax_multa { get; set; }
        public Nullable<bool> tax_propinicio { get; set; }
        public Nullable<bool> tax_propfim { get; set; }
        public Nullable<bool> tax_suspensoes { get; set; }
        public Nullable<bool> tax_descfam { get; set; }
        public Nullable<bool> tax_descqt { get; set; }
        public Nullable<bool> tax_recprincipal { get; set; }
        /// <summary>
        /// Neither date is required, and nothing checks that tax_inicio comes before tax_termino.
        /// </summary>
        public Nullable<System.DateTime> tax_inicio { get; set; }
        public Nullable<System.DateTime> tax_termino { get; set; }
        /// <summary>
        /// tax_tipo, tax_unidmed and tax_unidut stay plain strings with no enum helpers, so nothing
        /// checks them here. A value carried over can still make the enum properties of spotaxas
        /// throw once it lands there.
        /// </summary>
        public string tax_tipo { get; set; }
        public string tax_unidmed { get; set; }
        public string tax_unidmedren { get; set; }
        public string tax_epoespecial { get; set; }
        public Nullable<bool> tax_acumulasessoes { get; set; }
        public Nullable<bool> tax_acumsessoesren { get; set; }
        public Nullable<bool> tax_abateca { get; set; }
        public Nullable<bool> tax_abatecheckin { get; set; }
        public Nullable<short> tax_validaca { get; set; }
        public Nullable<bool> tax_naovalidacheckin { get; set; }
        public Nullable<bool> tax_marcacao { get; set; }
        public Nullable<short> tax_nacessosdia { get; set; }
        public Nullable<int> tax_diasvalidade { get; set; }
        public Nullable<bool> tax_todoscentros { get; set; }
        public Nullable<int> tax_ndias { get; set; }
        public Nullable<bool> tax_renovacao { get; set; }
        public Nullable<bool> tax_renaut { get; set; }
        public Nullable<System.Guid> tax_renovapara { get; set; }
        public Nullable<short> tax_idademaxima { get; set; }
        public Nullable<decimal> tax_quant { get; set; }
        /// <summary>
        /// Prices and percentages stay nullable decimals, so null and 0 remain distinct after a
        /// copy. For example, a null tax_preco is not the same as a price of 0.
        /// </summary>
        public Nullable<decimal> tax_preco { get; set; }
        public Nullable<decimal> tax_precoreferencia { get; set; }
        /// <summary>
        /// Non-nullable like tax_idsaft, so 0 is what an unset code reads as.
        /// </summary>
        public int tax_ivacod { get; set; }
        public Nullable<decimal> tax_perciva { get; set; }
        public Nullable<int> tax_duracao { get; set; }
        public Nullable<int> tax_pontosins { get; set; }
        public Nullable<int> tax_pontosper { get; set; }
        public Nullable<int> tax_pontosren { get; set; }
        public Nullable<int> tax_mp { get; set; }
        public string tax_protemp { get; set; }
        public Nullable<decimal> tax_percemp { get; set; }
        public Nullable<System.Guid> tax_taxindividual { get; set; }
        public Nullable<System.Guid> tax_entid { get; set; }
        public string tax_unidut { get; set; }
        public Nullable<bool> tax_avaliacao { get; set; }
        public Nullable<bool> tax_pt { get; set; }
        public Nullable<bool> tax_confirmapro { get; set; }
        public Nullable<bool> tax_cacifo { get; set; }
        public Nullable<short> tax_nXpsemanahor { get; set; }
        public Nullable<short> tax_nXpsemana { get; set; }
        public Nullable<short> tax_nXpmes { get; set; }
        public Nullable<short> tax_nXpinscricao { get; set; }
        public Nullable<short> tax_toalhas { get; set; }
        public Nullable<System.Guid> tax_promid { get; set; }
        public Nullable<System.DateTime> tax_prominicio { get; set; }
        public Nullable<System.DateTime> tax_promtermino { get; set; }
        public Nullable<bool> tax_abateul { get; set; }
        public Nullable<decimal> tax_ulvalorminimo { get; set; }
        public Nullable<decimal> tax_ulvalorinc { get; set; }
        public Nullable<decimal> tax_ulconsumomin { get; set; }
        public Nullable<decimal> tax_ulsaldominimoacesso { get; set; }
        public Nullable<bool> tax_terceiro { get; set; }
        public Nullable<System.Guid> tax_indid { get; set; }
        public Nullable<decimal> tax_valormin { get; set; }
        public string tax_terctt { get; set; }
        public Nullable<bool> tax_difere { get; set; }
        public Nullable<bool> tax_cntexportada { get; set; }
        public string tax_cntcodigo { get; set; }
        public string tax_cntregularizar { get; set; }
        public string tax_cntdiferido { get; set; }
        public string tax_cntrefdiferido { get; set; }
        public string tax_cntcentrocusto { get; set; }
        public string tax_fornecedor { get; set; }
        public string tax_codbarras { get; set; }
        public Nullable<bool> tax_selfservice { get; set; }
        public Nullable<bool> tax_vending { get; set; }
        public Nullable<bool> tax_maquinaIQ { get; set; }
        public Nullable<int> tax_numbebidasIQ { get; set; }
        public Nullable<int> tax_tempobebidasIQ { get; set; }
        public Nullable<bool> tax_pacote { get; set; }
        public Nullable<bool> tax_naoatribuinsocio { get; set; }
        public Nullable<bool> tax_assembleia { get; set; }
        public Nullable<int> tax_anosassembleia { get; set; }
        public Nullable<bool> tax_representante { get; set; }
        public Nullable<bool> tax_contavotos { get; set; }
        public Nullable<bool> tax_ncontaanos { get; set; }
        public Nullable<bool> tax_podevisitantes { get; set; }
        public Nullable<bool> tax_seguro { get; set; }
        public Nullable<bool> tax_familiares { get; set; }
        public Nullable<bool> tax_imprime { get; set; }
        public string tax_teclavenda { get; set; }
        public Nullable<bool> tax_bilgrupo { get; set; }
        public Nullable<bool> tax_atribuirident { get; set; }
        public Nullable<System.Guid> tax_anexo { get; set; }
        public Nullable<System.Guid> tax_mincontrato { get; set; }
        public string tax_regras { get; set; }
        public Nullable<bool> tax_fixos { get; set; }
        /// <summary>
        /// The same twelve numbered groups of six fields as in spotaxas, 72 properties in all.
        /// Copying them needs each one named, since there is no indexed form.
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
        /// tax_clonepai is a nullable Guid id only. As with the other id columns, the row it names
        /// is not reachable from this class.
        /// </summary>
        public Nullable<System.Guid> tax_clonepai { get; set; }
        public Nullable<bool> tax_cobra13mes { get; set; }
        public Nullable<decimal> tax_valor13mes { get; set; }
        public Nullable<short> tax_sem13apartirde { get; set; }
        public Nullable<bool> tax_inscricao { get; set; }
        public Nullable<int> tax_tolant { get; set; }
        public Nullable<int> tax_tolpost { get; set; }
        public Nullable<int> tax_tolantren { get; set; }
        public Nullable<int> tax_tolpostren { get; set; }
        public Nullable<System.Guid> tax_editgroup { get; set; }
        public Nullable<short> tax_tipoutilizacao { get; set; }
        public Nullable<int> tax_idademin { get; set; }
        public Nullable<int> tax_idademax { get; set; }
        /// <summary>
        /// Operator ids are non-nullable while their dates are nullable, matching spotaxas, so a
        /// copied record may hold an operator with a null timestamp.
        /// </summary>
        public System.Guid tax_opinsert { get; set; }
        public Nullable<System.DateTime> tax_dtinsert { get; set; }
        public System.Guid tax_opmodified { get; set; }
        public Nullable<System.DateTime> tax_dtmodified { get; set; }
        public Nullable<short> tax_ncheckinsdiarios { get; set; }
        public Nullable<bool> tax_online { get; set; }
        public string tax_cntcodmulta { get; set; }
        /// <summary>
        /// tax_cntregmulta is the last column this class shares with spotaxas; the later spotaxas
        /// columns stop here.
        /// </summary>
        public string tax_cntregmulta { get; set; }

    }
}
