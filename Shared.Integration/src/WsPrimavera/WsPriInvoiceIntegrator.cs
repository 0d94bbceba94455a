/*
 * Maps internal sales documents to the Primavera sales SOAP service and back. Each create method
 * stamps the input with a fresh GUID in mas_idexterno, builds a CabecDocPRI header and its lines
 * through TranslateDocFromEsport, and sends them with CriarDocumentoVenda; the returned
 * ResultadoPRIM is then turned into a new WsPriDocument. Cancel and consult first look the
 * document up with ObterDocumento. Every SOAP call goes through GetSoapClient, which hands out one
 * client held in a static field, and sends the same static EmpresaPRIM built from
 * WsPriCredentials.SingleInstance. Entity lookups and inserts are passed to a per-instance
 * WsPriEntityIntegrator.
 */
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using Shared.Integration.WsPrimavera.Data;
using Shared.Integration.WsPrimavera.wsPri;
using Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;

namespace Shared.Integration.WsPrimavera
{
    public partial class WsPriInvoiceIntegrator : IInvoiceIntegrator
    {
        #region Private Properties
        /// <summary>
        /// Shared by every instance of this class and created lazily by StartSoapClient, not when
        /// the field is initialised.
        /// </summary>
        private static wsVendasSoapClient wsPriClient;
        private WsPriEntityIntegrator entityIntegrator = new WsPriEntityIntegrator();
        #endregion

        #region Const

        /// <summary>
        /// Both static fields are read from WsPriCredentials.SingleInstance once, when the type is
        /// first initialised, so later changes to those credential values are not seen here.
        /// </summary>
        private static string wsURL = WsPriCredentials.SingleInstance.EndPointString;
        private static EmpresaPRIM emp = new EmpresaPRIM()
        {
            TipoEmpresa = WsPriCredentials.SingleInstance.Seed,
            Empresa = WsPriCredentials.SingleInstance.Identity,
            Utilizador = WsPriCredentials.SingleInstance.UserName,
            Pass = WsPriCredentials.SingleInstance.Password,
        };
        #endregion

        #region Entity Operations
        /// <summary>
        /// Delegates directly, so null and not-found handling is whatever the entity integrator
        /// does.
        /// </summary>
        public IDataEntity GetEntity(string vat)
        {
            return entityIntegrator.Get(vat);
        }

        /// <summary>
        /// Returns the entity integrator's result only when it succeeded; a failed insert becomes a
        /// plain Exception, so callers never receive a failed result from this method.
        /// </summary>
        public IOperationResult InsertEntity(IDataEntity entity)
        {
            var result = entityIntegrator.Insert(entity);
            if (!result.IsSuccess)
            {
                throw new Exception("Erro na inserção do cliente no sistema primavera");
            }

            return result;
        }
        #endregion

        #region Public Operations

        /// <summary>
        /// The GUID is written onto the caller's document before translation, so the input is
        /// already changed if the SOAP call then throws.
        /// </summary>
        public IDocument CreateInvoice(IDocument invoice)
        {
            var guid = Guid.NewGuid();
            invoice.mas_idexterno = guid.ToString();
            var priDoc = this.TranslateDocFromEsport(invoice);
            var result = this.GetSoapClient().CriarDocumentoVenda(emp, priDoc);
            return TranslateDocToEsport(invoice, result);
        }

        public IDocument CreateIR(IDocument ir)
        {
            var guid = Guid.NewGuid();
            ir.mas_idexterno = guid.ToString();
            var priDoc = this.TranslateDocFromEsport(ir);
            var result = this.GetSoapClient().CriarDocumentoVenda(emp, priDoc);
            return TranslateDocToEsport(ir, result);
        }
        /// <summary>
        /// Same path as CreateInvoice except that invert is true, which negates every line's unit
        /// price and sets Motivo to "001" on the header.
        /// </summary>
        public IDocument CreateNC(IDocument nc)
        {
            var guid = Guid.NewGuid();
            nc.mas_idexterno = guid.ToString();
            var priDoc = this.TranslateDocFromEsport(nc, true);
            var result = this.GetSoapClient().CriarDocumentoVenda(emp, priDoc);
            return TranslateDocToEsport(nc, result);
        }

