/*
 * Sends sales documents to the Zendelin ERP document service and copies the ERP's answer back onto
 * the caller's IDocument. Most write operations follow one path. The translator turns the
 * IDocument into a ZendelinErpDocReceita, a Fill* helper or inline code sets the action and
 * emission fields, the service posts it with the current authentication token, and FillResult
 * writes the returned identifiers, totals, lines and taxes back onto the same IDocument. Query
 * methods wrap each ERP result in a fresh ZendelinDUL through CreateDocument. CreateIR chains a
 * post, a total check and either a receipt or a cancellation. Shared state is a lazily built
 * per-instance log writer and a static, once-read configuration flag.
 */
namespace Shared.Integration.Zendelin.Integrators
{
    using Shared.Integration.Zendelin.Adapters;
    using Shared.Integration.Zendelin.Erp.Areas;
    using Shared.Integration.Zendelin.Erp.Data;
    using Shared.Integration.Zendelin.Translators;
    using static Shared.Integration.Common.Configuration;
    using Shared.Integration.Interfaces;
    using Shared.Integration.Interfaces.Data;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class ZendelinInvoiceIntegrator : IInvoiceIntegrator
    {
        /// <summary>
        /// Entity lookups and inserts are delegated here unchanged; each integrator instance owns
        /// its own entity integrator.
        /// </summary>
        private ZendelinEntityIntegrator entityIntegrator = new ZendelinEntityIntegrator();
        /// <summary>
        /// Created on first use by CreateReceipt or CreateIR. If construction throws, the error is
        /// swallowed, the field stays null, and null is what gets passed to the service calls.
        /// </summary>
        private LogWriter logger;

        /// <summary>
        /// A null value means the configuration has not been read yet. Once set, even to false, it
        /// is never re-read for the life of the process.
        /// </summary>
        private static bool? ncPositiveUnitValue;
        public static bool NcPositiveUnitValue
        {
            get
            {
                // The first access parses the configuration; later accesses return the cached
                // value.
                if (!ncPositiveUnitValue.HasValue)
                {
                    SetNcPositiveUnitValueConfig();
                }
                return ncPositiveUnitValue.GetValueOrDefault();
            }
        }

        private static void SetNcPositiveUnitValueConfig()
        {
            var result = false;
            // Takes the first Additions entry with the prefix, e.g. "ncpositiveunitvalue=1". A
            // null Additions list yields null here, so the result stays false.
            var ncpositiveunitvalue = InvoiceIntegrationConfig.Additions?.FirstOrDefault(e => e.StartsWith("ncpositiveunitvalue=")); ;
            if (!string.IsNullOrWhiteSpace(ncpositiveunitvalue))
            {
                var split = ncpositiveunitvalue.Split('=');
                var value = 0;
                try
                {
                    // Splitting on '=' always gives at least two parts, because the prefix
                    // contains '='. An empty or non-numeric value such as "ncpositiveunitvalue=x"
                    // makes Convert throw, the catch leaves value at 0, and the result is false.
                    value = Convert.ToInt32(split[1]);
                }
                catch { }
                // Only the integer 1 enables the flag, so "ncpositiveunitvalue=2" and
                // "ncpositiveunitvalue=1=0" give false and true respectively.
                result = value == 1;
            }
            ncPositiveUnitValue = result;
        }

        public IDataEntity GetEntity(string vat)
        {
            return this.entityIntegrator.Get(vat);
        }

        public IOperationResult InsertEntity(IDataEntity entity)
        {
            return this.entityIntegrator.Insert(entity);
        }

        public IDocument CancelInvoice(IDocument invoice)
        {

            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                // The translator is disposed straight after translating. A null translation skips
                // the post, and the invoice is returned unchanged.
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(invoice);
            }

            if (erpInvoice != null)
            {
                // The cancellation fields are applied after translation, so they override whatever
                // the translator set for the action and cancellation data.
                this.FillCancelInvoice(erpInvoice);
                var service = new ZendelinErpDocReceitaArea();
                string _tokenId = ZendelinAuthenticationAdapter.TokenID;
                var result = service.Post(erpInvoice, _tokenId);
                if (result != null)
                {
                    // FillResult mutates and returns the same instance; if the service returns
                    // null, the invoice keeps its pre-call values.
                    invoice = this.FillResult(invoice, result);
                }
            }

            return invoice;
        }

