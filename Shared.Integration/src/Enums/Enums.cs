/*
 * Defines the short-backed enumerations shared by the integration data contracts: invoice
 * situations, document and entity classes, gender, identity document types, marital status and
 * payment methods. Many members carry a Description attribute, and MeioPagamento members also a
 * Display name, holding the Portuguese label that reflection-based helpers can read for display.
 * Several enums declare alias members that reuse another member's value, so two names compare
 * equal and Enum.ToString or Enum.GetName may return either name for that value.
 */
using System;
using System.ComponentModel;

namespace Shared.Integration.Enums
{
    /// <summary>
    /// Estado das faturas/recibos
    /// In LORRIRIA: FT 9 | RC 15
    /// </summary>
    public enum LorririaInvoiceSituation : short
    {
        /// <summary>
        /// NONE is 0, the default of an unassigned field, so a situation that was never set reads
        /// as NONE.
        /// </summary>
        NONE = 0,
        EMITIDO = 1,
        PAGO = 2,
        PAGO_PARCIAL = 3,
        CONTENCIOSO = 4,
        DEBITO_TESOUREIRO = 5,
        EXECUCAO_FISCAL = 6,
        PLANO_PAGAMENTO = 7,
        ORCAMENTO_FINAL = 8,
        ANULADO = 9,
        PRESCRITO = 10,
        DIVIDA_ANULADA = 11,
        REGULARIZADO = 12,
       
    }
    /// <summary>
    /// Classificação dos Documentos e consentimentos
    /// </summary>
    public enum DocumentClass : short
    {
        [Description("Contrato")]
        Contract = 0,
        [Description("Autorização de Débito Direto")]
        SDD = 1,
        [Description("PAR-Q")]
        ParQ = 2,
        [Description("Declaração de Consentimento")]
        Consents = 3,
        /// <summary>
        /// Mandate, Parq and ConsentsDeclaration are aliases with the values 1, 2 and 3 and carry
        /// no Description of their own; a switch cannot have separate case labels for an alias and
        /// its original, because the values would be duplicates.
        /// </summary>
        Mandate = SDD,
        Parq = ParQ,
        ConsentsDeclaration = Consents
    }
    /// <summary>
    /// Classificação de Entidaddes
    /// </summary>
    public enum EntityClass : short
    {
        [Description("Individuo")]
        Individuo = 0,
        [Description("Entidade")]
        Entidade = 1,
        /// <summary>
        /// Personal and Entity alias Individuo (0) and Entidade (1), so the default value of 0
        /// means an individual.
        /// </summary>
        Personal = Individuo,
        Entity = Entidade
    }
    public enum GenderType : short
    {
        Undefined = 0,
        Male = 1,
        Femail = 2,
        /// <summary>
        /// NA aliases Undefined (0) and Female aliases Femail (2), so both spellings of each name
        /// give the same stored number.
        /// </summary>
        NA = Undefined,
        Female = Femail
    }
    /// <summary>
    /// Texto dos documentos de identificação
    /// </summary>
    public enum IdentityDocumentType : short
    {
        /// <summary>
        /// Número de Identificação Fiscal
        /// </summary>
        [Description("Identificação Fiscal")]
        NIF = 0,
        /// <summary>
        /// Cartão de Cidadão
        /// </summary>
        [Description("Cartão de Cidadão")]
        CC = 1,
        /// <summary>
        /// Bilhete de identidade
        /// </summary>
        [Description("Bilhete de Identidade")]
        BI = 2,
        /// <summary>
        /// Certidão de Nascimento
        /// </summary>
        [Description("Certidão de Nascimento")]
        CN = 3,
        [Description("Passaporte")]
        P = 4,
        [Description("Bilhete de Identidade Militar")]
        BIM = 5,
        /// <summary>
        /// Outro and CarteiraProf carry no Description attribute, unlike the members above them.
        /// </summary>
        Outro = 6,
        CarteiraProf = 7,
        /// <summary>
        /// The aliases map onto existing values: NA and QTAG equal NIF (0), IDCARD equals BI (2),
        /// NOIDENTIFICATION equals Outro (6) and NIPC equals CarteiraProf (7), so a stored 0 cannot
        /// tell NIF, NA and QTAG apart.
        /// </summary>
        NA = NIF,
        QTAG = NIF,
        IDCARD = BI,
        NOIDENTIFICATION = Outro,
        NIPC = CarteiraProf,
    }
    public enum MaritalStatusType : short
    {
        [Description("Não identificado")]
        Undefined = 0,
        [Description("Solteiro")]
        Single = 1,
        [Description("Casado")]
        Married = 2,
        [Description("Viúvo")]
        Widowed = 3,
        [Description("Divorciado")]
        Divorced = 4,
        [Description("Separado judicialmente")]
        Separated = 5,
        [Description("União de facto")]
        Partnership = 6,
        /// <summary>
        /// NA aliases Undefined, so default(MaritalStatusType) is both Undefined and NA.
        /// </summary>
        NA = Undefined
    }
    /// <summary>
    /// There is no member with value 0, so an unassigned MeioPagamento field, for example
    /// IReceipt.MeioPag, holds 0, which matches no named value and makes Enum.IsDefined return
    /// false.
    /// </summary>
    public enum MeioPagamento : short
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Numerário")]
        [System.ComponentModel.Description("Numerário")]
        Numerario = 1,
        [System.ComponentModel.DataAnnotations.Display(Name = "Cheque")]
        [System.ComponentModel.Description("Cheque")]
        Cheque = 2,
        [System.ComponentModel.DataAnnotations.Display(Name = "Multibanco")]
        [System.ComponentModel.Description("Multibanco")]
        Multibanco = 3,
        [System.ComponentModel.DataAnnotations.Display(Name = "Cartão de Credito")]
        [System.ComponentModel.Description("Cartão de Credito")]
        CartaoCredito = 4,
        [System.ComponentModel.DataAnnotations.Display(Name = "Transferência Bancária")]
        [System.ComponentModel.Description("Transferência Bancária")]
        TransferenciaBancaria = 5,
        [System.ComponentModel.DataAnnotations.Display(Name = "CTT")]
        [System.ComponentModel.Description("CTT")]
        CTT = 6,
        [System.ComponentModel.DataAnnotations.Display(Name = "Outros")]
        [System.ComponentModel.Description("Outros")]
        Outros = 7,
        /// <summary>
        /// Outro aliases Outros (7) and has none of its own attributes.
        /// </summary>
        Outro = Outros,
        [System.ComponentModel.DataAnnotations.Display(Name = "Pagamento de Serviços")]
        [System.ComponentModel.Description("Pagamento de Serviços")]
        PagamentoServicos = 10,
        [System.ComponentModel.DataAnnotations.Display(Name = "Debito Direto")]
        [System.ComponentModel.Description("Debito Direto")]
        DebitoDireto = 20,
        /// <summary>
        /// The two Multibanco reference members, 50 and 51, are separate from Multibanco (3), and
        /// each label names the service that issues the reference.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Ref. Multibanco (EUPAGO)")]
        [System.ComponentModel.Description("Ref. Multibanco (EUPAGO)")]
        RefMBEuPago = 50,
        [System.ComponentModel.DataAnnotations.Display(Name = "Ref. Multibanco (EASYPAY)")]
        [System.ComponentModel.Description("Ref. Multibanco (EASYPAY)")]
        RefMBEasyPay = 51,
    }
}
