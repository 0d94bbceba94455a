/*
 * Builds printable copies of one stored sales document and returns them as base64 strings, which
 * can be merged into a single PDF and emailed. GetDocuments parses a four-part identifier and
 * loads the master record. It then either returns a PDF fetched through the invoice integrator or
 * builds a Header whose sections are filled in turn by GetCompany, GetClient, GetDetails, GetTax
 * and GetFooter. When the integrator supplies a structured document, those helpers read from it
 * instead of the local master rows. The header is printed first, then one extra print is made for
 * each ticket tied to the document's inscriptions, and SendDocumentEmail attaches every result
 * when the caller asks for it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.BLLv3.Messenger;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Integration.Interfaces;
using Shared.Printing.EPrint.Interfaces;
using Shared.Printing.EPrint.Print;
using Shared.Utils.Utilities;
using Document = ESPORT.Contracts.Document;

namespace ESPORT.BLLv3.Documents
{
    /// <summary>
    /// Declares no fields of its own and reads through the db context inherited from BaseManager,
    /// so each call builds its own lists and keeps nothing between requests.
    /// </summary>
    public class Documents : BaseManager
    {
        /// <summary>
        /// Returns the main document first, followed by one entry per ticket, unless the integrator
        /// PDF path or the merge step replaces the list. Invalid input, or an email that fails
        /// without IgnoreSendEmailErrors, ends in a WebFaultException carrying a localised message
        /// in input.Language.
        /// </summary>
        public List<ESPORT.Contracts.Document> GetDocuments(string id, DocumentInputParameters input)
        {
            // An empty or blank id is rejected with ExpectationFailed before any database access.
            if (String.IsNullOrWhiteSpace(id))
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OIdDoDocumentoEObrigatorio, input.Language), HttpStatusCode.ExpectationFailed);
            }

            //Validar o formato do ID
            string[] splitID = id.Split('-');
            // For example, "1-A-FT-25" gives company 1, center "A", document type "FT" and number
            // 25. Any parts after the fourth are ignored, and a center code that itself contains a
            // dash would shift the later parts.
            int? companyId = null; string centerId = null; string documentId = null; int? documentNumber = null;
            // Fewer than four parts raise an index error and a non-numeric first or fourth part
            // raises a format error. Both are caught below and reported as the same format fault.
            try
            {
                companyId = Convert.ToInt32(splitID[0]);
                centerId = splitID[1];
                documentId = splitID[2];
                documentNumber = Convert.ToInt32(splitID[3]);
            }
            catch
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OIdDoDocumentoDeveTerOFormato_companyId_centerId_documentTypeId_documentNumber, input.Language), HttpStatusCode.ExpectationFailed);
            }

            List<Document> documents = new List<Document>();

            // Matches on all four key parts and uses no tracking, because the record is only read
            // here.
            spodocumentos_master master = this.db.spodocumentos_master
                .AsNoTracking()
                .FirstOrDefault(p => p.cma_empid == companyId
                && p.cma_centro == centerId
                && p.cma_codtd == documentId
                && p.cma_numero == documentNumber);

            // A well-formed id with no matching record is reported as NotFound rather than as a
            // format error.
            if (master == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OIDIndicadoNaoEValido, input.Language), HttpStatusCode.NotFound);
            }

            var integrator = ESPORT.BLLv3.Integration.Integration.InvoiceIntegrator;
            IDocument externalDocument = null;

            // The external path is taken only when an integrator is configured and the master
            // carries an external id. A non-numeric external id falls through to the local build
            // below.
            if (integrator != null && !string.IsNullOrWhiteSpace(master.cma_idexterno))
            {
                int externalId = 0;
                if (int.TryParse(master.cma_idexterno, out externalId))
                {
                    // A missing setting defaults to "1". Any value containing the digit 1 (for
                    // example "10") or equal to "true" in any case selects the structured
                    // document. Every other value selects the stored PDF.
                    var setting = this.db.spoconf.Find(920)?.spo_valor ?? "1";
                    if (setting.Contains("1") || setting.ToUpper().Equals("TRUE")) // load json from data lake
                    {
                        // The returned document is not printed here. It is kept so that every
                        // section builder below uses its data in place of the local rows.
                        externalDocument = integrator.ConsultInvoice(3, externalId);
                    }
                    else // Load pdf from data lake
                    {
                        var pdf = integrator.GetPDF(externalId);
                        // Only a non-null PDF ends the call early, with just that one entry: no
                        // tickets, no merge and no email. If the PDF is null, the local document
                        // is built instead.
                        if (pdf != null)
                        {
                            documents.Add(new Document()
                            {
                                PDF = FileUtilities.ToBase64(pdf)
                            });
                            return documents;
                        }
                    }
                }
            }

            // The company is read without a null check, so later uses such as the certificate
            // number and logo assume the company exists.
            empresa company = this.db.empresa.AsNoTracking().FirstOrDefault(e => e.emp_id == companyId);
            var center = this.GetSpocentros().FirstOrDefault(e => e.cen_id == centerId);

            spoindividuos user = this.db.spoindividuos.AsNoTracking().FirstOrDefault(e => e.ind_id == master.cma_opinsert);
            // Can be null. SendDocumentEmail then returns false, which turns into a fault when an
            // email was requested and errors are not ignored.
            spoindividuos contact = master.spoindividuos ?? null;

            //Travar o layout indicado pelo spodocumentos
            spotdocumentos spotDocumentos = master.spotdocumentos;
            // A layout given by the caller replaces the one stored on the document type before the
            // mapping below.
            if (input.DocumentLayout != null) spotDocumentos.tdo_layout = input.DocumentLayout;
            // Three layout codes are translated to other codes first. A layout set to the VIA01
            // value, for instance, becomes 104, and after the subtraction below that gives 4.
            if (spotDocumentos.tdo_layout != null)
            {
                switch (spotDocumentos.tdo_layout)
                {
                    case (short)DocumentLayout.PURO: spotDocumentos.tdo_layout = (short)LayoutTypes.A4; break;
                    case (short)DocumentLayout.VIA01: spotDocumentos.tdo_layout = (short)104; break;
                    case (short)DocumentLayout.VIAS: spotDocumentos.tdo_layout = (short)109; break;
                }
            }

            //Subtrair 100 ao layout para o preencher corretamente no eprint
            spotDocumentos.tdo_layout = (short?)(spotDocumentos.tdo_layout - 100);

            // The card name is preferred over the full name, and the operator is left empty when
            // the inserting user is not found.
            string operador = (user != null ? (user.ind_nomecartao ?? user.ind_nome) : "");

            // The postal code description is looked up from the master's postal code and is used
            // even on the external branch of GetClient.
            spocodpostal postalCode = this.db.spocodpostal.AsNoTracking().FirstOrDefault(p => p.cp_codigo == master.cma_codpostal);

            var headers = new List<Header>();

            // A missing or unparsable setting leaves printAddress false, so client addresses are
            // printed only when the value parses as true.
            bool.TryParse(this.db.spoconf.Find(5009)?.spo_valor, out var printAddress);

            // Without a valid date in this setting, the start date is pushed two days into the
            // future.
            if (!DateTime.TryParse(this.db.spoconf.Find(7)?.spo_valor, out var inicioSeriesAT)) inicioSeriesAT = DateTime.Now.AddDays(2);

            // These header fields come from the local master and document type. The block below
            // overwrites several of them when an external document exists.
            var header = new Header
            {
                empresaDocumento = master.cma_empid,
                codigoDocumento = master.cma_codtd,
                centroDocumento = master.cma_centro,
                numeroDocumento = master.cma_numero,
                descricaoDocumento = spotDocumentos.tdo_descricao,
                dataDeEmissaoDocumento = master.cma_dataemi.GetValueOrDefault(),
                dataInicioSeriesAT = inicioSeriesAT,
                viaDocumento = (!(master.cma_via.GetValueOrDefault() > 0) ? 1 : master.cma_via.GetValueOrDefault()),
                copiasDocumento = (int)spotDocumentos.tdo_ncopias.GetValueOrDefault(),
                entidadeMBDocumento = "",
                operadorDocumento = operador,
                codigoSerieAT = (string.IsNullOrWhiteSpace(master.cma_codvalidacaoserieAT) ? spotDocumentos.tdo_codvalidacaoserieAT : master.cma_codvalidacaoserieAT),
                dataLimiteDePagamentoMBDocumento = master.cma_dataemi.GetValueOrDefault(),
                observacoesDocumento = master.cma_obs,
                criptaDocumento = master.cma_cripta,
                anuladoDocumento = !master.cma_status.GetValueOrDefault(),
                certificacaoDocumento = company.emp_softwarecertificatenumber,
                OpenDocumentsTotal = new OpenDocumentsTotal { totalEmDivida = 0 },
                meiosPagamento = externalDocument != null ? externalDocument.Receipts.FirstOrDefault()?.DesigMeioPag : ""
            };

            // The external system's identification, hash, certificate, series code, QR code and
            // number take precedence over the local values.
            if (externalDocument != null)
            {
                header.documentoAImprir = externalDocument.mas_identificacaoDocumento;
                header.criptaDocumento = externalDocument.mas_cripta;
                header.certificacaoDocumento = externalDocument.mas_softwarecertificatenumber;
                header.codigoSerieAT = externalDocument.mas_codvalidacaoserieAT;
                header.QRCode = externalDocument.mas_QRCode;
                header.numeroDocumento = externalDocument.mas_numerodocext;
            }

            // The order of these calls does not matter, because each one writes only its own
            // section of the header.
            this.GetCompany(header, company, externalDocument);
            this.GetClient(header, master, postalCode, printAddress, externalDocument);
            this.GetDetails(header, master, externalDocument);
            this.GetTax(header, master, externalDocument);
            this.GetFooter(header, master, externalDocument);

            headers.Add(header);

            // The printer receives the header both as a JSON list and as the object list passed at
            // the end of the Print call.
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(headers);
            string moedaSimbolo = (externalDocument == null ? "e@sport" : "");
            System.Drawing.Image logo = (company.emp_logo != null ? ImageUtilities.GetImageFromByteArray(company.emp_logo) : null);
            string jsonContent = json;
            // A layout that is still null here makes this cast throw InvalidOperationException.
            DocumentType documentTypeEnum = (DocumentType)spotDocumentos.tdo_layout;
            // With no return type requested, the result is a stream, which is read below as a byte
            // array.
            int resultTypeEnum = (input.DocumentReturnType == null ? (int)Shared.Printing.EPrint.Interfaces.ResultType.Stream : input.DocumentReturnType.Value);

            // The result is treated as a list whose first element is a byte array or, when a BMP
            // file is requested, an image.
            var result = PrintDocument.Print(
                moedaSimbolo,
                logo, null, jsonContent,
                documentTypeEnum,
                (Shared.Printing.EPrint.Interfaces.ResultType)resultTypeEnum, null, null, false, null, headers
            );

            // Bitmap results are re-encoded as JPEG before the base64 conversion, even though the
            // return type is called BMP.
            var format = System.Drawing.Imaging.ImageFormat.Jpeg;

            // DOCUMENTO
            documents.Add(new Document()
            {
                PDF = (input.DocumentReturnType != (short)Shared.Printing.EPrint.Interfaces.ResultType.BMPFile) ? FileUtilities.ToBase64(((List<object>)result).First() as byte[]) : ImageUtilities.ImageToBase64((System.Drawing.Image)((List<object>)result).First(), format)
            });

            //RECIBOS

            ESPORT.BLL.Ticket tm = new ESPORT.BLL.Ticket();
            // Passes the inscription ids of the detail lines as a comma-separated string, for
            // example "12,15", and skips lines with no inscription.
            var tickets = tm.PrintTickets(db, master, string.Join(",", master.spodocumentos_detalhe.ToList().Where(p => p.spoinscricoes != null).Select(p => p.spoinscricoes.ins_id)), null);

            // Each ticket is printed with the custom layout and the free-model marker instead of
            // the JSON header, so the ticket item carries its own content.
            foreach (var item in tickets)
            {
                string moedaSimboloR = "e@sport";
                // The logo is decoded again for every ticket rather than reused from the main
                // document.
                System.Drawing.Image logoR = (company.emp_logo != null ? ImageUtilities.GetImageFromByteArray(company.emp_logo) : null);
                string jsonContentR = "--FREE_MODEL";
                DocumentType documentTypeEnumR = DocumentType.Personalizado;
                int resultTypeEnumR = (input.DocumentReturnType == null ? (int)Shared.Printing.EPrint.Interfaces.ResultType.Stream : input.DocumentReturnType.Value);

                var resultR = PrintDocument.Print(
                    moedaSimboloR,
                    logoR, null, jsonContentR,
                    documentTypeEnumR,
                    (Shared.Printing.EPrint.Interfaces.ResultType)resultTypeEnumR, item, null, false, null, null
                );

                // Ticket results are decoded the same way as the main document, so a BMP request
                // yields JPEG images and any other request yields PDF bytes.
                documents.Add(new Document()
                {
                    PDF = (input.DocumentReturnType != (short)Shared.Printing.EPrint.Interfaces.ResultType.BMPFile) ? FileUtilities.ToBase64(((List<object>)resultR).First() as byte[]) : ImageUtilities.ImageToBase64((System.Drawing.Image)((List<object>)resultR).First(), format)
                });

            }
            // Merge
            if (input.MergeAllToOne && input.DocumentReturnType != (short)Shared.Printing.EPrint.Interfaces.ResultType.BMPFile && documents.Count > 1)
            {
                // Merging applies only to PDF output with at least two entries, so a single
                // document or any bitmap output is returned unchanged.
                List<string> pdfDocs = new List<string>();

                foreach (Document doc in documents)
                {
                    pdfDocs.Add(doc.PDF);
                }

                // The list is cleared only after every base64 PDF has been copied, and then the
                // single merged PDF takes the place of the separate entries.
                documents.Clear();

                documents.Add(new Document
                {
                    PDF =Shared.Printing.ClassLibrary1.PDFItextSharp.MergePDF(pdfDocs)
                });
            }

            // Unir em único documento
            if (input.MergeAllToOne && input.DocumentReturnType != (short)Shared.Printing.EPrint.Interfaces.ResultType.BMPFile && documents.Count > 1)
            {
                // Uses the same condition as the block above and builds a new single-entry list
                // from the merged PDF strings.
                List<string> pdfDocs = documents.Select(p => p.PDF).ToList();

                documents = new List<Document>() { new Document
                {
                    PDF =Shared.Printing.ClassLibrary1.PDFItextSharp.MergePDF(pdfDocs)
                } };
            }

            //Enviar o Email
            if ((input.SendEMail ?? false) && !this.SendDocumentEmail(contact, documents, input.Language) && !input.IgnoreSendEmailErrors)
            {
                // Raised only when sending was requested, the send returned false and errors are
                // not to be ignored. A null SendEMail counts as no request.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.EmailInvalido, input.Language), HttpStatusCode.ExpectationFailed);
            }

            return documents;

        }


        /// <summary>
        /// Fills a one-element company section from the company record. The tax id is the country
        /// code followed by the number, and the currency defaults to EUR when none is stored.
        /// </summary>
        private void GetCompany(Header header, empresa company, IDocument externalDocument)
        {
            header.DocumentCompany = new Documentcompany[1];
            header.DocumentCompany[0] = new Documentcompany
            {
                siglaEmpresa = company.emp_businessname,
                nomeEmpresa = company.emp_companyname,
                moradaEmpresa = company.emp_addressdetail,
                telefone1Empresa = company.emp_telephone,
                faxEmpresa = company.emp_fax,
                telefone1Info = company.emp_telephoneinfo,
                localidadeEmpresa = "",
                codigoPostalEmpresa = company.emp_postalcode,
                eMailEmpresa = company.emp_email,
                webSiteEmpresa = company.emp_website,
                nifEmpresa = company.emp_taxregistrationcountry + company.emp_taxregistrationnumber,
                nifPais = company.emp_taxregistrationcountry,
                nifNumero = company.emp_taxregistrationnumber,
                moedaEmpresa = (company.emp_currencycode == null ? "EUR" : company.emp_currencycode),
                cidadeEmpresa = company.emp_city,
                paisEmpresa = company.emp_country,
                capitalSocialEmpresa = company.emp_capital ?? 0,
                cidadeConservatoriaEmpresa = company.emp_conservatorycity,
                numeroConservatoriaEmpresa = company.emp_conservatorynumber
            };


        }

        /// <summary>
        /// Fills a one-element client section from the external document when there is one, and
        /// from the name, address and tax fields of the master otherwise. The address is printed
        /// only when printAddress is true.
        /// </summary>
        private void GetClient(Header header, spodocumentos_master doc, spocodpostal postalCode, bool printAddress = false, IDocument externalDocument = null)
        {
            header.DocumentClient = new Documentclient[1];

            if (externalDocument != null)
            {
                // The client name, street, postal code and tax id come from the external entity,
                // while the locality text still comes from the local postal code lookup.
                header.DocumentClient[0] = new Documentclient
                {
                    numeroCliente = null,
                    nomeCliente = externalDocument.EntityName,
                    moradaCliente = printAddress ? (externalDocument.EntityStreetName + Environment.NewLine + externalDocument.EntityPostal + " " + postalCode?.cp_descricao) : "",
                    telefone1Cliente = "",
                    eMailCliente = "",
                    nifCliente = externalDocument.EntityCountryId + externalDocument.EntityVATNumber,
                    nifPais = externalDocument.EntityCountryId,
                    nifNumero = externalDocument.EntityVATNumber,
                    referenciaMBCliente = "",
                    referenciaMBValor = 0,
                    escolaCliente = "",
                    turmaCliente = "",
                    anoCliente = 0
                };
            }
            else
            {
                header.DocumentClient[0] = new Documentclient
                {
                    numeroCliente = null,
                    nomeCliente = doc.cma_nome,
                    moradaCliente = printAddress ? (doc.cma_morada + Environment.NewLine + doc.cma_codpostal + " " + postalCode?.cp_descricao) : "",
                    telefone1Cliente = "",
                    eMailCliente = "",
                    nifCliente = doc.cma_pais + doc.cma_nif,
                    nifPais = doc.cma_pais,
                    nifNumero = doc.cma_nif,
                    referenciaMBCliente = "",
                    referenciaMBValor = 0,
                    escolaCliente = "",
                    turmaCliente = "",
                    anoCliente = 0
                };
            }
        }

        /// <summary>
        /// Fills one detail row per source line, using c as the array index, so the array length
        /// always matches the number of lines enumerated.
        /// </summary>
        private void GetDetails(Header header, spodocumentos_master document, IDocument externalDocument = null)
        {
            int c = 0;

            if (externalDocument != null)
            {
                // Null amounts from the external lines become 0, and the quantity discount is not
                // taken from them.
                header.DocumentDetail = new Documentdetail[externalDocument.Details.Count()];
                foreach (var item in externalDocument.Details)
                {
                    header.DocumentDetail[c] = new Documentdetail
                    {
                        descricao = item.det_descricao,
                        iva = item.det_perciva ?? 0,
                        descontoQuantidade = 0,
                        preco = item.valunit ?? 0,
                        descontoValor = item.det_destotal ?? 0,
                        quantidade = item.det_quant ?? 0,
                        valor = item.det_total ?? 0,
                        unidade = "",
                        multa = null,
                        ivaDescricao = item.det_ivaexterno
                    };
                    c++;
                }
            }
            else
            {
                // The array is sized from the detail collection, and the ordered enumeration below
                // covers the same lines, so every slot gets filled.
                header.DocumentDetail = new Documentdetail[document.spodocumentos_detalhe.Count];

                // Lines whose package has a start date come first, then lines without one, then
                // lines with no package. Within each group they are sorted by start date, by the
                // first event's description and by the rate description.
                foreach (spodocumentos_detalhe detail in document.spodocumentos_detalhe.OrderByDescending(p => p.spoinscricoes?.portalbilpacotes?.bil_inicio.HasValue).ThenBy(p => p.spoinscricoes?.portalbilpacotes?.bil_inicio).ThenBy(p => p.spoinscricoes?.bilidentificadores.FirstOrDefault()?.bileventos?.bev_descricao).ThenBy(p => p.spoinscricoes?.spotaxas?.tax_descricao))
                {
                    // A non-empty note is appended on a new line after the description.
                    header.DocumentDetail[c] = new Documentdetail
                    {
                        descricao = detail.cde_descricao + ((detail.cde_obs != null && detail.cde_obs != "") ? Environment.NewLine + detail.cde_obs : ""),
                        iva = detail.cde_perciva,
                        descontoQuantidade = detail.cde_valordescquant,
                        descontoPercentagem = detail.cde_desperc ?? 0,
                        preco = detail.cde_punit,
                        descontoValor = detail.cde_valordesconto + detail.cde_valordescquant,
                        quantidade = detail.cde_quant,
                        valor = (Math.Round(detail.cde_quant.Value * detail.cde_punit.Value, 2, MidpointRounding.AwayFromZero) + (detail.cde_valordesconto + detail.cde_valordescquant)) + detail.cde_valormulta,
                        unidade = "",
                        multa = detail.cde_valormulta,
                        ivaDescricao = detail.spoiva?.iva_descricao
                    };

                    c++;
                }
            }
        }

        /// <summary>
        /// Builds one tax row per tax entry, using c as the array index, from either the external
        /// tax info or the local rows.
        /// </summary>
        private void GetTax(Header header, spodocumentos_master document,IDocument externalDocument = null)
        {
            int c = 0;
            if (externalDocument != null)
            {
                header.DocumentIva = new Documentiva[externalDocument.TaxInfo.Count()];
                foreach (var tax in externalDocument.TaxInfo)
                {
                    header.DocumentIva[c] = new Documentiva
                            {
                                descricaoIva = tax.TaxCategory,
                                incidenciaIva = tax.TaxableAmount,
                                percentagemIva = tax.TaxPercent,
                                valorIva = tax.TaxAmount
                            };
                    c++;
                }
            }
            else
            {
                // Each local tax row reads its region and rate code through spoiva, so every row
                // needs a loaded tax rate.
                header.DocumentIva = new Documentiva[document.spodocumentos_iva.Count];
                foreach (var tax in document.spodocumentos_iva)
                {
                    header.DocumentIva[c] = new Documentiva
                    {
                        incidenciaIva = tax.diva_incidencia ?? 0,
                        percentagemIva = tax.diva_perciva ?? 0,
                        descricaoIva = "IVA {0:.2f}" + tax.diva_perciva.ToString(),
                        valorIva = tax.diva_valoriva ?? 0,
                        regiaoIVA = tax.spoiva.iva_codregiao,
                        tipoIva = tax.spoiva.iva_codtaxa
                    };

                    c++;
                }
            }

        }

        /// <summary>
        /// Fills a one-element totals section. External totals are derived from the tax info, while
        /// local totals come from the amounts stored on the master.
        /// </summary>
        private void GetFooter(Header header, spodocumentos_master document, IDocument externalDocument = null)
        {
            header.DocumentFooter = new Documentfooter[1];
            if (externalDocument != null)
            {
                header.DocumentFooter[0] = new Documentfooter
                {
                    iliquidoDocumento = (externalDocument.mas_totalexterno ?? 0) - externalDocument.TaxInfo.Sum(p => p.TaxAmount),
                    descontoDocumento = externalDocument.mas_desconto ?? 0,
                    totalDocumento = externalDocument.mas_totalexterno ?? 0,
                    ivaISentoDocumento = 0,
                    ivaReduzidoDocumento = externalDocument.TaxInfo.Where(p => p.TaxPercent == (decimal)6).Sum(p => p.TaxAmount),
                    ivaIntermedioDocumento = externalDocument.TaxInfo.Where(p => p.TaxPercent == (decimal)12).Sum(p => p.TaxAmount),
                    ivaNormalDocumento = externalDocument.TaxInfo.Where(p => p.TaxPercent == (decimal)23).Sum(p => p.TaxAmount),
                    ivaOutrosDocumento = 0,
                    ivaTotalDocumento = externalDocument.TaxInfo.Sum(p => p.TaxAmount)
                };
            }
            else
            {
                header.DocumentFooter[0] = new Documentfooter
                {
                    iliquidoDocumento = document.cma_iliquido ?? 0,
                    descontoDocumento = document.cma_desconto ?? 0,
                    totalDocumento = document.cma_total ?? 0,
                    ivaISentoDocumento = 0,
                    ivaReduzidoDocumento = document.cma_ivareduzido ?? 0,
                    ivaIntermedioDocumento = document.cma_ivaintermedio ?? 0,
                    ivaNormalDocumento = document.cma_ivanormal ?? 0,
                    ivaOutrosDocumento = document.cma_ivaoutros ?? 0,
                    ivaTotalDocumento = (document.cma_ivareduzido ?? 0) + (document.cma_ivaintermedio ?? 0) + (document.cma_ivanormal ?? 0) + (document.cma_ivaoutros ?? 0)
                };
            }
        }

        /// <summary>
        /// Sends every returned document to the contact's address. It returns true only when the
        /// contact has a valid email, a message was composed and SendEmailMessage reported success.
        /// </summary>
        private bool SendDocumentEmail(spoindividuos user, List<Document> returnData, string l)
        {
            bool emailSent = false; //Controla se o processo de envio de email no fim do código resultou no envio do documento
            if (user != null && StringUtilities.IsValidEmail(user.ind_email)) //O processo de envio dos recibos só acontece quando o utilizador comprador de determinado recibo tenha email configurado
            {
                // The sender is the first individual whose SAF-T record has id 2. If none exists,
                // reading its id below throws.
                spoindividuos SWSINDIVIDUAL = this.db.spoindividuos.FirstOrDefault(p => p.sposaft.saft_id == 2);

                //Criar o objecto que representa as variáveis do email que vão ser enviadas ao serviço de download
                Dictionary<string, string> emailParameters = new Dictionary<string, string>();
                emailParameters.Add("#IND_INDIDGC.IND_NOME#", ""); //Será preenchido na fase da criação do email em message helper
                emailParameters.Add("#IND_INDIDGC.IND_TELEMOVEL1#", ""); //Será preenchido na fase da criação do email em message helper
                emailParameters.Add("#IND_INDIDGC.IND_EMAIL#", ""); //Será preenchido na fase da criação do email em message helper

                //Complementar o email escrito na plataforma com os recibos em anexo (já estão em base64)
                List<eCom.DataContracts.ComWebAttachment> conteudoEmail = new List<eCom.DataContracts.ComWebAttachment>();
                foreach (Document recibo in returnData)
                {
                    // Every attachment gets the same localised name with a .pdf extension and a
                    // PDF MIME type, even when the content is a JPEG from a bitmap request.
                    conteudoEmail.Add(new eCom.DataContracts.ComWebAttachment { Name = ESPORT.Resources.External.Documento + ".pdf", MimeType = "application/pdf", AttachmentBase64 = recibo.PDF });
                }

                // The helper is disposed once the message has been composed and sent.
                using (ESPORT.BLLv3.Messenger.MessageHelper m = new ESPORT.BLLv3.Messenger.MessageHelper())
                {
                    // Template 1800 is composed for the contact as recipient and the individual
                    // found above as sender, with the attachments added. The recipient details
                    // come back through the out parameter.
                    eCom.DataContracts.ComWebMessage email = m.ComposeIndEmailMessage(1800, user.ind_id, SWSINDIVIDUAL.ind_id, l, out ESPORT.BLLv3.Messenger.MessageContact destinatarioEmail, null, null, conteudoEmail);
                    if (email != null)
                    {
                        emailSent = m.SendEmailMessage(email, l, destinatarioEmail);
                    }
                }
            }
            // False covers a missing contact, an invalid address, a message that could not be
            // composed and a failed send alike.
            return emailSent;
        }

    }
}