        public IDocument CreateND(IDocument nd)
        {
            var guid = Guid.NewGuid();
            nd.mas_idexterno = guid.ToString();
            var priDoc = this.TranslateDocFromEsport(nd);
            var result = this.GetSoapClient().CriarDocumentoVenda(emp, priDoc);
            return TranslateDocToEsport(nd, result);
        }

        /// <summary>
        /// The document is read before it is annulled, and the returned copy comes from that
        /// earlier read. Null is returned when AnularDocumento returns null. Both calls use
        /// mas_idexterno as the key.
        /// </summary>
        public IDocument CancelInvoice(IDocument invoice)
        {
            IDocument retDoc = null;
            var priDoc = this.GetSoapClient().ObterDocumento(emp, invoice.mas_idexterno);
            if (this.GetSoapClient().AnularDocumento(emp, invoice.mas_idexterno, "Erro na emissão", "Erro na emissão") != null)
            {
                retDoc = TranslateDocToEsport(priDoc);
            }

            return retDoc;
        }

        /// <summary>
        /// Returns null when the service finds nothing; otherwise the translated copy carries the
        /// caller's mas_idexterno in place of the ChaveControlo read back.
        /// </summary>
        public IDocument ConsultInvoice(IDocument invoice)
        {
            IDocument retDoc = null;
            var priDoc = this.GetSoapClient().ObterDocumento(emp, invoice.mas_idexterno);
            if(priDoc != null)
            {
                retDoc = TranslateDocToEsport(priDoc);
                retDoc.mas_idexterno = invoice.mas_idexterno;
            }

            return retDoc;
        }

        #endregion

        #region Translation Methods

        /// <summary>
        /// Convert a generic object to Doc object
        /// </summary>
        /// <param name="item"></param>
        /// <returns>Doc object</returns>
        private CabecDocPRI TranslateDocFromEsport(IDocument item, bool invert = false)
        {
            // Serie is the issue year as text, or null when there is no issue date, while DataDoc
            // falls back to default(DateTime). All totals are sent as zero. The origin fields are
            // filled only when mas_referenciaexterno is non-blank, and the value must have the
            // form series/number: "A/15" gives SerieOrig "A" and NumDocOrig "15". A value with no
            // '/' makes the [1] index throw IndexOutOfRangeException.
            var priDoc = new CabecDocPRI
            {
                TipoDoc = item.tdo_cntcodigo,
                Serie = item.mas_dataemi.HasValue ? item.mas_dataemi.Value.Year.ToString() : null,
                DataDoc = item.mas_dataemi.GetValueOrDefault(),
                NumDocPrim = "",
                Posto = "",
                ModPag = item.mas_meiopagamento != null ? item.mas_meiopagamento : "",
                CondPag = "1",
                Entidade = item.IdentityExternalID,
                NomeCliente = "",
                nifCliente = item.VatNo,
                Moeda = "EUR",
                Assinatura = "",
                VersaoAssinatura = 0,
                CodCertificacao = "",
                ChaveControlo = item.documento,
                TipoDocOrig = !string.IsNullOrWhiteSpace(item.mas_referenciaexterno) ? item.mas_tipodocext : "",
                SerieOrig = !string.IsNullOrWhiteSpace(item.mas_referenciaexterno) ? item.mas_referenciaexterno.Split('/')[0] : "",
                NumDocOrig = !string.IsNullOrWhiteSpace(item.mas_referenciaexterno) ? item.mas_referenciaexterno.Split('/')[1] : "",
                Motivo = invert ? "001" : null,
                TotalDesc = 0,
                TotalDoc = 0,
                TotalIva = 0,
                TotalMerc = 0,
            };

            // Lines are sent in the order of item.Details.
            var lines = new LinkedList<LinhaDocPRI>();
            foreach (var det in item.Details)
            {
                var priLine = TranslateDetailFromEsport(det, invert);
                lines.AddLast(priLine);
            }

            priDoc.Linhas = lines.ToArray();
            return priDoc;
        }

