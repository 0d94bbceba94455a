/*
 * Holds the connection credentials and the data shapes for a document and its lines, used by the
 * sales web-service integration. WsPriCredentials is one lazily built instance per process, and
 * its endpoint and login values are copied from the invoice integration configuration the first
 * time it is used. WsPriDocument and WsPriDocumentLine are plain settable containers linked
 * through Details, and a few of their interface members are fixed rather than stored.
 */
using Shared.AccessControl.Interfaces;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Integration.WsPrimavera.wsPri;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Shared.Integration.WsPrimavera.Data
{
    public sealed class WsPriCredentials : IServiceCredentials
    {

        #region Private Atributes

        /// <summary>
        /// Lazy&lt;T&gt; with the default constructor runs the factory only once, even when several
        /// threads read SingleInstance at the same moment, so configuration is read a single time
        /// per process.
        /// </summary>
        private static readonly Lazy<WsPriCredentials> singleInstance =
                    new Lazy<WsPriCredentials>(() => { return new WsPriCredentials(); });

        #endregion Private Atributes

        #region Constructor

        /// <summary>
        /// Private, so SingleInstance is the only way to get an instance. Values are copied at
        /// first access, so later configuration changes are not picked up. The properties stay
        /// settable, and a change made by one caller is seen by every other caller.
        /// </summary>
        private WsPriCredentials()
        {
            EndPointString = Common.Configuration.InvoiceIntegrationConfig.EndPointString;
            Seed = Common.Configuration.InvoiceIntegrationConfig.Seed;
            // Identity, not Token, receives the configured token; Token stays null unless a caller
            // assigns it.
            Identity = Common.Configuration.InvoiceIntegrationConfig.Token;
            UserName = Common.Configuration.InvoiceIntegrationConfig.UserName;
            Password = Common.Configuration.InvoiceIntegrationConfig.Password;
        }

        #endregion Constructor

        #region Implements IServiceCredentials   
        public static WsPriCredentials SingleInstance { get { return singleInstance.Value; } }
        public string System { get; set; }
        public string[] Additions { get; set; }
        public string EndPointString { get; set; }
        public Uri EndPointUri { get; set; }
        /// <summary>
        /// TokenType and TimeToExpire are not filled from configuration, so they read 0 until
        /// assigned.
        /// </summary>
        public int TokenType { get; set; }
        public string Identity { get; set; }
        public string Password { get; set; }
        public string Seed { get; set; }
        public string Token { get; set; }
        public string UserName { get; set; }
        public int TimeToExpire { get; set; }
		#endregion
	}


	/// <summary>
	/// No member validates or computes anything, so amounts such as mas_total and mas_ivatotal hold
	/// whatever the caller supplies.
	/// </summary>
	public class WsPriDocument : IDocument
	{
		public string EntBanc { get; set; }
		public string EntCTT { get; set; }
		public string EntMB { get; set; }
		public string mas_centro { get; set; }
		public string mas_codtd { get; set; }
		public string mas_empid { get; set; }
		public string mas_numero { get; set; }
		public DateTime? mas_dataanul { get; set; }
		/// <summary>
		/// Expression-bodied and get-only, so this and mas_datalimpag always return null and cannot
		/// be set on this type.
		/// </summary>
		public DateTime? mas_dataemi => null;
		public DateTime? mas_datalimpag => null;
		public DateTime? mas_datapag { get; set; }
		public string mas_idexterno { get; set; }
		public int mas_idmotivoanul { get; set; }
		public int mas_numerodocext { get; set; }
		public string mas_obs { get; set; }
		public string mas_obsmotivoanul { get; set; }
		public string mas_referenciaexterno { get; set; }
		public string mas_regiao { get; set; }
		public int mas_seriedocext { get; set; }
		public int mas_situacao { get; set; }
		public decimal? mas_totalexterno { get; set; }
		public decimal? mas_total { get; set; }
		public decimal? mas_desconto { get; set; }
		public string mas_tipodocext { get; set; }
		public string mas_atcud { get; set; }
		/// <summary>
		/// Like the two dates above, IdentityExternalID and VatNo always return null.
		/// </summary>
		public string IdentityExternalID => null;
		public string VatNo => null;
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
		/// <summary>
		/// Unlike the other amounts this is not nullable, so an unset value reads 0 rather than
		/// null.
		/// </summary>
		public decimal mas_ivatotal { get; set; }
		public string EntityName { get; set; }
		public string EntityCountryId { get; set; }
		public string EntityVATNumber { get; set; }
		public string EntityStreetName { get; set; }
		public string EntityPostal { get; set; }
		public List<ITaxLine> TaxInfo { get; set; }
		public IEnumerable<IBillingReference> BillingReferences { get; set; }
	}

	/// <summary>
	/// Quantities, prices and totals are stored as given, and no line total is derived from
	/// det_quant and valunit here.
	/// </summary>
	public class WsPriDocumentLine : IDocumentLine
	{
		public string ID { get; set; }
		public int? det_nordem { get; set; }
		public string ser_cntcodigo { get; set; }
		public int det_prodid { get; set; }
		public string det_descricao { get; set; }
		public string det_observacao { get; set; }
		public decimal? det_quant { get; set; }
		public decimal? valunit { get; set; }
		public decimal? det_perciva { get; set; }
		public string det_ivacategory { get; set; }
		public string TaxExemptionReasonCode { get; set; }
		public string TaxExemptionReason { get; set; }
        public int det_iddesc { get; set; }
        public decimal? det_taxadesc { get; set; }
		public decimal? det_total { get; set; }
		public decimal? det_destotal { get; set; }
		/// <summary>
		/// Get-only with no initializer or constructor, so it reads 0 for every instance.
		/// </summary>
		public int det_somaval { get; }
		public string det_idexterno { get; set; }
		public string det_ivaexterno { get; set; }
		/// <summary>
		/// Stays false unless a caller sets it.
		/// </summary>
		public bool isReceipt { get; set; } = false;
		public IEnumerable<IAllowanceCharge> Allowances { get; set; }
    }

}

#pragma warning restore
