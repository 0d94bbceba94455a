/*
 * Defines flat property holders for contract rendering. ContractProxyExt carries one contract's
 * many text, number and date values, plus lists of ArticleProxy and ConsentProxy items. Each of
 * those items carries a contract id and an order number. The constructor keeps only the raw result
 * row; every other property stays at its default until a caller assigns it. The two signature
 * properties and the consent marker are computed read-only strings, not stored data.
 */
using System;
using System.Collections.Generic;
using ESPORT.DataModel;
using System.Data.Entity.Core.Objects;

namespace ESPORT.BLL.Contracts
{
    public class ContractProxyExt
    {
        /// <summary>
        /// Stores only the given row and copies none of its columns into the other properties, so
        /// those stay null, zero, false or DateTime.MinValue until set.
        /// </summary>
        public ContractProxyExt(spo_contrato_Result contractData)
        {
            ContractData = contractData;
        }

        /// <summary>
        /// Holds the raw row given to the constructor; it is replaceable through the setter, and
        /// nothing here keeps the other properties in step with it.
        /// </summary>
        public spo_contrato_Result ContractData { get; set; }

        public Nullable<Guid> Id { get; set; }
        public string CONTRATO_TITULO { get; set; }
        public Nullable<int> CONTRATO_NUMERO { get; set; }
        public bool RECIBO_VERDE { get; set; }
        public Nullable<System.DateTime> CONTRATO_INICIO { get; set; }
        public Nullable<int> SOCIO_CARTAO_NUMERO { get; set; }   
        public string SEGURO_DECSCRICAO { get; set; }
        public string SOCIO_NOME { get; set; }
        public string SOCIO_EMAIL { get; set; }
        public string SOCIO_NIF { get; set; }
        public string SOCIO_MORADA { get; set; }
        public string SOCIO_CODIGO_POSTAL { get; set; }
        public string SOCIO_CODIGO_POSTAL_DESCRICAO { get; set; }
        public Nullable<System.DateTime> SOCIO_DATA_NASCIMENTO { get; set; }
        public Nullable<int> SOCIO_IDADE { get; set; }
        public Nullable<int> SOCIO_DOCUMENTO_TIPO { get; set; }
        public string SOCIO_DOCUMENTO_NUMERO { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue rather than null;
        /// PT_DOCUMENTO_DATA_EMISSAO behaves the same way.
        /// </summary>
        public DateTime SOCIO_DOCUMENTO_DATA { get; set; }
        public string SOCIO_DOCUMENTO_LOCAL { get; set; }
        public string SOCIO_NIB { get; set; }
        public string SOCIO_SDD_REFERENCIA { get; set; }
        /// <summary>
        /// Has no setter and returns the same braced marker text for every instance, never member
        /// data; GESTOR_ASSINATURA follows the same pattern with its own marker.
        /// </summary>
        public string SOCIO_ASSINATURA { get { return "{ASSINATURA_UTENTE}"; } }
        public string GESTOR_ASSINATURA { get { return "{ASSINATURA_GESTOR}"; } }

        public string BANCO_NOME { get; set; }
        public string AGENCIA { get; set; }

        public string BANCO_ENTIDADE_CREDORA { get; set; }

        public Nullable<int> TAXA_VEZES_MES { get; set; }
        public string TAXA_VEZES_MES_EXT { get; set; }
        public Nullable<int> TAXA_VEZES_SEMANA { get; set; }
        public string TAXA_VEZES_SEMANA_EXT { get; set; }

        public Nullable<int> TAXA_DURACAO { get; set; }

        public string TAXA_UNIDADE_MEDIDA_RENOVACAO { get; set; }
        public string TAXA_DESCRICAO { get; set; }
        public string VALIDADE { get; set; }
        public Nullable<decimal> INSCRICAO_VALOR { get; set; }
        public string INSCRICAO_VALOR_EXT { get; set; }
        public Nullable<decimal> INSCRICAO_PRECO { get; set; }
        public Nullable<System.DateTime> INSCRICAO_INICIO { get; set; }
        public Nullable<System.DateTime> INSCRICAO_TERMINO { get; set; }
        /// <summary>
        /// A plain int, unlike the nullable amounts around it, so an unset value reads as 0 rather
        /// than null.
        /// </summary>
        public int INSCRICAO_JOIA { get; set; }

        public string CENTRO_DESCRICAO { get; set; }
        public string CENTRO_LOCALIDADE { get; set; }
        public string FICHEIRO_NOME { get; set; }

        public Nullable<int> DATA_DIA { get; set; }

        public Nullable<int> DATA_MES { get; set; }

        public Nullable<int> DATA_ANO { get; set; }

        public string PT_NOME { get; set; }
        public string PT_MORADA { get; set; }
        public string PT_LOCALIDADE { get; set; }
        public string PT_NIF { get; set; }
        public Nullable<int> PT_DOCUMENTO_TIPO { get; set; }
        public string PT_DOCUMENTO_NUMERO { get; set; }
        public DateTime PT_DOCUMENTO_DATA_EMISSAO { get; set; }
        public string PT_DOCUMENTO_LOCALIDADE { get; set; }
        public string EMPRESA_NOME { get; set; }
        public string EMPRESA_NOME_NEGOCIO { get; set; }
        public string EMPRESA_MORADA_RUA { get; set; }
        public string EMPRESA_NUMERO_REGISTO { get; set; }
        public string EMPRESA_MORADA_NUMERO { get; set; }
        public string EMPRESA_MORADA_DETALHE { get; set; }
        public string EMPRESA_CIDADE { get; set; }
        public string EMPRESA_PAIS { get; set; }
        public string EMPRESA_PRODUTO_TAXID { get; set; }
        public string EMPRESA_CONSERVATORIO_CIDADE { get; set; }
        public string EMPRESA_CONSERVATORIO_NUMERO { get; set; }
        public string EMPRESA_CAPITAL { get; set; }
        public string EMPRESA_CABECALHO_COMENTTARIO { get; set; }
        public string EMPRESA_CODIGO_POSTAL { get; set; }
        public string EMPRESA_CODIGO_MOEDA { get; set; }
        public string EMPRESA_TELEFONE { get; set; }
        public string EMPRESA_TELEFONEINFO { get; set; }
        public string HORARIO_DESCRICAO { get; set; }
        public string SOCIO_ADICIONAL1 { get; set; }
        public string SOCIO_ADICIONAL2 { get; set; }

        /// <summary>
        /// Both lists are null until assigned, since nothing here creates empty lists, so readers
        /// must handle null.
        /// </summary>
        public List<ArticleProxy> ARTIGOS { get; set; }
        public List<ConsentProxy> CONSENTIMENTOS { get; set; }

    }

