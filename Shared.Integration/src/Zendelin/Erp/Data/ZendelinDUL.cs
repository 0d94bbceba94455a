/*
 * Holds a fiscal document for the IDocument contract as mostly settable properties: header and
 * numbering values, payment references, certification fields, entity details and child
 * collections. Four members are getter-only and fixed to null: mas_dataemi, mas_datalimpag,
 * IdentityExternalID and VatNo, so this type cannot carry values for them. No collection is
 * initialised, so Details, Receipts, TaxInfo and BillingReferences stay null until a caller
 * assigns them.
 */
using System;
using System.Collections.Generic;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinDUL : IDocument
    {
        public string EntBanc { get; set; }
        public string EntCTT { get; set; }
        public string EntMB { get; set; }
        public string mas_centro { get; set; }
        public string mas_codtd { get; set; }
        public string mas_empid { get; set; }
        public string mas_numero { get; set; }
        public DateTime? mas_dataanul { get; set; }
        public DateTime? mas_dataemi { get { return null; } }
        public DateTime? mas_datalimpag { get { return null; } }
        public DateTime? mas_datapag { get; set; }
        public string mas_idexterno { get; set; }
        /// <summary>
        /// mas_idmotivoanul, mas_numerodocext, mas_seriedocext, mas_situacao and mas_keyversion are
        /// non-nullable ints, so an unset value reads as 0 and cannot be told apart from a real 0.
        /// </summary>
        public int mas_idmotivoanul { get; set; }
        public int mas_numerodocext { get; set; }
        public string mas_obs { get; set; }
        public string mas_obsmotivoanul { get; set; }
        public string mas_referenciaexterno { get; set; }
        public string mas_regiao { get; set; }
        public int mas_seriedocext { get; set; }
        public int mas_situacao { get; set; }
        /// <summary>
        /// These totals are nullable, so a missing amount differs from zero, unlike mas_ivatotal,
        /// which reads 0 when unset.
        /// </summary>
        public decimal? mas_totalexterno { get; set; }
        public decimal? mas_total { get; set; }
        public decimal? mas_desconto { get; set; }
        public string mas_tipodocext { get; set; }
        public string mas_atcud { get; set; }
        public string IdentityExternalID { get { return null; } }
        public string VatNo { get { return null; } }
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
        public List<IDocumentLine> Details { get; set; }
        public List<IReceipt> Receipts { get; set; }
        public IAccountingParty SupplierParty { get; set; }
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
        
        /// <summary>
        /// The flat Entity fields are independent of CustomerParty and SupplierParty; nothing here
        /// keeps them consistent.
        /// </summary>
        public string EntityName { get; set; }
        public string EntityCountryId { get; set; }
        public string EntityVATNumber { get; set; }
        public string EntityStreetName { get; set; }
        public string EntityPostal { get; set; }

        public List<ITaxLine> TaxInfo { get; set; }

        public IEnumerable<IBillingReference> BillingReferences { get; set; }
    }
}
