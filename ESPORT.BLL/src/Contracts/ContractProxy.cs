/*
 * Wraps one contract row in a DynamicObject: its declared properties read straight from the row,
 * and extra members come from a string dictionary given at construction. The main constructor
 * copies article and consent rows into ArticleProxy and ConsentProxy lists with 1-based order
 * numbers. It also turns each addition key into an upper-case ADD_ name stored in _properties.
 * TryGetMember and TrySetMember serve those names for dynamic access, and GetDynamicMemberNames
 * lists them. ContractData must be set before any pass-through property is read; the main
 * constructor ensures this by substituting stub data when the row is null.
 */
namespace ESPORT.BLL.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Web;
    using ESPORT.DataModel;
    using Shared.Utils.Extensions;

    /// <summary>
    /// Two kinds of members live here: declared properties, which read ContractData, and entries in
    /// _properties, which are reached only through dynamic access or DymanicProperties.
    /// </summary>
    public class ContractProxy : DynamicObject
    {
        /// <summary>
        /// Returns this same instance typed as object, not a copy, so its dynamic members stay
        /// attached.
        /// </summary>
        public object DynamicContractProxy()
        {
            return this;
        }

        /// <summary>
        /// Backing store for the dynamic members. The default comparer is case-sensitive, but the
        /// constructor only ever adds upper-case names.
        /// </summary>
        readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made here are seen by TryGetMember
        /// and TrySetMember at once. It is the only way shown to change a value after it is first
        /// set.
        /// </summary>
        public Dictionary<string, object> DymanicProperties
        {
            get
            {
                return _properties;
            }
        }

        /// <summary>
        /// Lists only the _properties names; the declared properties are not included.
        /// </summary>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            return _properties.Keys;
        }

        /// <summary>
        /// Looks up the binder's name in _properties. On a miss it sets result to null and returns
        /// false, which hands the lookup back to the runtime binder instead of producing a value.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (_properties.ContainsKey(binder.Name))
            {
                result = _properties[binder.Name];
                return true;
            }

            result = null;
            return false;
        }

        /// <summary>
        /// Only adds new names. Assigning to an existing name returns false and leaves the stored
        /// value unchanged, so proxy.ADD_X = 1 succeeds once and any second attempt hands false to
        /// the runtime binder.
        /// </summary>
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (!_properties.ContainsKey(binder.Name))
            {
                _properties[binder.Name] = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Source row for nearly every property below. The parameterless constructor leaves it
        /// null, and then any getter that reads it throws NullReferenceException.
        /// </summary>
        public spo_contrato_Result ContractData { get; set; }

        public Guid? Id { get; set; }

        /// <summary>
        /// Set directly from the constructor's title argument, unlike the properties below, which
        /// read ContractData.
        /// </summary>
        public string CONTRATO_TITULO { get; set; }//legenda do contrato

        /// <summary>
        /// From here on, each getter returns the matching ContractData member on every read, with
        /// no caching and no conversion unless stated.
        /// </summary>
        public string CONTRATO_DESCRICAO { get { return ContractData.CON_DESCRICAO; } }//text

        public int? CONTRATO_NUMERO { get { return ContractData.CONTRATO; } }

        public bool RECIBO_VERDE { get { return ContractData.INU_RVERDE; } }//valor logico

        public DateTime? CONTRATO_INICIO { get { return ContractData.INICIO_CONTRATO; } }

        public int? SOCIO_CARTAO_NUMERO { get { return ContractData.CAR_VISNUM; } }//card number

        public string SOCIO_CARTAO_STRING { get { return ContractData.CAR_VISSTR; } }//card serial

        public string SOCIO_CARTAO_CHAVE { get { return ContractData.CAR_CHAVE; } }//card key

        public DateTime? SOCIO_ULTIMA_VISITA_DATA { get { return ContractData.IND_ULTVISITA; } }//data da ultima visita ao centro

        public int? SOCIO_ESTADO { get { return ContractData.IND_ESTADO; } }

        public DateTime? SOCIO_ESTADO_DATA { get { return ContractData.IND_DATAESTADO; } }//data do estado

        public string SOCIO_DISC { get { return ContractData.IND_DISC; } }//discricionario

        public int? SOCIO_PONTOS { get { return ContractData.IND_PONTOS; } }//pontos

        public decimal? SOCIO_UL_SALDO { get { return ContractData.IND_ULSALDO; } }//ultimo saldo

        public string SEGURO_DECSCRICAO { get { return ContractData.SEG_DESCRICAO; } }//texto livre

        public string SOCIO_NOME { get { return ContractData.IND_NOME; } }

        public int SOCIO_NUMERO { get { return ContractData.IND_SOCION; } }

        public string SOCIO_LETRA { get { return ContractData.IND_SOCIOL; } }

        public string SOCIO_NOME_CARTAO { get { return ContractData.IND_NOMECARTAO; } }

        public string SOCIO_SEXO_LETRA { get { return ContractData.IND_SEXO; } }

        public string SOCIO_SEXO { get { return ContractData.SEX_DESCRICAO; } }

        public string SOCIO_ESTADO_CIVIL_LETRA { get { return ContractData.IND_ESTCIVIL; } }

        public string SOCIO_ESTADO_CIVIL { get { return ContractData.ECV_DESCRICAO; } }

        /// <summary>
        /// Encodes the photo bytes as Base64 on each read and keeps null as null; bytes {1, 2, 3}
        /// give "AQID", and the stub's empty array gives an empty string.
        /// </summary>
        public string SOCIO_FOTO { get { return ContractData.IFO_FOTO != null ? Convert.ToBase64String(ContractData.IFO_FOTO) : null; } }

        public string SOCIO_EMAIL { get { return ContractData.IND_EMAIL; } }

        public string SOCIO_NIF { get { return ContractData.IND_NCONT; } }//contribuinte

        public string SOCIO_MB_REF { get { return ContractData.IND_REFMB; } }

        public string SOCIO_MB_UL_REF { get { return ContractData.IND_REFULMB; } }

        public int SOCIO_SAFT_ID { get { return ContractData.IND_IDSAFT; } }

        public string SOCIO_MORADA { get { return ContractData.IND_MORADA1; } }

        public string SOCIO_CODIGO_POSTAL { get { return ContractData.IND_CODPOSTAL; } }

        public string SOCIO_CODIGO_POSTAL_DESCRICAO { get { return ContractData.CP_DESCRICAO; } }

        public string SOCIO_PAIS { get { return ContractData.IND_PAIS; } }

        public string SOCIO_PAIS_DESCRICAO { get { return ContractData.PAI_DESCRICAO; } }

        public DateTime? SOCIO_DATA_NASCIMENTO { get { return ContractData.IND_DTNASC; } }

        public int? SOCIO_IDADE { get { return ContractData.IDADE; } }

        public string SOCIO_TELEMOVEL { get { return ContractData.IND_TELEMOVEL1; } }

        public string SOCIO_CONTATO_URGENCIA { get { return ContractData.IND_TELURGENCIA; } }

        public string SOCIO_ENC_EDUCACAO { get { return ContractData.IND_ENCEDUCACAO; } }

        public string SOCIO_ENTIDADE { get { return ContractData.IND_ENTIDADE; } }

        public string SOCIO_PROFISSAO { get { return ContractData.IND_PROFISSAO; } }

        public int? SOCIO_DOCUMENTO_TIPO { get { return ContractData.IND_DOCTIPO; } }

        public string SOCIO_DOCUMENTO_NUMERO { get { return ContractData.IND_DOCNUM; } }

        /// <summary>
        /// Non-nullable, like PT_DOCUMENTO_DATA_EMISSAO. With stub data, both report the time the
        /// stub was built rather than DateTime.MinValue.
        /// </summary>
        public DateTime SOCIO_DOCUMENTO_DATA { get { return ContractData.IND_DOCDATA; } }

        public string SOCIO_DOCUMENTO_LOCAL { get { return ContractData.IND_DOCLOCAL; } }

        public string SOCIO_NIB { get { return ContractData.IND_NIB; } }

        public string SOCIO_NIB_TITULAR { get { return ContractData.IND_TITULAR; } }

        public bool? SOCIO_COLABORADOR { get { return ContractData.IND_COLABORADOR; } }

        public bool? SOCIO_USER { get { return ContractData.IND_USER; } }

        public bool? SOCIO_TERMO_RESPONSABILIDADE { get { return ContractData.IND_TERMORESP; } }

        public DateTime? SOCIO_TERMO_RESPONSABILIDADE_DATA { get { return ContractData.IND_TERMORESPVALIDADE; } }

        public string SOCIO_REDE_SOCIAL { get { return ContractData.IND_REDESOCIAL; } }

        public long? SOCIO_FACEBOOK_ID { get { return ContractData.IND_FACEBOOKID; } }

        public string SOCIO_EXTERNAL_ID { get { return ContractData.IND_EXTERNALID; } }

        public string SOCIO_SDD_REFERENCIA { get { return ContractData.IND_REFSDD; } }

        public DateTime? SOCIO_SEGMENTO_DATA { get { return ContractData.IND_DATASEGID; } }

        public int? SOCIO_FORMA_ENTRADA { get { return ContractData.IND_FORMAENTRADA; } }

        public string SOCIO_CENTRO_INSCRICAO { get { return ContractData.IND_CENIDINSC; } }

        public string SOCIO_CENTRO_RECEITA { get { return ContractData.IND_CENIDRECEITA; } }

        public string SOCIO_NOTAS { get { return ContractData.IND_NOTAS; } }

        public string SOCIO_MENSAGEM_INTERNA { get { return ContractData.IND_MSGINTERNA; } }

        public bool? SOCIO_ENTREGUE { get { return ContractData.IND_ENTREGUE; } }

        public DateTime? SOCIO_ENTREGUE_DATA { get { return ContractData.IND_DATAENTREGUE; } }

        public bool? SOCIO_BLOQUEADO { get { return ContractData.IND_BLOQUEADO; } }

        public DateTime? SOCIO_PROXIMO_CONTATO_DATA { get { return ContractData.IND_DTPROXCONTACTO; } }

        public string SOCIO_CONTACNT { get { return ContractData.IND_CONTACNT; } }

        public string SOCIO_CONTACNT_ADICIONAL { get { return ContractData.IND_CONTACNTADICIONAL; } }

        public bool? SOCIO_RECEBE_EMAIL { get { return ContractData.IND_RECEBEMAIL; } }

        /// <summary>
        /// These four getters return fixed brace-delimited literals, the same for every contract,
        /// and never read ContractData, so they work even when it is null.
        /// </summary>
        public string SOCIO_ASSINATURA { get { return "{ASSINATURA_UTENTE}"; } }

        public string ASSINATURA_ELETRONICA { get { return "{A-SUA-ASSINATURA-VAI-FICAR-AQUI}"; } }

        public string ASSINATURA_DIGITAL { get { return "{A-ASSINATURA-DIGITAL-VAI-FICAR-AQUI}"; } }

        public string GESTOR_ASSINATURA { get { return "{ASSINATURA_GESTOR}"; } }

        public string TECNICO { get { return ContractData.TECNICO; } }

        public string BANCO_NOME { get { return ContractData.NOME_BANCO; } }

        public string BANCO_BIC { get { return ContractData.BIC_BANCO; } }

        public string AGENCIA { get { return ContractData.AGENCIA; } }

        public string BANCO_ENTIDADE_CREDORA { get { return ContractData.ENTIDADECREDORA; } }

        public string PROJETO_NOME { get { return ContractData.PRO_NOME; } }

        public int? TAXA_VEZES_MES { get { return ContractData.TAX_NXPMES; } }

        public string TAXA_VEZES_MES_EXT { get { return ContractData.NXPMES_EXT; } }

        public int? TAXA_VEZES_SEMANA { get { return ContractData.TAX_NXPSEMANA; } }

        public string TAXA_VEZES_SEMANA_EXT { get { return ContractData.NXPSEMANA_EXT; } }

        public int? TAXA_DURACAO { get { return ContractData.TAX_DURACAO; } }

        public string TAXA_UNIDADE_MEDIDA { get { return ContractData.TAX_UNIDMED; } }

        public string TAXA_UNIDADE_MEDIDA_RENOVACAO { get { return ContractData.TAX_UNIDMEDREN; } }

        public string TAXA_DESCRICAO { get { return ContractData.TAX_DESCRICAO; } }

        public string VALIDADE { get { return ContractData.VALIDADE; } }

        public decimal? INSCRICAO_VALOR { get { return ContractData.INS_VALOR; } }

        public string INSCRICAO_VALOR_EXT { get { return ContractData.INS_VALOR_EXT; } }

        public decimal? INSCRICAO_PRECO { get { return ContractData.INS_PRECO; } }

        public DateTime? INSCRICAO_INICIO { get { return ContractData.INS_INICIO; } }

        public DateTime? INSCRICAO_TERMINO { get { return ContractData.INS_TERMINO; } }

        public int INSCRICAO_CONTRATO { get { return ContractData.INS_CONTRATO; } }

        public int INSCRICAO_JOIA { get { return ContractData.INS_JOIA; } }

        public string CENTRO_DESCRICAO { get { return ContractData.CEN_DESCRICAO; } }

        public string CENTRO_LOCALIDADE { get { return ContractData.CEN_LOCAL; } }

        public string FICHEIRO_NOME { get { return ContractData.DOCU_NOMEFICHEIROCOMEXTENSAO; } }

        /// <summary>
        /// Date parts come as separate columns: day and year are int?, while the month is a string.
        /// </summary>
        public int? DATA_DIA { get { return ContractData.DIA; } }

        public string DATA_MES { get { return ContractData.MES; } }

        public int? DATA_ANO { get { return ContractData.ANO; } }

        public string PT_NOME { get { return ContractData.PT_NOME; } }

        public string PT_MORADA { get { return ContractData.PT_MORADA; } }

        public string PT_LOCALIDADE { get { return ContractData.PT_LOCALIDADE; } }

        public string PT_NIF { get { return ContractData.PT_NCONT; } }

        public int? PT_DOCUMENTO_TIPO { get { return ContractData.PT_BITIPO; } }

        public string PT_DOCUMENTO_NUMERO { get { return ContractData.PT_BI; } }

        public DateTime PT_DOCUMENTO_DATA_EMISSAO { get { return ContractData.PT_BIEMI; } }

        public string PT_DOCUMENTO_LOCALIDADE { get { return ContractData.PT_DOCLOCAL; } }

        public string EMPRESA_NOME { get { return ContractData.EMP_COMPANYNAME; } }

        public string EMPRESA_NOME_NEGOCIO { get { return ContractData.EMP_BUSINESSNAME; } }

        public string EMPRESA_MORADA_RUA { get { return ContractData.EMP_STREETNAME; } }

        public string EMPRESA_NUMERO_REGISTO { get { return ContractData.EMP_TAXREGISTRATIONNUMBER; } }

        public string EMPRESA_MORADA_NUMERO { get { return ContractData.EMP_BUILDINGNUMBER; } }

        public string EMPRESA_MORADA_DETALHE { get { return ContractData.EMP_ADDRESSDETAIL; } }

        public string EMPRESA_CIDADE { get { return ContractData.EMP_CITY; } }

        public string EMPRESA_PAIS { get { return ContractData.EMP_COUNTRY; } }

        public string EMPRESA_PRODUTO_TAXID { get { return ContractData.EMP_PRODUCTCOMPANYTAXID; } }

        public string EMPRESA_CONSERVATORIO_CIDADE { get { return ContractData.EMP_CONSERVATORYCITY; } }

        public string EMPRESA_CONSERVATORIO_NUMERO { get { return ContractData.EMP_CONSERVATORYNUMBER; } }

        public decimal? EMPRESA_CAPITAL { get { return ContractData.EMP_CAPITAL; } }

        public string EMPRESA_CABECALHO_COMENTTARIO { get { return ContractData.EMP_HEADERCOMMENT; } }

        public string EMPRESA_CODIGO_POSTAL { get { return ContractData.EMP_POSTALCODE; } }

        public string EMPRESA_CODIGO_MOEDA { get { return ContractData.EMP_CURRENCYCODE; } }

        public string EMPRESA_TELEFONE { get { return ContractData.EMP_TELEPHONE; } }

        public string EMPRESA_TELEFONEINFO { get { return ContractData.EMP_TELEPHONEINFO; } }

        public string HORARIO_DESCRICAO { get { return ContractData.HOM_DESCRICAO; } }

        public string SOCIO_ADICIONAL1 { get { return ContractData.IND_ADICIONAL1; } }

        /// <summary>
        /// Filled by the main constructor in the order of its articles argument. It is empty when
        /// that argument is null, and null after the parameterless constructor.
        /// </summary>
        public List<ArticleProxy> ARTIGOS { get; set; }

        public List<ConsentProxy> CONSENTIMENTOS { get; set; }

        public ContractProxy()
        {

        }

        /// <summary>
        /// Any of the lists or the dictionary may be null, which gives an empty list or no dynamic
        /// members. Each article and consent must carry its definition row, or the copy throws
        /// NullReferenceException.
        /// </summary>
        public ContractProxy(spo_contrato_Result contractData, string title, List<spocontratos_artigos> articles, List<spocontratos_consentimentos> consents, Dictionary<string, string> additions)
        {
            // A null row is replaced by stub data so the non-nullable getters still return values
            // instead of throwing.
            this.ContractData = contractData ?? CreateStubData();
            this.CONTRATO_TITULO = title;

            this.ARTIGOS = new List<ArticleProxy>();

            if (articles != null)
            {
                articles.ForEach((e) =>
                {
                    // Stored order is 1-based: a coa_ordem of 0 becomes ARTIGO_ORDER 1.
                    this.ARTIGOS.Add(new ArticleProxy()
                    {
                        ContratoId = e.coa_conid,
                        ARTIGO_ORDER = e.coa_ordem + 1,
                        ARTIGO_TITULO = e.spocontratos_defartigos.art_titulo,
                        ARTIGO_TEXTO = e.spocontratos_defartigos.art_texto
                    });
                });
            }

            this.CONSENTIMENTOS = new List<ConsentProxy>();
            if (consents != null)
            {
                consents.ForEach((e) =>
                {
                    // Uses the same 1-based shift, so coc_ordem 2 becomes CONSENTIMENTO_ORDER 3;
                    // the consent id is copied unchanged.
                    this.CONSENTIMENTOS.Add(new ConsentProxy()
                    {
                        ContratoId = e.coc_conid,
                        CONSENTIMENTO_ID = e.coc_consid,
                        CONSENTIMENTO_ORDER = e.coc_ordem + 1,
                        CONSENTIMENTO_TITULO = e.spoconsentimento.cons_titulo,
                        CONSENTIMENTO_TEXTO = e.spoconsentimento.cons_definicao
                    });
                });
            }

            //field dinâmicos.
            if (additions != null)
            {
                foreach (var att in additions)
                {
                    // The name is ADD_ plus the key after RemoveSpecialCharacters, then
                    // upper-cased as a whole. Keys that end up equal after this step collide.
                    var attribute = "ADD_" + att.Key.RemoveSpecialCharacters();
                    attribute = attribute.ToUpper();
                    // On a collision, the first key in the dictionary's enumeration order wins and
                    // later values are dropped, so Add never sees a duplicate.
                    if (!_properties.ContainsKey(attribute))
                    {
                        _properties.Add(attribute, att.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the members that the getters return as non-nullable bool, int and DateTime, plus an
        /// empty photo. Every other member keeps its type's default. DateTime.Now is read once per
        /// date, so the two dates can differ slightly.
        /// </summary>
        private spo_contrato_Result CreateStubData()
        {
            return new spo_contrato_Result()
            {
                INU_RVERDE = false,
                IND_SOCION = 0,
                IFO_FOTO = new byte[] { },
                IND_IDSAFT = 0,
                IND_DOCDATA = DateTime.Now,
                INS_CONTRATO = 0,
                INS_JOIA = 0,
                PT_BIEMI = DateTime.Now,
            };
        }
    }

    /// <summary>
    /// Carries consent values as string and flag pairs; the list is null until assigned.
    /// </summary>
    public class ConsentData
    {
        public List<Tuple<string, bool>> ConsentValues { get; set; }
    }
}