    /// <summary>
    /// One article of a contract; nothing here enforces unique or sorted ARTIGO_ORDER values, so
    /// any ordering is up to whoever reads the list.
    /// </summary>
    public class ArticleProxy
    {
        // Model Properties, properties inside the model
        public Nullable<Guid> ContratoId { get; set; }
        public int ARTIGO_ORDER { get; set; }
        public string ARTIGO_TITULO { get; set; }
        public string ARTIGO_TEXTO { get; set; }

        // constructor
        public ArticleProxy() { }
    }

    /// <summary>
    /// One consent entry of a contract, linked through ContratoId the same way as ArticleProxy.
    /// </summary>
    public class ConsentProxy
    {

        // model properties, properties inside the model
        public Nullable<Guid> ContratoId { get; set; }
        public int CONSENTIMENTO_ID { get; set; }


        /// <summary>
        /// Built from CONSENTIMENTO_ID on every read; the doubled braces are escapes, so an id of 7
        /// gives {cons_7} and an unset id gives {cons_0}.
        /// </summary>
        public string CONSENTIMENTO_MARCA { get { return String.Format("{{cons_{0}}}", CONSENTIMENTO_ID); } }
        public int CONSENTIMENTO_ORDER { get; set; }
        public string CONSENTIMENTO_TITULO { get; set; }
        public string CONSENTIMENTO_TEXTO { get; set; }

        // constructor
        public ConsentProxy() { }
    }

}