        public IDocument ConsultInvoice(int detail, int externalId)
        {
            IDocument document = null;
            var service = new ZendelinErpDocReceitaArea();
            string _tokenId = ZendelinAuthenticationAdapter.TokenID;
            // The service takes the id first and the detail level second, which is the reverse of
            // this method's parameter order.
            var output = service.Get(externalId, detail, _tokenId);
            if (output != null)
            {
                // Returns null when the ERP has no result; otherwise it returns a new ZendelinDUL
                // filled from the response.
                document = CreateDocument(output);
            }
            return document;
        }

        public IDocument ConsultInvoice(IDocument invoice)
        {
            var service = new ZendelinErpDocReceitaArea();
            var _tokenId = ZendelinAuthenticationAdapter.TokenID;
            ZendelinErpDocReceita output = null;
            int externalId = 0;
            // The stored external id must be a plain integer. A value such as "REC.4711", which
            // CreateReceipt produces, fails TryParse, so no request is made and the invoice comes
            // back unchanged.
            if (int.TryParse(invoice.mas_idexterno, out externalId))
            {
                // Detail level 3 is fixed for this lookup.
                output = service.Get(externalId, 3, _tokenId);
            }

            if (output != null)
            {
                invoice = this.FillResult(invoice, output);
            }
            return invoice;
        }

        public IEnumerable<IDocument> ConsultInvoiceList(int detail, int anodoc, int? iddocp, int idtpdocum, string nif, string codserv, string datadoc, string datalimpag)
        {
            IList<IDocument> documents = null;
            var service = new ZendelinErpDocReceitaArea();
            string _tokenId = ZendelinAuthenticationAdapter.TokenID;
            var outputs = service.Get(detail, anodoc, iddocp, idtpdocum, nif, codserv, datadoc, datalimpag, _tokenId);
            // Null from the service gives null to the caller; an empty result gives an empty list.
            // Callers must handle both.
            if (outputs != null)
            {
                documents = new List<IDocument>();
                foreach (var output in outputs)
                {
                    documents.Add(this.CreateDocument(output));
                }
            }
            return documents;
        }

        public IEnumerable<IDocument> GetReceipts(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop)
        {
            List<IDocument> documents = null;
            var service = new ZendelinErpDocReceitaArea();
            string _tokenId = ZendelinAuthenticationAdapter.TokenID;
            // Paid-document query. As with ConsultInvoiceList, each result is mapped through
            // CreateDocument.
            var outputs = service.DocPagos(detail, anodoc, iddocp, idtpdocum, codserv, datapag, idpagamentop, _tokenId);
            if (outputs != null)
            {
                documents = new List<IDocument>();
                foreach (var output in outputs)
                {
                    documents.Add(this.CreateDocument(output));
                }
            }
            return documents;
        }

        public List<ZendelinErpDocReceita> SyncPayments(int anodoc, int idtpdocum, string nif, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            var service = new ZendelinErpDocReceitaArea();
            var _tokenId = ZendelinAuthenticationAdapter.TokenID;
            // Returns the raw ERP documents without mapping them to IDocument, and passes the
            // caller's tokenId argument to the service.
            return service.SyncPag(anodoc, idtpdocum, nif, codserv, datapag, idpagamentop,tokenId);                
        }

