/*
 * Defines an entity holding one record's scalar columns, its navigation references and
 * collections, and three read-only properties that turn string columns into enum values. The
 * constructor creates an empty HashSet for every collection property, so a new instance can be
 * enumerated or added to without null checks. Single references such as spoiva or spoentidades
 * start as null until something assigns them. The enum properties parse their string on every read
 * and cache nothing. They therefore always reflect the current column and throw whenever that
 * column does not parse.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    /// <summary>
    /// Metadata lookup goes through spotaxasExtended, which declares no members, so it adds no
    /// annotations to these properties.
    /// </summary>
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(spotaxasExtended))]
    public class spotaxas
    {
        /// <summary>
        /// Creates all 31 collection properties as empty sets and leaves every single reference
        /// null. The setters stay public, so a caller can still swap any collection for null or for
        /// another ICollection after construction. HashSet uses the element type's Equals and
        /// GetHashCode, so adding the same object twice keeps one entry. Two distinct objects with
        /// equal column values both stay unless their type overrides equality.
        /// </summary>
        public spotaxas()
        {
            this.spotaxscategorias = new HashSet<spotaxscategorias>();
            this.biltaxahorarios = new HashSet<biltaxahorarios>();
            // spotaxas1 and spotaxas11 are two separate collections of this same type, and
            // spotaxas2 and spotaxas3 below are two single references to it. The type therefore
            // relates to itself in more than one way, so keep each of these on its own property.
            this.spotaxas1 = new HashSet<spotaxas>();
            this.spotaxas11 = new HashSet<spotaxas>();
            this.spotaximages = new HashSet<spotaximages>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spohorarios_master = new HashSet<spohorarios_master>();
            this.spofacturacaoprestadores_justificacao = new HashSet<spofacturacaoprestadores_justificacao>();
            this.bilmodelos = new HashSet<bilmodelos>();
            this.spoDividasInscricoes = new HashSet<spoDividasInscricoes>();
            this.portalpacotes_taxas = new HashSet<portalpacotes_taxas>();
            this.portalbilpacotes = new HashSet<portalbilpacotes>();
            this.spoterceiros_comissoes = new HashSet<spoterceiros_comissoes>();
            this.spotaxsegmentos = new HashSet<spotaxsegmentos>();
            this.sporectaxas = new HashSet<sporectaxas>();
            this.spoespera = new HashSet<spoespera>();
            this.spousrtaxas = new HashSet<spousrtaxas>();
            this.spoaltprecos_detalhes = new HashSet<spoaltprecos_detalhes>();
            this.spoassembleias_detalhe = new HashSet<spoassembleias_detalhe>();
            // A trailing 1 marks a second collection of an element type that already has one, as
            // with spotaxasequivalencias1 and spotaxpacotes1 below. Each of these is a separate
            // property holding its own set, so the pairs must not be merged.
            this.spoassembleias_detalhe1 = new HashSet<spoassembleias_detalhe>();
            this.spodocumentos_desdobramento = new HashSet<spodocumentos_desdobramento>();
            this.spoexclusoes = new HashSet<spoexclusoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spotaxasequivalencias = new HashSet<spotaxasequivalencias>();
            this.spotaxasequivalencias1 = new HashSet<spotaxasequivalencias>();
            this.spotaxpacotes = new HashSet<spotaxpacotes>();
            this.spotaxpacotes1 = new HashSet<spotaxpacotes>();
            this.spotaxutilizacaolivre = new HashSet<spotaxutilizacaolivre>();
            this.spoutilizacaolivreprecario = new HashSet<spoutilizacaolivreprecario>();
            this.spovouchers_details = new HashSet<spovouchers_details>();
            this.spovouchers = new HashSet<spovouchers>();
        }

        /// <summary>
        /// Non-nullable, so an instance that was never given an id cannot be told apart from one
        /// holding the Guid default.
        /// </summary>
        public System.Guid tax_id { get; set; }
        public int tax_idsaft { get; set; }
        public string tax_descricao { get; set; }
        /// <summary>
        /// Nullable&lt;bool&gt; flags like this one have three states, so every reader must decide
        /// how null counts. For example, GetValueOrDefault() treats null as false, while a
        /// comparison with == true also excludes null.
        /// </summary>
        public Nullable<bool> tax_status { get; set; }
        public Nullable<bool> tax_obrigatoria { get; set; }
        public Nullable<System.Guid> tax_cprid { get; set; }
        public Nullable<bool> tax_multa { get; set; }
        public Nullable<bool> tax_propinicio { get; set; }
        public Nullable<bool> tax_propfim { get; set; }
        public Nullable<bool> tax_suspensoes { get; set; }
        public Nullable<bool> tax_descfam { get; set; }
        public Nullable<bool> tax_descqt { get; set; }
        public Nullable<bool> tax_recprincipal { get; set; }
        /// <summary>
        /// Both ends are nullable, and nothing here checks that tax_inicio comes before
        /// tax_termino; the same holds for tax_prominicio and tax_promtermino.
        /// </summary>
        public Nullable<System.DateTime> tax_inicio { get; set; }
        public Nullable<System.DateTime> tax_termino { get; set; }
        /// <summary>
        /// tax_tipoEnum reads this through Enum.Parse, so the text must be an exact, case-sensitive
        /// Tax_Tipo member name or numeric text. Null, empty or unmatched text makes that property
        /// throw.
        /// </summary>
        public string tax_tipo { get; set; }
        /// <summary>
        /// tax_unidmedEnum parses this under the same rules as tax_tipo. tax_unidmedren beside it
        /// is not read by any property here.
        /// </summary>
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
        /// <summary>
        /// Amounts and percentages are nullable decimals, and lifted arithmetic yields null when
        /// either side is null. For example, tax_preco 10 multiplied by a null tax_quant gives
        /// null, not 10 or 0.
        /// </summary>
        public Nullable<decimal> tax_quant { get; set; }
        public Nullable<decimal> tax_preco { get; set; }
        public Nullable<decimal> tax_precoreferencia { get; set; }
        /// <summary>
        /// Non-nullable int, unlike tax_perciva next to it, so an unset value reads as 0 and looks
        /// the same as a real 0.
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
        /// <summary>
        /// tax_unidutEnum parses this, but unlike the other two enum sources it may be null or
        /// blank, which yields a null enum rather than an exception.
        /// </summary>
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
        /// Twelve numbered groups follow, 01 to 12, each with the same six fields: per, val,
        /// qtpost, valpost, fixo and des. There is no array or indexer over them, so code that
        /// walks the groups must name all 72 properties one by one. A change to one group's shape
        /// has to be repeated in the other eleven.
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
        /// The operator ids are non-nullable Guids while their dates are nullable, so a record can
        /// carry an operator with no timestamp but never a missing operator.
        /// </summary>
        public System.Guid tax_opinsert { get; set; }
        public Nullable<System.DateTime> tax_dtinsert { get; set; }
        public System.Guid tax_opmodified { get; set; }
        public Nullable<System.DateTime> tax_dtmodified { get; set; }
        public Nullable<short> tax_ncheckinsdiarios { get; set; }
        public Nullable<bool> tax_online { get; set; }
        public string tax_cntcodmulta { get; set; }
        public string tax_cntregmulta { get; set; }

        /// <summary>
        /// Navigation properties are virtual, so a derived type can override them. Collections
        /// arrive non-null from the constructor, while references such as spocenproj stay null
        /// until set.
        /// </summary>
        public virtual ICollection<biltaxahorarios> biltaxahorarios { get; set; }
        public virtual ICollection<spotaxas> spotaxas1 { get; set; }
        public virtual spotaxas spotaxas2 { get; set; }
        public virtual ICollection<spotaxas> spotaxas11 { get; set; }
        public virtual spotaxas spotaxas3 { get; set; }
        public virtual ICollection<spotaximages> spotaximages { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spohorarios_master> spohorarios_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
        public virtual spoiva spoiva { get; set; }
        public virtual ICollection<spofacturacaoprestadores_justificacao> spofacturacaoprestadores_justificacao { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual ICollection<bilmodelos> bilmodelos { get; set; }
        public virtual ICollection<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        /// <summary>
        /// spotaxdocumentos and spotaxdocumentos1 are separate properties of the same type and can
        /// point at different objects, like spoindusers and spoindusers1 below.
        /// </summary>
        public virtual spotaxdocumentos spotaxdocumentos { get; set; }
        public virtual spotaxdocumentos spotaxdocumentos1 { get; set; }
        public virtual ICollection<portalpacotes_taxas> portalpacotes_taxas { get; set; }
        public virtual ICollection<portalbilpacotes> portalbilpacotes { get; set; }
        public virtual ICollection<spoterceiros_comissoes> spoterceiros_comissoes { get; set; }
        public virtual ICollection<spotaxsegmentos> spotaxsegmentos { get; set; }
        public virtual ICollection<sporectaxas> sporectaxas { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoespera> spoespera { get; set; }
        public virtual spopromocoes_master spopromocoes_master { get; set; }
        public virtual ICollection<spousrtaxas> spousrtaxas { get; set; }
        public virtual ICollection<spoaltprecos_detalhes> spoaltprecos_detalhes { get; set; }
        public virtual ICollection<spoassembleias_detalhe> spoassembleias_detalhe { get; set; }
        public virtual ICollection<spoassembleias_detalhe> spoassembleias_detalhe1 { get; set; }
        public virtual ICollection<spodocumentos_desdobramento> spodocumentos_desdobramento { get; set; }
        public virtual ICollection<spoexclusoes> spoexclusoes { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spotaxasequivalencias> spotaxasequivalencias { get; set; }
        public virtual ICollection<spotaxasequivalencias> spotaxasequivalencias1 { get; set; }
        public virtual ICollection<spotaxpacotes> spotaxpacotes { get; set; }
        public virtual ICollection<spotaxpacotes> spotaxpacotes1 { get; set; }
        public virtual ICollection<spotaxutilizacaolivre> spotaxutilizacaolivre { get; set; }
        public virtual ICollection<spoutilizacaolivreprecario> spoutilizacaolivreprecario { get; set; }
        public virtual ICollection<spovouchers_details> spovouchers_details { get; set; }
        public virtual ICollection<spovouchers> spovouchers { get; set; }
        /// <summary>
        /// These eleven scalar columns, tax_apagarem through tax_belongstoda, are declared after
        /// the navigation block. They have no counterpart in spotaxasSinc, so anything copied
        /// through that class loses them.
        /// </summary>
        public Nullable<System.DateTime> tax_apagarem { get; set; }
        public Nullable<decimal> tax_idade { get; set; }
        public Nullable<decimal> tax_mesaniversario { get; set; }
        public Nullable<decimal> tax_mesapaniversario { get; set; }
        public Nullable<decimal> tax_categ { get; set; }
        public Nullable<int> tax_semestre { get; set; }
        public Nullable<int> tax_anoformacao { get; set; }
        public string tax_acronym { get; set; }
        public string tax_description { get; set; }
        public Nullable<int> tax_number { get; set; }
        public Nullable<bool> tax_belongstoda { get; set; }
        /// <summary>
        /// This collection is declared last but created first in the constructor; declaration order
        /// has no effect on initialization.
        /// </summary>
        public virtual ICollection<spotaxscategorias> spotaxscategorias { get; set; }

        /// <summary>
        /// Parses tax_unidmed on every read with the case-sensitive Enum.Parse. A matching member
        /// name returns that member, and numeric text such as "2" returns 2 cast to Tax_UnidMed
        /// even when no member has that value. Null throws ArgumentNullException, and empty,
        /// whitespace-only or unmatched text throws ArgumentException.
        /// </summary>
        public ESPORT.Enums.Tax_UnidMed tax_unidmedEnum
        {
            get
            {
                return (ESPORT.Enums.Tax_UnidMed)Enum.Parse(typeof(ESPORT.Enums.Tax_UnidMed), this.tax_unidmed);
            }
        }

        /// <summary>
        /// Applies the same parse rules to tax_tipo. There is no setter, so changing the value
        /// means writing the string column, which this property then reads on its next get.
        /// </summary>
        public ESPORT.Enums.Tax_Tipo tax_tipoEnum
        {
            get
            {
                return (ESPORT.Enums.Tax_Tipo)Enum.Parse(typeof(ESPORT.Enums.Tax_Tipo), this.tax_tipo);
            }
        }

        /// <summary>
        /// Returns null for null, empty or whitespace-only tax_unidut instead of throwing. Any
        /// other text still goes through Enum.Parse, so "  " gives null but a name that is not a
        /// Tax_UnidUt member throws ArgumentException.
        /// </summary>
        public ESPORT.Enums.Tax_UnidUt? tax_unidutEnum
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(this.tax_unidut))
                    return (ESPORT.Enums.Tax_UnidUt)Enum.Parse(typeof(ESPORT.Enums.Tax_UnidUt), this.tax_unidut);
                else
                    return null;
            }

        }

    }
}
