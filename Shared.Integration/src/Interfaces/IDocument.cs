using System;
using System.Collections.Generic;

namespace Shared.Integration.Interfaces
{
    /// <summary>
    /// Date members and mas_referenciaexterno are read-only through this interface; only an
    /// implementation can set them.
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// mas_centro
        /// </summary>
        string mas_centro { get; set; }
        /// <summary>
        /// mas_codtd
        /// </summary>
        string mas_codtd { get; set; }
        /// <summary>
        /// mas_empid
        /// </summary>
        string mas_empid { get; set; }
        /// <summary>
        /// mas_numero
        /// </summary>
        string mas_numero { get; set; }
        /// <summary>
        /// mas_idexterno
        /// </summary>
        string mas_idexterno { get; set; }
        /// <summary>
        /// mas_atcud
        /// </summary>
        string mas_atcud { get; set; }
        /// <summary>
        /// mas_softwarecertificatenumber
        /// </summary>
        string mas_softwarecertificatenumber { get; set; }
        /// <summary>
        /// mas_cripta
        /// </summary>
        string mas_cripta { get; set; }
        /// <summary>
        /// mas_QRCode
        /// </summary>
        string mas_QRCode { get; set; }
        /// <summary>
        /// mas_keyversion
        /// </summary>
        int mas_keyversion { get; set; }
        /// <summary>
        /// mas_codvalidacaoserieAT
        /// </summary>
        string mas_codvalidacaoserieAT { get; set; }
        /// <summary>
        /// mas_identificacaoDocumento
        /// </summary>
        string mas_identificacaoDocumento { get; set; }

        /// <summary>
        /// mas_dataemi
        /// </summary>
        DateTime? mas_dataemi { get; }
        /// <summary>
        /// mas_dataven
        /// </summary>
        DateTime? mas_dataven { get; }
        /// <summary>
        /// mas_datalimpag
        /// </summary>
        DateTime? mas_datalimpag { get; }
        /// <summary>
        /// mas_referenciaexterno
        /// </summary>
        string mas_referenciaexterno { get; }
        /// <summary>
        /// mas_regiao
        /// </summary>
        string mas_regiao { get; set; }
        /// <summary>
        /// mas_obs
        /// </summary>
        string mas_obs { get; set; }
        /// <summary>
        /// mas_datapag
        /// </summary>
        DateTime? mas_datapag { get; set; }
        /// <summary>
        /// mas_ivatotal
        /// </summary>
        decimal mas_ivatotal { get; set; }
        /// <summary>
        /// mas_total
        /// </summary>
        decimal? mas_total { get; set; }
        /// <summary>
        /// mas_desconto
        /// </summary>
        decimal? mas_desconto { get; set; }
        /// <summary>
        /// mas_totalexterno
        /// </summary>
        decimal? mas_totalexterno { get; set; }
        /// <summary>
        /// tdo_cntcentro
        /// </summary>
        string tdo_cntcentro { get; set; }
        /// <summary>
        /// tdo_cntcodigo
        /// </summary>
        string tdo_cntcodigo { get; set; }
        /// <summary>
        /// mas_seriedocext
        /// </summary>
        int mas_seriedocext { get; set; }
        /// <summary>
        /// mas_numerodocext
        /// </summary>
        int mas_numerodocext { get; set; }
        /// <summary>
        /// mas_situacao
        /// </summary>
        int mas_situacao { get; set; }
        /// <summary>
        /// operador
        /// </summary>
        string operador { get; set; }
        /// <summary>
        /// mas_meiopagamento
        /// </summary>
        string mas_meiopagamento { get; set; }
        /// <summary>
        /// documento
        /// </summary>
        string documento { get; set; }
        /// <summary>
        /// aditional1
        /// </summary>
        string aditional1 { get; set; }
        /// <summary>
        /// aditional2
        /// </summary>
        string aditional2 { get; set; }
        /// <summary>
        /// mas_tipodocext
        /// </summary>
        string mas_tipodocext { get; set; }
        /// <summary>
        /// Entity fields duplicate data also reachable through CustomerParty; filling one set does
        /// not fill the other.
        /// </summary>
        string EntityName { get; set; }
        string EntityCountryId { get; set; }
        string EntityVATNumber { get; set; }
        string EntityStreetName { get; set; }
        string EntityPostal { get; set; }
        /// <summary>
        /// mas_dataanul
        /// </summary>
        DateTime? mas_dataanul { get; set; }
        /// <summary>
        /// mas_idmotivoanul
        /// </summary>
        int mas_idmotivoanul { get; set; }
        /// <summary>
        /// mas_obsmotivoanul
        /// </summary>
        string mas_obsmotivoanul { get; set; }
        /// <summary>
        /// IdentityExternalID and VatNo have only getters here.
        /// </summary>
        string IdentityExternalID { get; }
        string VatNo { get; }
        /// <summary>
        /// Payment reference pairs: entity and reference for Multibanco, CTT and bank transfer.
        /// </summary>
        string EntMB { get; set; }
        string RefMB { get; set; }
        string EntCTT { get; set; }
        string RefOptCTT { get; set; }
        string EntBanc { get; set; }
        string RefBanc { get; set; }
        string message { get; set; }
        /// <summary>
        /// Forma de pagamento do Documento
        /// </summary>
        string PaymentTerm { get; set; }
        /// <summary>
        /// Document content carried as a Base64 string rather than bytes.
        /// </summary>
        string FileBase64 { get; set; }
        /// <summary>
        /// Details and TaxInfo are Lists, but BillingReferences is only an IEnumerable, so it may
        /// be enumerated lazily.
        /// </summary>
        List<IDocumentLine> Details { get; set; }
        List<ITaxLine> TaxInfo { get; set; }
        IEnumerable<IBillingReference> BillingReferences { get; set; }
        List<IReceipt> Receipts { get; set; }
        IAccountingParty SupplierParty { get; set; }
        IAccountingParty CustomerParty { get; set; }
    }
}
