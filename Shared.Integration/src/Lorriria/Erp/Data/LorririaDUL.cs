/*
 * Holds one ERP document as plain settable properties and implements IDocument, so the
 * integrator's query methods can return it. LorririaInvoiceIntegrator.CreateDocument creates an
 * empty instance and FillResult copies the service record into it: ids, series, number, totals,
 * dates, payment references, certification data, entity data, lines and payments. The four
 * null-returning members have no setter, so nothing can store a value in them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Shared.Integration.FEAP.Data;
using System.ComponentModel.DataAnnotations;
using System.Xml.Schema;
using Shared.Integration.Interfaces;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Erp.Data
{
    /// <summary>
    /// IDocument built from service query results; dates, VAT number and identity id always read as
    /// null here.
    /// </summary>
    public class LorririaDUL : IDocument
    {
        public string EntBanc { get; set; }
        public string EntCTT { get; set; }
        public string EntMB { get; set; }
        public string mas_centro { get; set; }
        public string mas_codtd { get; set; }
        public string mas_empid { get; set; }
        public string mas_numero { get; set; }
        /// <summary>
        /// FillResult parses this from the service's DataAnul text.
        /// </summary>
        public DateTime? mas_dataanul { get; set; }
        /// <summary>
        /// Always null; issue date is not carried by this type.
        /// </summary>
        public DateTime? mas_dataemi
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Always null; payment due date is not carried by this type.
        /// </summary>
        public DateTime? mas_datalimpag
        {
            get
            {
                return null;
            }
        }

        public DateTime? mas_datapag { get; set; }
        /// <summary>
        /// Holds the service IdDoc as text; ConsultInvoice(IDocument) queries only when it parses
        /// as an int.
        /// </summary>
        public string mas_idexterno { get; set; }
        public int mas_idmotivoanul { get; set; }
        public int mas_numerodocext { get; set; }
        public string mas_obs { get; set; }
        public string mas_obsmotivoanul { get; set; }
        public string mas_referenciaexterno { get; set; }
        public string mas_regiao { get; set; }
        public int mas_seriedocext { get; set; }
        /// <summary>
        /// FillResult parses the service's Situacao text, passing 0 as the parser's fallback.
        /// </summary>
        public int mas_situacao { get; set; }
        /// <summary>
        /// Set from the service total as an absolute value; CreateIR compares it with mas_total by
        /// absolute value.
        /// </summary>
        public decimal? mas_totalexterno { get; set; }
        /// <summary>
        /// FillResult never sets this, so on a queried record it stays null.
        /// </summary>
        public decimal? mas_total { get; set; }
        public decimal? mas_desconto { get; set; }
        public string mas_tipodocext { get; set; }
        public string mas_atcud { get; set; }
        /// <summary>
        /// Always null; no identity id is available for service records.
        /// </summary>
        public string IdentityExternalID
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Always null, so code calling VatNo.StartsWith on it would throw.
        /// </summary>
        public string VatNo
        {
            get
            {
                return null;
            }
        }

        public string RefBanc { get; set; }
        public string RefMB { get; set; }
        public string RefOptCTT { get; set; }
        public string tdo_cntcentro { get; set; }
        public string tdo_cntcodigo { get; set; }
        public string mas_meiopagamento { get; set; }

        public string operador { get; set; }
        public string documento { get; set; }
        public string aditional1 { get; set; }
        public string aditional2 { get; set; }
        public string message { get; set; }

        /// <summary>
        /// On a fresh instance this is null, so FillResult fills it with lines built from the
        /// service's lines instead of matching by det_nordem.
        /// </summary>
        public List<IDocumentLine> Details { get; set; }
        /// <summary>
        /// FillResult replaces this with the service's payment list.
        /// </summary>
        public List<IReceipt> Receipts { get; set; }
        /// <summary>
        /// FillResult does not set this; it stays null on queried records.
        /// </summary>
        public IAccountingParty SupplierParty { get; set; }
        /// <summary>
        /// FillResult creates this when null and fills it with the same entity data it also copies
        /// into the Entity properties below.
        /// </summary>
        public IAccountingParty CustomerParty { get; set; }
        public string mas_softwarecertificatenumber { get; set; }
        public string mas_cripta { get; set; }
        public string mas_QRCode { get; set; }
        public int mas_keyversion { get; set; }
        public string mas_codvalidacaoserieAT { get; set; }
        public string mas_identificacaoDocumento { get; set; }
        public string PaymentTerm { get; set; }
        public string FileBase64 { get; set; }
        public DateTime? mas_dataven { get; set; }
        public decimal mas_ivatotal { get; set; }

        public string EntityName { get; set; }
        public string EntityCountryId { get; set; }
        public string EntityVATNumber { get; set; }
        public string EntityStreetName { get; set; }
        public string EntityPostal { get; set; }
        
        /// <summary>
        /// FillResult sets an empty list when this is null, so queried records never hold null
        /// here.
        /// </summary>
        public List<ITaxLine> TaxInfo { get; set; }
        /// <summary>
        /// FillResult does not set this; it stays null on queried records.
        /// </summary>
        public IEnumerable<IBillingReference> BillingReferences { get; set; }
    }
}