        private LinhaDocPRI TranslateDetailFromEsport(IDocumentLine det, bool invert = false)
        {
            // Missing values become 0 through GetValueOrDefault. With invert set, a valunit of
            // 12.50 is sent as -12.5, while quantity, VAT rate and discount keep their sign.
            double unitPrice = invert ? (double)det.valunit.GetValueOrDefault() * -1 : (double)det.valunit.GetValueOrDefault();
            return new LinhaDocPRI
            {
                Artigo = det.ser_cntcodigo,
                Descricao = det.det_descricao,
                Quantidade = (double)det.det_quant.GetValueOrDefault(),
                PrecUnit = unitPrice,
                TaxaIva = (float)det.det_perciva.GetValueOrDefault(),
                Unidade = "UN",
                Desconto = (double)det.det_taxadesc.GetValueOrDefault(),
                CodIva = det.det_ivaexterno,
                Armazem = "",
                PrecoLiquido = 0

            };
        }

        /// <summary>
        /// When the document was integrated, it is read back by inDoc.documento, the same value
        /// sent as ChaveControlo, and its series, number and total are copied. Otherwise only the
        /// service message is returned. Convert.ToInt32 gives 0 for a null Serie or NumDocPrim and
        /// throws FormatException for non-numeric text.
        /// </summary>
        private IDocument TranslateDocToEsport(IDocument inDoc, ResultadoPRIM resultDoc)
        {
            IDocument outDoc = new WsPriDocument();
            if (resultDoc.Integrado)
            {

                var priDoc = this.GetSoapClient().ObterDocumento(emp, inDoc.documento);
                outDoc.mas_idexterno = priDoc.ChaveControlo;
                outDoc.mas_seriedocext = Convert.ToInt32(priDoc.Serie);
                outDoc.mas_numerodocext = Convert.ToInt32(priDoc.NumDocPrim);
                outDoc.mas_totalexterno = (decimal)priDoc.TotalDoc;
            }
            else
            {
                outDoc.message = resultDoc.Mensagem;
            }

            return outDoc;
        }

        /// <summary>
        /// Uses the same field mapping as the integrated branch above, but checks no result, so
        /// priDoc must not be null.
        /// </summary>
        private IDocument TranslateDocToEsport(CabecDocPRI priDoc)
        {
            IDocument outDoc = new WsPriDocument();
            outDoc.mas_idexterno = priDoc.ChaveControlo;
            outDoc.mas_seriedocext = Convert.ToInt32(priDoc.Serie);
            outDoc.mas_numerodocext = Convert.ToInt32(priDoc.NumDocPrim);
            outDoc.mas_totalexterno = (decimal)priDoc.TotalDoc;
            return outDoc;
        }

        private wsVendasSoapClient GetSoapClient()
        {
            // One client is shared across all instances through a static field and is rebuilt only
            // when missing, closed or faulted; a faulted client is aborted first.
            if (wsPriClient == null || wsPriClient.State == CommunicationState.Closed || wsPriClient.State == CommunicationState.Faulted)
            {
                if (wsPriClient != null && wsPriClient.State == CommunicationState.Faulted)
                {
                    wsPriClient.Abort();
                }
                this.StartSoapClient();
            }

            return wsPriClient;
        }


        /// <summary>
        /// Replaces the static client with a new one built from a default BasicHttpBinding and the
        /// endpoint held in wsURL.
        /// </summary>
        private void StartSoapClient()
        {
            BasicHttpBinding basicHttpBinding = new BasicHttpBinding();
            EndpointAddress endpointAddress = new EndpointAddress(wsURL);
            wsPriClient = new wsVendasSoapClient(basicHttpBinding, endpointAddress);
        }

        #endregion
    
        #region Not Supported Operations

        /// <summary>
        /// Runs the same create path as CreateInvoice, with no sign inversion.
        /// </summary>
        public IDocument CreateReceipt(IDocument receipt)
        {
            var guid = Guid.NewGuid();
            receipt.mas_idexterno = guid.ToString();
            var priDoc = this.TranslateDocFromEsport(receipt);
            var result = this.GetSoapClient().CriarDocumentoVenda(emp, priDoc);
            return TranslateDocToEsport(receipt, result);
        }

        /// <summary>
        /// This method and each member below it throw NotSupportedException on every call.
        /// </summary>
        public IDocument SimulateInvoice(IDocument invoice)
        {
            throw new NotSupportedException();
        }

        public IDocument ConsultInvoice(int detail, int externalId)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<IDocument> GetReceipts(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop)
        {
            throw new NotSupportedException();
        }

        public byte[] GetPDF(int arg)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
