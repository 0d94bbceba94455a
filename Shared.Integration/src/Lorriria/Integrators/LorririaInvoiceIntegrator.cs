/*
 * Sends local documents (IDocument) to the Lorriria receipt-document service and copies the
 * service's answer back onto them. Each write method first translates the document into a
 * LorririaErpDocReceita. A Fill helper then stamps the action and emission codes, and the method
 * reads the static TokenID and posts through a new LorririaErpDocReceitaArea. A non-null reply
 * goes through FillResult, which overwrites external ids, totals, fiscal fields, customer data and
 * lines on the caller's object. Query methods wrap each returned record in a LorririaDUL, and one
 * LogWriter per instance is created lazily on the first write and reused.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Erp.Data;
using Shared.Integration.Lorriria.Erp.Areas;
using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Interfaces;
using Shared.Integration.FEAP.Data;
using System.IO;
using Shared.Integration.Interfaces.Data;
using System.Linq;
using static Shared.Integration.Common.Configuration;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Integrators
{
    /// <summary>
    /// Implements IInvoiceIntegrator by translating documents to LorririaErpDocReceita, setting the
    /// action code, posting them through LorririaErpDocReceitaArea and copying the returned data back
    /// onto the same IDocument.
    /// </summary>
    public class LorririaInvoiceIntegrator : IInvoiceIntegrator
    {
        #region Configuration

        /// <summary>
        /// Shared by all instances: null means the configuration has not been read yet. The first
        /// read of NcPositiveUnitValue fills it, and every later read reuses that value, so a
        /// configuration change after that point is not seen.
        /// </summary>
        private static bool? ncPositiveUnitValue = null;
        public static bool NcPositiveUnitValue
        {
            get
            {
                if (!ncPositiveUnitValue.HasValue)
                {
                    SetNcPositiveUnitValueConfig();
                }

                return ncPositiveUnitValue.GetValueOrDefault(false);
            }
        }

        private static void SetNcPositiveUnitValueConfig()
        {
            bool value = false;

            // Uses the first entry in Additions that starts with "ncpositiveunitvalue=", matched
            // case-sensitively. A null Additions list or no matching entry leaves the setting
            // false.
            string config = InvoiceIntegrationConfig.Additions?.FirstOrDefault(e => e.StartsWith("ncpositiveunitvalue="));
            if (!string.IsNullOrWhiteSpace(config))
            {
                // For "ncpositiveunitvalue=1", data[1] is "1", the text between the first and any
                // second '='.
                string[] data = config.Split(new[] { '=' });
                int val = 0;

                try
                {
                    // Any conversion failure, such as an empty value or "true", leaves val at 0.
                    // That means only a value that converts to exactly 1 turns the flag on; "2"
                    // also gives false.
                    val = Convert.ToInt32(data[1]);
                }
                catch 
                {
                    //do nothing
                }

                value = (val == 1);
            }

            // Stored even when no entry was found, so the lookup runs only once.
            ncPositiveUnitValue = value;
        }

        #endregion

        /// <summary>
        /// One entity integrator per instance; GetEntity and InsertEntity only forward to it.
        /// </summary>
        LorririaEntityIntegrator entityIntegrator = new LorririaEntityIntegrator();

        public IDataEntity GetEntity(string vat)
        {
            return entityIntegrator.Get(vat);
        }

        public IOperationResult InsertEntity(IDataEntity entity)
        {
            return entityIntegrator.Insert(entity);
        }

        /// <summary>
        /// Marks the translated copy as a cancellation and posts it without a logger. If the
        /// translation or the reply is null, the input comes back unchanged; otherwise FillResult
        /// writes the cancellation data onto it. CreateIR also calls this when totals disagree.
        /// </summary>
        public IDocument CancelInvoice(IDocument invoice)
        {
            LorririaErpDocReceita erpDoc = null;

            // The translator is disposed right after its one Translate call. The cast assumes it
            // returns a LorririaErpDocReceita.
            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                erpDoc = (LorririaErpDocReceita)translator.Translate(invoice, false);
            }

            if (erpDoc != null)
            {
                FillCancelInvoice(erpDoc);

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, null);
                if (resultdoc != null)
                {
                    invoice = FillResult(invoice, resultdoc);
                }
            }

            return invoice;
        }

        /// <summary>
        /// Builds a fresh LorririaDUL from the service record; returns null when the service returns
        /// nothing.
        /// </summary>
        public IDocument ConsultInvoice(int detail, int externalId)
        {
            IDocument doc = null;

            var area = new LorririaErpDocReceitaArea();
            var tokenId = LorririaAuthenticationAdapter.TokenID;

            // The area's Get takes the external id first and the detail level second, the reverse
            // of this method's parameters.
            var resultRead = area.Get(externalId, detail, tokenId);
            if (resultRead != null)
            {
                doc = CreateDocument(resultRead);
            }

            return doc;
        }

        /// <summary>
        /// Refreshes the document in place from its stored external id, always at detail level 3. A
        /// missing or non-numeric mas_idexterno skips the service call and returns the document
        /// unchanged.
        /// </summary>
        public IDocument ConsultInvoice(IDocument invoice)
        {
            var area = new LorririaErpDocReceitaArea();
            var tokenId = LorririaAuthenticationAdapter.TokenID;

            LorririaErpDocReceita resultRead = null;

            int idExterno = 0;
            if (int.TryParse(invoice.mas_idexterno, out idExterno))
            {
                resultRead = area.Get(idExterno, 3, tokenId);
            }

            if (resultRead != null)
            {
                invoice = FillResult(invoice, resultRead);
            }

            return invoice;
        }

        /// <summary>
        /// Returns null rather than an empty list when the service returns null. Otherwise it
        /// returns one LorririaDUL per returned record, in the service's order.
        /// </summary>
        public IEnumerable<IDocument> ConsultInvoiceList(int detail, int anodoc, int? iddocp, int idtpdocum, string nif, string codserv, string datadoc, string datalimpag)
        {
            List<IDocument> documents = null;
            var area = new LorririaErpDocReceitaArea();
            var tokenId = LorririaAuthenticationAdapter.TokenID;
            var resultRead = area.Get(detail, anodoc, iddocp, idtpdocum, nif, codserv, datadoc, datalimpag, tokenId);

            if (resultRead != null)
            {
                documents = new List<IDocument>();
                foreach (var dul in resultRead)
                {
                    documents.Add(CreateDocument(dul));
                }
            }
            return documents;
        }

        /// <summary>
        /// Same shape as ConsultInvoiceList but reads paid documents through DocPagos. A null from
        /// the service again gives null.
        /// </summary>
        public IEnumerable<IDocument> GetReceipts(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop)
        {
            List<IDocument> documents = null;
            var area = new LorririaErpDocReceitaArea();
            var tokenId = LorririaAuthenticationAdapter.TokenID;
            var resultRead = area.DocPagos(detail, anodoc, iddocp, idtpdocum, codserv, datapag, idpagamentop, tokenId);

            if (resultRead != null)
            {
                documents = new List<IDocument>();
                foreach (var dul in resultRead)
                {
                    documents.Add(CreateDocument(dul));
                }
            }
            return documents;
        }

        /// <summary>
        /// Sends the token passed in by the caller to SyncPag and returns the service records as
        /// they come, without turning them into IDocument.
        /// </summary>
        public List<LorririaErpDocReceita> SyncPayments(int anodoc, int idtpdocum, string nif, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            var area = new LorririaErpDocReceitaArea();
            var tokenId2 = LorririaAuthenticationAdapter.TokenID;

            return area.SyncPag(anodoc, idtpdocum, nif, codserv, datapag, idpagamentop, tokenId);
        }

        /// <summary>
        /// Created by the write methods on first use and kept for later calls on this instance. If
        /// creation throws, it stays null and posts go out with a null logger.
        /// </summary>
        LogWriter logger;

        /// <summary>
        /// Before translation, makes sure the observations carry the fixed availability sentence so
        /// it reaches the posted document. An empty value is replaced by it, text without it gets
        /// it on a new line, and text that already has it is left alone. The caller's document
        /// keeps this change even if the post fails.
        /// </summary>
        public IDocument CreateInvoice(IDocument invoice)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                if (string.IsNullOrWhiteSpace(invoice.mas_obs))
                {
                    invoice.mas_obs = "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }
                else if (!invoice.mas_obs.Contains("Os artigos/serviços foram colocados à disposição do adquirente nesta data."))
                {
                    invoice.mas_obs += Environment.NewLine + "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }

                erpDoc = (LorririaErpDocReceita)translator.Translate(invoice, false);
            }

            if (erpDoc != null)
            {
                // FillInvoice resets TpActividade to "S", so the VAT-number override below must
                // come after it. A VAT number starting with "5" switches the activity to "C".
                FillInvoice(erpDoc);

                if (invoice.VatNo.StartsWith("5"))
                    erpDoc.TpActividade = "C";

                try
                {
                    // The log file is LORRIRIA.log in a Log folder under the application base
                    // directory. Errors while creating it are swallowed so the post still runs.
                    if (logger == null)
                        logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log", "LORRIRIA.log"), 5);
                }
                catch
                {
                    //do nothing
                }

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, logger);
                if (resultdoc != null)
                {
                    invoice = FillResult(invoice, resultdoc);
                }
            }
            return invoice;
        }

        /// <summary>
        /// Posts a payment with action "R" instead of an emission, and no Fill helper runs. When
        /// the translated document has no IdDoc, the invoice id IdDocFact is sent in its place.
        /// </summary>
        public IDocument CreateReceipt(IDocument receipt)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                erpDoc = (LorririaErpDocReceita)translator.Translate(receipt, false);
            }

            if (erpDoc != null)
            {
                try
                {
                    if (logger == null)
                        logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log", "LORRIRIA.log"), 5);
                }
                catch
                {
                    //do nothing
                }

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                erpDoc.Accao = "R";

                // create records whether IdDoc was 0 before the substitution below, since the
                // substitution overwrites it. Example: IdDoc 0 and IdDocFact 812 post with IdDoc
                // 812. The receipt's mas_idexterno then becomes "REC." plus the IdDoc returned by
                // the service.
                bool create = erpDoc.IdDoc == 0;
                erpDoc.IdDoc = erpDoc.IdDoc == 0 ? erpDoc.IdDocFact : erpDoc.IdDoc;
                var resultdoc = area.PostPayment(erpDoc, tokenId, logger);
                // When the document already had an IdDoc, the payment is still posted but the
                // reply is discarded. In that case the receipt comes back unchanged.
                if (resultdoc != null & create)
                {
                    receipt = FillResult(receipt, resultdoc);
                    receipt.mas_idexterno = "REC." + receipt.mas_idexterno;
                }
            }
            return receipt;
        }

        /// <summary>
        /// Emits the document as an invoice, then checks the total the service returned against the
        /// local total. If they agree, it posts a receipt for the same document straight away. If
        /// they differ, it cancels the document it just emitted and throws with both totals.
        /// </summary>
        public IDocument CreateIR(IDocument ir)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                erpDoc = (LorririaErpDocReceita)translator.Translate(ir, false);
            }

            if (erpDoc != null)
            {
                FillInvoice(erpDoc);

                if (ir.VatNo.StartsWith("5"))
                    erpDoc.TpActividade = "C";

                try
                {
                    if (logger == null)
                        logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log", "LORRIRIA.log"), 5);

                    // Logs the entity id and each line's quantity, unit price and discount,
                    // showing nulls as 0. Any failure, including a null logger, is swallowed.
                    string log = "";
                    log += "entidade: " + erpDoc.Identidade.ToString() + Environment.NewLine;
                    foreach (var det in erpDoc.Details)
                    {
                        log += "detail: Qt: " + det.Quantidade.GetValueOrDefault(0).ToString() + " PU: " + det.ValUnit.GetValueOrDefault(0).ToString()
                            + " Desconto: " + det.ValorDesc.GetValueOrDefault(0).ToString() + Environment.NewLine;
                    }
                    log += Environment.NewLine;
                    logger.LogEntry(log);
                }
                catch
                {
                    //do nothing
                }

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, logger);
                if (resultdoc != null)
                {
                    ir = FillResult(ir, resultdoc);

                    // Both sides are compared as absolute values, and a null counts as 0. So a
                    // local -50.00 matches a returned 50.00, while 50.00 against 49.99 goes to
                    // cancellation.
                    if (Math.Abs(ir.mas_total.GetValueOrDefault(0)) == Math.Abs(ir.mas_totalexterno.GetValueOrDefault(0)))
                        CreateReceipt(ir);
                    else
                    {
                        // CancelInvoice works on ir as already updated by FillResult and may
                        // overwrite its fields before the exception. The caller sees only the
                        // exception.
                        CancelInvoice(ir);
                        throw new Exception("Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = " + ir.mas_total.GetValueOrDefault(0).ToString("F") +
                            " - Valor da Fatura no Integrador = " + ir.mas_totalexterno.GetValueOrDefault(0).ToString("F") + Environment.NewLine);
                    }
                }
            }
            return ir;
        }

        /// <summary>
        /// Asks the translator for positive values, and FillNC marks the document as emission type
        /// 2. Apart from that, it runs the same way as CreateInvoice but without the observations
        /// text.
        /// </summary>
        public IDocument CreateNC(IDocument invoice)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                var positiveValues = true;
                erpDoc = (LorririaErpDocReceita)translator.Translate(invoice, positiveValues);
            }

            if (erpDoc != null)
            {
                FillNC(erpDoc);

                if (invoice.VatNo.StartsWith("5"))
                    erpDoc.TpActividade = "C";

                try
                {
                    if (logger == null)
                        logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log", "LORRIRIA.log"), 5);
                }
                catch
                {
                    //do nothing
                }

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, logger);
                if (resultdoc != null)
                {
                    invoice = FillResult(invoice, resultdoc);
                }
            }

            return invoice;
        }

        /// <summary>
        /// Same steps as CreateNC, but with the translator's default sign handling and emission
        /// type 3 from FillND.
        /// </summary>
        public IDocument CreateND(IDocument invoice)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                erpDoc = (LorririaErpDocReceita)translator.Translate(invoice, false);
            }

            if (erpDoc != null)
            {
                FillND(erpDoc);

                if (invoice.VatNo.StartsWith("5"))
                    erpDoc.TpActividade = "C";

                try
                {
                    if (logger == null)
                        logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log", "LORRIRIA.log"), 5);
                }
                catch
                {
                    //do nothing
                }

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, logger);
                if (resultdoc != null)
                {
                    invoice = FillResult(invoice, resultdoc);
                }
            }

            return invoice;
        }

        /// <summary>
        /// Requests the PDF for one service document id and returns the bytes from the area's
        /// reply.
        /// </summary>
        public byte[] GetPDF(int idDoc)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            LorririaErpPDF64 pdf = new LorririaErpPDF64() { IdDoc = idDoc };
            string tokenID = LorririaAuthenticationAdapter.TokenID;

            LorririaErpPDF64Area area = new LorririaErpPDF64Area();
            pdf = area.Get(pdf, tokenID);

            byte[] bytes = pdf.Bytes;

            stopwatch.Stop();
            long time = stopwatch.ElapsedMilliseconds;

            return bytes;
        }

        /// <summary>
        /// Posts with action "S" and no Fill helper, then discards the reply. It returns the same
        /// document without copying any result onto it.
        /// </summary>
        public IDocument SimulateInvoice(IDocument invoice)
        {
            LorririaErpDocReceita erpDoc = null;

            using (var translator = new EsportDocumentToLorririaErpDocTranslator())
            {
                erpDoc = (LorririaErpDocReceita)translator.Translate(invoice, false);
            }

            if (erpDoc != null)
            {
                erpDoc.Accao = "S";

                var area = new LorririaErpDocReceitaArea();
                var tokenId = LorririaAuthenticationAdapter.TokenID;

                var resultdoc = area.Post(erpDoc, tokenId, null);
            }

            return invoice;
        }

        #region Private Methods

        private IDocument CreateDocument(LorririaErpDocReceita dul)
        {
            // Wraps service records returned by queries in LorririaDUL, which has no local document
            // data.
            IDocument doc = new LorririaDUL();
            FillResult(doc, dul);

            return doc;
        }

        /// <summary>
        /// Action "A" with today's local date written as dd/MM/yyyy, plus a fixed reason id and
        /// reason text.
        /// </summary>
        private void FillCancelInvoice(LorririaErpDocReceita invoice)
        {
            invoice.Accao = "A";
            invoice.DataAnul = DateTime.Now.ToString("dd/MM/yyyy");
            invoice.IdMotivoAnul = 2; //ID VALIDO
            invoice.ObsMotivoAnul = "Registo cancelado por erro da operação";
        }

        /// <summary>
        /// FillInvoice, FillNC and FillND differ only in TipoEmissao (0, 2 and 3). All three set
        /// action "E" and activity "S", which callers may then change to "C".
        /// </summary>
        private void FillInvoice(LorririaErpDocReceita invoice)
        {
            invoice.Accao = "E";
            invoice.TipoEmissao = 0;
            invoice.TpActividade = "S"; // ´S´ – Prestação de Serviços; ´C´ – Prestação de Serviços Câmbios;
        }

        private void FillNC(LorririaErpDocReceita invoice)
        {
            invoice.Accao = "E";
            invoice.TipoEmissao = 2;
            invoice.TpActividade = "S"; // ´S´ – Prestação de Serviços; ´C´ – Prestação de Serviços Câmbios;
        }

        private void FillND(LorririaErpDocReceita invoice)
        {
            invoice.Accao = "E";
            invoice.TipoEmissao = 3;
            invoice.TpActividade = "S"; // ´S´ – Prestação de Serviços; ´C´ – Prestação de Serviços Câmbios;
        }

        /// <summary>
        /// Writes the service fields onto the given document and returns that same instance. Totals
        /// are stored as absolute values, so a negative total comes back positive, and Situacao
        /// falls back to 0 when it cannot be parsed.
        /// </summary>
        private IDocument FillResult(IDocument invoice, LorririaErpDocReceita outputDoc)
        {
            invoice.mas_idexterno = outputDoc.IdDoc.ToString();
            invoice.mas_seriedocext = outputDoc.SerieDoc;
            invoice.mas_numerodocext = outputDoc.NumeroDoc;
            invoice.mas_totalexterno = ParseABSValue(outputDoc.TotalDoc);
            invoice.mas_datapag = DateUtilities.ParseDateFromString(outputDoc.DataPag);
            invoice.mas_situacao = Parser.Parse<int>(outputDoc.Situacao, 0);
            invoice.mas_idmotivoanul = outputDoc.IdMotivoAnul;
            invoice.mas_dataanul = DateUtilities.ParseDateFromString(outputDoc.DataAnul);
            invoice.mas_obsmotivoanul = outputDoc.ObsMotivoAnul;
            invoice.EntMB = outputDoc.EntMB;
            invoice.EntCTT = outputDoc.EntCTT;
            invoice.EntBanc = outputDoc.EntBanc;
            invoice.RefBanc = outputDoc.RefBanc;
            invoice.RefMB = outputDoc.RefMB;
            invoice.RefOptCTT = outputDoc.RefOptCTT;
            invoice.mas_cripta = outputDoc.Hash;
            invoice.mas_softwarecertificatenumber = outputDoc.Certificado;
            invoice.mas_identificacaoDocumento = outputDoc.IdentificacaoDocumento;
            invoice.mas_codvalidacaoserieAT = outputDoc.ATCUD;
            invoice.mas_keyversion = outputDoc.VersaoChavePrivada;
            invoice.mas_QRCode = outputDoc.QRCode;

            // Creates the customer party if it is missing. The same entity data is written both to
            // CustomerParty and to the flat Entity* properties.
            if (invoice.CustomerParty == null)
                invoice.CustomerParty = new AccountingParty();

            invoice.CustomerParty.Name = outputDoc.EntityName;
            invoice.CustomerParty.CountryId = outputDoc.EntityCountry;
            invoice.CustomerParty.VAT = outputDoc.EntityVatNo;
            invoice.CustomerParty.StreetName = outputDoc.EntityAddress;
            invoice.CustomerParty.Postal = outputDoc.EntityZipCode;
            invoice.EntityName = outputDoc.EntityName;
            invoice.EntityCountryId = outputDoc.EntityCountry;
            invoice.EntityVATNumber = outputDoc.EntityVatNo;
            invoice.EntityStreetName = outputDoc.EntityAddress;
            invoice.EntityPostal = outputDoc.EntityZipCode;

            if (invoice.Details != null && invoice.Details.Count > 0)
            {
                foreach (var detail in invoice.Details)
                {
                    detail.det_idexterno = outputDoc.Details.FirstOrDefault(c => c.Ordem == detail.det_nordem)?.IdLinha.ToString();
                    detail.det_total = ParseABSValue(outputDoc.Details.FirstOrDefault(c => c.Ordem == detail.det_nordem)?.Total);
                }
            }
            else
            {
                // A document read from the service (no local lines) takes the service's lines.
                invoice.Details = outputDoc.Details.Select(l => (IDocumentLine)new ZendelinDetailLine { valunit = l.ValUnit, det_quant = l.Quantidade, det_total = l.Total,
                    det_descricao = l.Descricao, det_destotal = l.ValorDesc, det_perciva = l.TaxaIVA }).ToList();
            }
            // TaxInfo is only defaulted to an empty list and is never filled from the reply.
            invoice.TaxInfo = invoice.TaxInfo ?? new List<ITaxLine>();

            // Replaced by the reply's payment list even when that list is null.
            invoice.Receipts = outputDoc.PaymentList;

            return invoice;
        }

        /// <summary>
        /// Absolute value that keeps null as null: -7.5 becomes 7.5, and null stays null.
        /// </summary>
        private decimal? ParseABSValue(decimal? input)
        {
            decimal? value = null;
            if (input.HasValue)
                value = Math.Abs(input.Value);

            return value;
        }

        /// <summary>
        /// Parses the text with Parser, using null as the default, then takes its absolute value
        /// through the overload above.
        /// </summary>
        private decimal? ParseABSValue(string value)
        {
            return ParseABSValue(Parser.Parse<decimal?>(value, null));
        }

        #endregion
    }
}
