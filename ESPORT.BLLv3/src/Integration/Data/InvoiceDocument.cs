/*
 * Holds one sales document, such as an invoice, credit note or receipt, flattened for signing.
 * Header fields with mas_ prefixes are copied from the stored document master. Alongside them sit
 * entity, payment-reference and Base64 file fields, then the line, tax, billing-reference and
 * receipt collections and the two accounting parties. PrepareInvoice creates it and sets the
 * header in an object initializer. It then fills the parties, TaxInfo, Details and, for credit
 * notes only, BillingReferences through IDocument. Anything it does not set keeps its default:
 * null for strings, nullables and collections, and zero for the int fields.
 */
using System;
using System.Collections.Generic;
using Shared.Integration.Interfaces;

namespace ESPORT.BLLv3.Integration.Data
{
    public class InvoiceDocument : IDocument
    {

        public string mas_centro { get; set; }
        public string mas_codtd { get; set; }
        public string mas_empid { get; set; }
        public string mas_numero { get; set; }
        public string mas_idexterno { get; set; }
        public string mas_softwarecertificatenumber { get; set; }
        public string mas_cripta { get; set; }
        public string mas_QRCode { get; set; }
        public int mas_keyversion { get; set; }
        public string mas_codvalidacaoserieAT { get; set; }
        public string mas_identificacaoDocumento { get; set; }
        public string mas_atcud { get; set; }
        public DateTime? mas_dataemi { get; set; }
        /// <summary>
        /// PrepareInvoice puts the issue date plus the configured payment term days into
        /// mas_datalimpag.
        /// </summary>
        public DateTime? mas_dataven { get; set; }
        public DateTime? mas_datalimpag { get; set; }
        public string mas_referenciaexterno { get; set; }
        public string mas_regiao { get; set; }
        public string mas_obs { get; set; }
        public DateTime? mas_datapag { get; set; }
        /// <summary>
        /// Non-nullable: PrepareInvoice sums five VAT amounts and turns a null sum into 0.
        /// </summary>
        public decimal mas_ivatotal { get; set; }
        public decimal? mas_total { get; set; }
        public decimal? mas_desconto { get; set; }
        public decimal? mas_totalexterno { get; set; }
        public string tdo_cntcentro { get; set; }
        public string tdo_cntcodigo { get; set; }
        public int mas_seriedocext { get; set; }
        public int mas_numerodocext { get; set; }
        public int mas_situacao { get; set; }
        public string mas_meiopagamento { get; set; }
        /// <summary>
        /// Identifier built by Documentos.GetDocID from centre, company, type and number with "-"
        /// as the separator.
        /// </summary>
        public string documento { get; set; }
        public string mas_tipodocext { get; set; }
        public string operador { get; set; }
        public string aditional1 { get; set; }
        public string aditional2 { get; set; }
        public string EntityName { get; set; }
        public string EntityCountryId { get; set; }
        public string EntityVATNumber { get; set; }
        public string EntityStreetName { get; set; }
        public string EntityPostal { get; set; }
        public DateTime? mas_dataanul { get; set; }
        public int mas_idmotivoanul { get; set; }
        public string mas_obsmotivoanul { get; set; }
        public string IdentityExternalID { get; set; }
        public string VatNo { get; set; }
        public string EntMB { get; set; }
        public string RefMB { get; set; }
        public string EntCTT { get; set; }
        public string RefOptCTT { get; set; }
        public string EntBanc { get; set; }
        public string RefBanc { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Localised text: a prompt-payment phrase when the entity has no term, otherwise a message
        /// formatted with its days.
        /// </summary>
        public string PaymentTerm { get; set; }
        public string FileBase64 { get; set; }

        public List<IDocumentLine> Details { get; set; }
        public List<ITaxLine> TaxInfo { get; set; }
        /// <summary>
        /// PrepareInvoice leaves this null unless the document type is "NC".
        /// </summary>
        public IEnumerable<IBillingReference> BillingReferences { get; set; }
        public List<IReceipt> Receipts { get; set; }
        public IAccountingParty SupplierParty { get; set; }
        public IAccountingParty CustomerParty { get; set; }

    }
}