        public IDocument CreateInvoice(IDocument invoice)
        {
            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                // Adds the fixed availability sentence to the observations. The Contains check
                // keeps repeated calls from adding it twice, e.g. "Ref 12" becomes "Ref 12", a
                // newline, then the sentence. It runs before translation so the sentence reaches
                // the ERP document.
                if (string.IsNullOrWhiteSpace(invoice.mas_obs))
                {
                    invoice.mas_obs = "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }
                else if (!invoice.mas_obs.Contains("Os artigos/serviços foram colocados à disposição do adquirente nesta data."))
                {
                    invoice.mas_obs = invoice.mas_obs + Environment.NewLine + "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }
                
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(invoice);
            }

            if (erpInvoice != null)
            {
                this.FillInvoice(erpInvoice);
                // Must run after FillInvoice, which sets TpActividade to "S"; otherwise this
                // override would be lost. VatNo must be non-null here, or StartsWith throws.
                if (invoice.VatNo.StartsWith("5"))
                {
                    erpInvoice.TpActividade = "C";
                }
                var service = new ZendelinErpDocReceitaArea();
                var _tokenId = ZendelinAuthenticationAdapter.TokenID;

                var result = service.Post(erpInvoice, _tokenId);
                if (result != null)
                {
                    invoice = this.FillResult(invoice, result);
                }
            }
            return invoice;
        }




        public IDocument CreateReceipt(IDocument receipt)
        {
            ZendelinErpDocReceita erpReceipt = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                erpReceipt = (ZendelinErpDocReceita)translator.Translate(receipt);
            }

            if (erpReceipt != null)
            {
                try
                {
                    if (this.logger == null)
                    {
                        // The log lives in a "Log" folder under the application base directory.
                        // Any failure to create it is ignored so posting still happens.
                        this.logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Zendelin.log"), 5);
                    }
                }
                catch
                {
                }

                var service = new ZendelinErpDocReceitaArea();
                var _tokenId = ZendelinAuthenticationAdapter.TokenID;
                erpReceipt.Accao = "R";
                // Captured before IdDoc is overwritten below. Otherwise a receipt with no id of
                // its own would never be treated as new.
                var isNew = erpReceipt.IdDoc == 0;
                // With no IdDoc of its own, the receipt is posted against its invoice, e.g. IdDoc
                // 0 and IdDocFact 4711 gives IdDoc 4711.
                erpReceipt.IdDoc = erpReceipt.IdDoc == 0 ? erpReceipt.IdDocFact : erpReceipt.IdDoc;
                var output = service.PostPayment(erpReceipt, _tokenId, this.logger);
                // The response is copied back only for new receipts; an existing receipt keeps its
                // current fields.
                if (output != null && isNew)
                {
                    receipt = this.FillResult(receipt, output);
                    // Prefixes the ERP id, e.g. 4711 becomes "REC.4711", so the value no longer
                    // parses as an integer in ConsultInvoice.
                    receipt.mas_idexterno = "REC." + receipt.mas_idexterno;
                }
            }
            return receipt;
        }


        public IDocument CreateIR(IDocument ir)
        {
            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                // Same observation handling as in CreateInvoice, so both paths produce identical
                // text.
                if (string.IsNullOrWhiteSpace(ir.mas_obs))
                {
                    ir.mas_obs = "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }
                else if (!ir.mas_obs.Contains("Os artigos/serviços foram colocados à disposição do adquirente nesta data."))
                {
                    ir.mas_obs = ir.mas_obs + Environment.NewLine + "Os artigos/serviços foram colocados à disposição do adquirente nesta data.";
                }
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(ir);
            }

            if (erpInvoice != null)
            {
                this.FillInvoice(erpInvoice);
                if (ir.VatNo.StartsWith("5"))
                {
                    erpInvoice.TpActividade = "C";
                }
                var service = new ZendelinErpDocReceitaArea();
                var _tokenId = ZendelinAuthenticationAdapter.TokenID;

                try
                {
                    if (this.logger == null)
                    {
                        this.logger = new LogWriter(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Zendelin.log"), 5);
                    }
                    // Builds a diagnostic entry with the entity and each line's quantity, unit
                    // price and discount before posting. Any failure here is swallowed and does
                    // not stop the post.
                    var log = "";
                    log += "entidade: " + erpInvoice.Identidade + Environment.NewLine;
                    foreach (var det in erpInvoice.Details)
                    {
                        // Null quantities, prices or discounts are logged as 0.
                        log += "detail: Qt: " + det.Quantidade.GetValueOrDefault() + " PU: " + det.ValUnit.GetValueOrDefault() + " Desconto: " + det.ValorDesc.GetValueOrDefault() + Environment.NewLine;
                    }
                    log += Environment.NewLine;

                    this.logger.LogEntry(log);
                }
                catch
                { }

                var result = service.Post(erpInvoice, _tokenId, this.logger);
                if (result != null)
                {
                    ir = this.FillResult(ir, result);
                    // Compares absolute values, so a local total of -100.00 matches an ERP total
                    // of 100.00, but 100.00 against 99.99 takes the cancel branch.
                    if (Math.Abs(ir.mas_total.GetValueOrDefault()) == Math.Abs(ir.mas_totalexterno.GetValueOrDefault()))
                    {
                        // Receives the same ir instance that was just filled. For a new receipt it
                        // rewrites ir.mas_idexterno with the "REC." prefix in place.
                        this.CreateReceipt(ir);
                    }
                    else
                    {
                        //valor integrado é diferente, cancelar
                        this.CancelInvoice(ir);
                        // The exception is raised after the cancellation has been posted, and its
                        // message shows both totals in fixed-point format.
                        throw new Exception("Documento integrado com valor diferente. Cancelar o documento integrado. Valor da Fatura no ESPORT = " + ir.mas_total.GetValueOrDefault().ToString("F") + " - Valor da Fatura no Integrador = " + ir.mas_totalexterno.GetValueOrDefault().ToString("F") + Environment.NewLine);
                    }
                }
            }
            return ir;
        }

        public IDocument CreateNC(IDocument invoice)
        {
            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                var positiveUnitValues = true;
                // Credit notes are always translated with positive unit values passed as true.
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(invoice, positiveUnitValues);
            }

            if (erpInvoice != null)
            {
                // Differs from the invoice and debit note paths only in the TipoEmissao value; the
                // "5" VAT override below applies in the same way.
                this.FillNC(erpInvoice);
                if (invoice.VatNo.StartsWith("5"))
                {
                    erpInvoice.TpActividade = "C";
                }
                var service = new ZendelinErpDocReceitaArea();
                var _tokenId = ZendelinAuthenticationAdapter.TokenID;

                var result = service.Post(erpInvoice, _tokenId);
                if (result != null)
                {
                    invoice = this.FillResult(invoice, result);
                }
            }
            return invoice;
        }

        public IDocument CreateND(IDocument invoice)
        {
            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(invoice);
            }

            if (erpInvoice != null)
            {
                this.FillND(erpInvoice);
                if (invoice.VatNo.StartsWith("5"))
                {
                    erpInvoice.TpActividade = "C";
                }
                var service = new ZendelinErpDocReceitaArea();
                var _tokenId = ZendelinAuthenticationAdapter.TokenID;

                var result = service.Post(erpInvoice, _tokenId);
                if (result != null)
                {
                    invoice = this.FillResult(invoice, result);
                }
            }
            return invoice;
        }

        public byte[] GetPDF(int idDoc)
        {
            var input = new ZendelinErpPDF64
            {
                IdDoc = idDoc
            };
            string _tokenId = ZendelinAuthenticationAdapter.TokenID;
            var service = new ZendelinErpPDF64Area();
            input = service.Get(input, _tokenId);
            // Returns the Bytes property of whatever the service returns, so a null response from
            // Get throws here.
            return input.Bytes;
        }

        public IDocument SimulateInvoice(IDocument invoice)
        {
            ZendelinErpDocReceita erpInvoice = null;
            using (var translator = new EsportDocumentToZendelinErpDocTranslator())
            {
                erpInvoice = (ZendelinErpDocReceita)translator.Translate(invoice);
            }

            if (erpInvoice != null)
            {
                // Posted with action "S" and without a Fill* helper. The response is not copied
                // back, so the invoice is returned as it was given.
                erpInvoice.Accao = "S";
                var service = new ZendelinErpDocReceitaArea();
                string _tokenId = ZendelinAuthenticationAdapter.TokenID;
                service.Post(erpInvoice, _tokenId);
            }
            return invoice;
        }

        private IDocument CreateDocument(ZendelinErpDocReceita dul)
        {
            // Builds a new ZendelinDUL. With no lines yet, FillResult takes the else branch and
            // creates every line from the ERP output.
            IDocument doc = new ZendelinDUL();
            this.FillResult(doc, dul);
            return doc;
        }

        private void FillCancelInvoice(ZendelinErpDocReceita invoice)
        {
            invoice.Accao = "A";
            // The cancellation date is today's local date as a dd/MM/yyyy string, with a fixed
            // reason id and text.
            invoice.DataAnul = DateTime.Now.ToString("dd/MM/yyyy");
            invoice.IdMotivoAnul = 2;
            invoice.ObsMotivoAnul = "Registo cancelado por erro da operação";
        }

        private void FillInvoice(ZendelinErpDocReceita invoice)
        {
            // FillInvoice, FillNC and FillND all set action "E" and TpActividade "S"; they differ
            // only in TipoEmissao (0, 2 and 3).
            invoice.Accao = "E";
            invoice.TipoEmissao = 0;
            invoice.TpActividade = "S";
        }

        private void FillNC(ZendelinErpDocReceita invoice)
        {
            invoice.Accao = "E";
            invoice.TipoEmissao = 2;
            invoice.TpActividade = "S";
        }

        private void FillND(ZendelinErpDocReceita invoice)
        {
            invoice.Accao = "E";
            invoice.TipoEmissao = 3;
            invoice.TpActividade = "S";
        }

        private IDocument FillResult(IDocument invoice, ZendelinErpDocReceita outputDoc)
        {
            // Overwrites the header fields from the ERP response. The ERP total is stored as an
            // absolute value, so a credit note total of -50 is kept as 50.
            invoice.mas_idexterno = outputDoc.IdDoc.ToString();
            invoice.mas_seriedocext = outputDoc.SerieDoc;
            invoice.mas_numerodocext = outputDoc.NumeroDoc;
            invoice.mas_totalexterno = this.ParseABSValue(outputDoc.TotalDoc);
            invoice.mas_datapag = DateUtilities.ParseDateFromString(outputDoc.DataPag);
            invoice.mas_situacao = Parser.Parse(outputDoc.Situacao, 0);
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
            invoice.EntityName = outputDoc.EntityName;
            invoice.EntityCountryId = outputDoc.EntityCountry;
            invoice.EntityVATNumber = outputDoc.EntityVatNo;
            invoice.EntityStreetName = outputDoc.EntityAddress;
            invoice.EntityPostal = outputDoc.EntityZipCode;
            if (invoice.Details != null && invoice.Details.Count > 0)
            {
                foreach (var detail in invoice.Details)
                {
                    // Existing lines are matched to ERP lines by order number. For example,
                    // det_nordem 2 matching Ordem 2 with IdLinha 55 and Total -20 gives "55" and
                    // 20. A line with no match gets null for both.
                    detail.det_idexterno = outputDoc.Details.FirstOrDefault(c => c.Ordem == detail.det_nordem)?.IdLinha.ToString();
                    detail.det_total = this.ParseABSValue(outputDoc.Details
                        .FirstOrDefault(c => c.Ordem == detail.det_nordem)?.Total);
                }
            }
            else
            {
                // Without local lines, one line is created for each ERP line.
                if (invoice.Details == null)
                {
                    invoice.Details = new List<IDocumentLine>();
                }
                foreach (var line in outputDoc.Details)
                {
                    invoice.Details.Add(this.ParseDetail(line));
                }
            }
            if (invoice.TaxInfo == null)
            {
                invoice.TaxInfo = new List<ITaxLine>();
            }

            // Tax lines are appended to any existing TaxInfo rather than replacing it, so filling
            // the same document twice yields repeated tax lines.
            foreach (var line in outputDoc.TaxLines)
            {
                invoice.TaxInfo.Add(this.ParseTax(line));
            }
            // Replaces the document's receipts with the ERP payment list by reference.
            invoice.Receipts = outputDoc.PaymentList;
            return invoice;
        }

        private IDocumentLine ParseDetail(ZendelinErpDocReceitaLine _line)
        {
            // Copies values as they are, including sign, unlike the matched-line branch, which
            // stores absolute totals.
            return new ZendelinDetailLine
            {
                valunit = _line.ValUnit,
                det_quant = _line.Quantidade,
                det_total = _line.Total,
                det_descricao = _line.Descricao,
                det_destotal = _line.ValorDesc,
                det_perciva = _line.TaxaIVA
            };
        }

        private ITaxLine ParseTax(ZendelinErpDocReceitaTaxLine _line)
        {
            // Null ERP amounts and percentages become 0 here.
            return new ZendelinTaxLine
            {
                TaxCategory = _line.Description,
                TaxableAmount = _line.BaseValue.GetValueOrDefault(),
                TaxPercent = _line.TaxPercentage.GetValueOrDefault(),
                TaxAmount = _line.TaxValue.GetValueOrDefault(),
                TaxExemptionReasonCode = _line.ExcemptionCode
            };
        }

        /// <summary>
        /// Absolute value that keeps null as null, e.g. -3.5 becomes 3.5.
        /// </summary>
        private decimal? ParseABSValue(decimal? input)
        {
            decimal? res = null;
            if (input.HasValue)
            {
                res = Math.Abs(input.Value);
            }
            return res;
        }

        private decimal? ParseABSValue(string value)
        {
            // Parses the text with a null default, so unparseable input yields null instead of 0.
            return this.ParseABSValue(Parser.Parse(value, (decimal?)null));
        }
    }
}
