/*
 * Turns a paid shopping-cart master into fiscal document PDFs, then mails them to the buyer and
 * sends an SMS. It also supplies the document file name and saves document bytes under a per-year
 * folder on the web server. Payment_Delete answers with a newly constructed Payment.
 * CreateDocumentAndSendEmail works on the same `db` context throughout: it first rewrites the
 * company data on every master document, then renders the PDF, then builds the email from a stored
 * template. The PDF therefore reflects those rewritten values. Email failures are logged and do
 * not stop the SMS step.
 */
namespace ESPORT.BLLv3.Payments
{
    #region using statements

    using Galtalor.RSA;
    using ESPORT.BLL;
    using ESPORT.BLLv3.ContractDocs;
    using ESPORT.BLLv3.Messenger;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Enums;
    using ESPORT.Resources;
    using Microsoft.Owin;
    using Shared.Pagamentos.HiPay;
    using Shared.Pagamentos.MEO;
    using Shared.Pagamentos.SIBS;
    using Shared.Utils.Interfaces;
    using Shared.Utils.Utilities;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Xml.XPath;
    using eCom.DataContracts;

    #endregion using statements

    public partial class Payments : BaseManager
    {
        #region "Métodos Públicos"



        #region " DELETE "

        /// <summary>
        /// Cancelar Pagamento
        /// </summary>
        public ESPORT.Contracts.Payment Payment_Delete(
            string id, ESPORT.Contracts.PaymentInputParameters request,
            Guid FirstUser,
            IEnumerable<ESPORT.Contracts.Configuration> LstConf, ILogger Logger)
        {
            return new ESPORT.Contracts.Payment();

        }

       


        #endregion

        #region " Documento e eMail "

        /// <summary>
        /// Cria documento a partir do master, envia email e sms aos inscritos.
        /// </summary>
        private void CreateDocumentAndSendEmail(List<ESPORT.BLL.MasterDocumento> mDocs, string nomeCartao, string cenID, string insID,
                                            portalcarrinhocompras_master mast,
                                            Guid FirstUser, string l,
                                            ILogger logger)
        {
            //criar documento
            int sapImportamount = 5000;
            // FirstOrDefault yields null for an unknown centre id, and the next line then throws,
            // so cenID must name an existing centre.
            spocentros centro = db.spocentros.Where(c => c.cen_id == cenID).FirstOrDefault();
            // The certificate text gets "/AT" appended unless it already ends with it. For
            // example, "123" becomes "123/AT", while "123/AT" stays unchanged.
            var certNum = centro.empresa.emp_softwarecertificatenumber;
            if (!certNum.EndsWith("/AT")) { certNum += "/AT"; }
            // For any certificate number other than "1567", the text printed on the PDF also
            // carries the note that the document was issued for training purposes.
            if (centro.empresa.emp_softwarecertificatenumber != "1567")
            {
                certNum += " (Documento emitido para fins de Formação)";
            }


            // Every master document is adjusted in memory before printing. Nothing here saves
            // these changes to the database.
            foreach (var mDoc in mDocs)
            {
                // A null or zero via count leaves ViaDescription untouched. A value of 1 produces
                // "2ª " followed by the Internal.Via resource text and a space.
                if (mDoc.Master.cma_via.GetValueOrDefault() != 0)
                {
                    mDoc.ViaDescription = (mDoc.Master.cma_via + 1).ToString() + "ª " + Internal.Via + " ";
                }
                // A document that has an old number is marked as a copy. The text is appended, so
                // it follows any via text set just above.
                if (!string.IsNullOrWhiteSpace(mDoc.Master.cma_oldnum))
                {
                    mDoc.ViaDescription += "- Cópia do documento original";
                }

                // This test reads the centre's own company, not the document's copy, so every
                // document in the batch takes the same branch.
                if (centro.empresa.emp_softwarecertificatenumber != "1567")
                {
                    // In this branch the logo path is cleared and every company field is replaced
                    // with the fixed values below, including certificate "1567".
                    mDoc.Empresa.LogoPath = "";

                    mDoc.Empresa.Empresa.emp_addressdetail = "Avenida Principal 100, Zona Industrial – Armazém P";
                    mDoc.Empresa.Empresa.emp_buildingnumber = "P";
                    mDoc.Empresa.Empresa.emp_businessname = "Demo Software, Lda.";
                    mDoc.Empresa.Empresa.emp_capital = sapImportamount;
                    mDoc.Empresa.Empresa.emp_city = "Vila Exemplo";
                    mDoc.Empresa.Empresa.emp_companyname = "GALTALOR";
                    mDoc.Empresa.Empresa.emp_conservatorycity = "Cidade Exemplo";
                    mDoc.Empresa.Empresa.emp_conservatorynumber = "00000";
                    mDoc.Empresa.Empresa.emp_country = "PT";
                    mDoc.Empresa.Empresa.emp_currencycode = "EUR";
                    mDoc.Empresa.Empresa.emp_email = "info@vendor.example";
                    mDoc.Empresa.Empresa.emp_fax = "351200000001";
                    mDoc.Empresa.Empresa.emp_headercomment = "";
                    mDoc.Empresa.Empresa.emp_id = 0;
                    mDoc.Empresa.Empresa.emp_latitude = 39.6310767700837M;
                    mDoc.Empresa.Empresa.emp_longitude = -8.184814453125M;
                    mDoc.Empresa.Empresa.emp_postalcode = "0000-000";
                    mDoc.Empresa.Empresa.emp_productcompanytaxid = "999999990";
                    mDoc.Empresa.Empresa.emp_productid = "e@sport, Gestão Desportiva";
                    mDoc.Empresa.Empresa.emp_region = "Região Exemplo";
                    mDoc.Empresa.Empresa.emp_softwarecertificatenumber = "1567";
                    mDoc.Empresa.Empresa.emp_streetname = "Avenida Principal";
                    mDoc.Empresa.Empresa.emp_taxregistrationcountry = "PT";
                    mDoc.Empresa.Empresa.emp_taxregistrationnumber = "999999990";
                    mDoc.Empresa.Empresa.emp_telephone = "351200000000";
                    mDoc.Empresa.Empresa.emp_website = "www.vendor.example";
                    mDoc.Empresa.Empresa.emp_telephoneinfo = "(Chamada para rede fixa nacional)";
                }
                else
                {
                    // When the document type asks for centre data, the centre's details override
                    // the company header. Each field is overridden only where the centre has a
                    // non-blank value.
                    if (mDoc.TDoc.TDocumentos.tdo_dadoscentro == true) //forçar dados do centro
                    {
                        mDoc.Empresa.Empresa.emp_companyname = mDoc.Centro.Centro.cen_descricao;
                        // Address, city, building number, postal code and coordinates are replaced
                        // together only when the first address line is present. Otherwise the
                        // company's values remain.
                        if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.cen_morada1))
                        {

                            mDoc.Empresa.Empresa.emp_addressdetail = mDoc.Centro.Centro.cen_morada1;
                            if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.cen_morada2))
                            {
                                mDoc.Empresa.Empresa.emp_city = mDoc.Centro.Centro.cen_morada2;
                            }
                            else
                            {
                                mDoc.Empresa.Empresa.emp_city = "";
                            }
                            mDoc.Empresa.Empresa.emp_buildingnumber = "";
                            mDoc.Empresa.Empresa.emp_postalcode = mDoc.Centro.Centro.cen_codpostal;
                            // Coordinates are copied only as a pair. If either is missing, both
                            // are cleared so a half position is never printed.
                            if (mDoc.Centro.Centro.cen_latitude != null && mDoc.Centro.Centro.cen_longitude != null)
                            {
                                mDoc.Empresa.Empresa.emp_latitude = mDoc.Centro.Centro.cen_latitude;
                                mDoc.Empresa.Empresa.emp_longitude = mDoc.Centro.Centro.cen_longitude;
                            }
                            else
                            {
                                mDoc.Empresa.Empresa.emp_latitude = null;
                                mDoc.Empresa.Empresa.emp_longitude = null;
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.cen_email))
                        {
                            mDoc.Empresa.Empresa.emp_email = mDoc.Centro.Centro.cen_email;
                        }
                        if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.cen_telefone1))
                        {
                            mDoc.Empresa.Empresa.emp_telephone = mDoc.Centro.Centro.cen_telefone1;
                        }
                        if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.empresa.emp_telephoneinfo))
                        {
                            mDoc.Empresa.Empresa.emp_telephoneinfo = mDoc.Centro.Centro.empresa.emp_telephoneinfo;
                        }
                        if (!string.IsNullOrWhiteSpace(mDoc.Centro.Centro.cen_website))
                        {
                            mDoc.Empresa.Empresa.emp_website = mDoc.Centro.Centro.cen_website;
                        }
                    }
                }
            }

            // The attachment name comes from the first master document alone, so mDocs must
            // contain at least one entry.
            var fileName = GetDocFileName(mDocs[0].Master) + ".pdf";
            // The generator receives the full certificate text built above and the centre's
            // unmodified company record.
            List<string> pdfPath = new PdfGenerator().ImprimeDocumentos(nomeCartao, mDocs, certNum, "", "", "", centro.empresa);

            var attachments = new List<ComWebAttachment>
            {
                new ComWebAttachment()
                {
                    // Only the first string returned by the generator is attached, and it is used
                    // as the Base64 content of the PDF.
                    AttachmentBase64 = pdfPath.FirstOrDefault(),
                    MimeType = "application/pdf",
                    Name = fileName
                }
            };
            // For an enrolment, the signed contract stored under the "INS" type is attached as
            // Contrato.pdf when one exists. A null result simply adds nothing.
            if (!string.IsNullOrWhiteSpace(insID))
            {
                byte[] signedContract = null;
                using (ESPORT.BLLv3.ContractDocs.Contracts contractManager = new ESPORT.BLLv3.ContractDocs.Contracts())
                {
                    signedContract = contractManager.GetSignedContract(insID, "INS");
                }
                if (signedContract != null)
                {
                    attachments.Add(new ComWebAttachment()
                    {
                        AttachmentBase64 = FileUtilities.ToBase64(signedContract),
                        MimeType = "application/pdf",
                        Name = "Contrato.pdf"
                    });
                }
            }
            //enviar email
            var confMail = db.spoconfmailsms.Where(c => c.es_id == 9005).FirstOrDefault();
            // Without the template row 9005, the method logs and returns after the PDF has already
            // been generated. In that case neither email nor SMS is sent.
            if (confMail == null)
            {
                logger.LogException(new Exception("Configuração em falta: spoconfmailsms, es_id 9005."));
                return;
            }
            string htmlBody = confMail.es_mensagem;

            // Each key is a marker in the template, and each value is the text that replaces it.
            // The individual's name, mobile and email markers are mapped to empty strings here.
            Dictionary<string, string> dcValues = new Dictionary<string, string>();
            dcValues.Add("#IND_INDIDGC.IND_NOME#", "");

            dcValues.Add("#IND_INDIDGC.IND_TELEMOVEL1#", "");

            dcValues.Add("#IND_INDIDGC.IND_EMAIL#", "");

            string tableContent = "";
            string expandableTableContent = "";
            //Inscritos
            if (mast.portalcarrinhocompras.Any(c => c.cc_pacid != null))
            {
                // The enrolment table lists project, fee, start date and end date for each cart
                // line with a package id. The `.Value` calls on the dates require both dates to be
                // set.
                tableContent = "<table><tr><th width='35%'>Projeto</th><th width='45%' align='center'>Taxa</th><th width='10%' align='center'>Inicio</th><th width='10%' align='center'>Termino</th></tr>";
                foreach (var itm in mast.portalcarrinhocompras.Where(c => c.cc_pacid != null))
                {
                    tableContent += "<tr><td>" + itm.spoinscricoes.spocenproj.spoprojectos.pro_nome
                                    + "</td><td align='center'>" + itm.spoinscricoes.spotaxas.tax_descricao
                                    + "</td><td align='center'>" + itm.spoinscricoes.ins_inicio.Value.ToShortDateString()
                                    + "</td><td align='center'>" + itm.spoinscricoes.ins_termino.Value.ToShortDateString() + "</td></tr>";

                    // Schedule details are fetched per enrolment from a stored procedure, using
                    // the enrolment's centre, project, fee type, unit and start date.
                    var rsltHorarios = db.spo_selectInscricaoHorariosDetalheTodos(itm.cc_insid, itm.cc_cenid, itm.spoinscricoes.spocenproj.cpr_proid, itm.spoinscricoes.ins_txpid,
                                                                                    itm.spoinscricoes.spotaxas.tax_unidut, itm.spoinscricoes.ins_inicio, null).ToList();
                    if (rsltHorarios != null)
                    {
                        // Only schedule rows with TMP_THOR of 3000 or more are shown. An enrolment
                        // with none of these adds no schedule table.
                        if (rsltHorarios.Any(c => c.TMP_THOR >= 3000))
                        {
                            expandableTableContent += "<br /><table><tr><td colspan='4' style='text-align: right'>" +
                                                      "<table border = '1' style='width: 90%; font-size: 12px; font-family: Tahoma;'>" +
                                                      "<tr><th style='width: 60%;'>Horários de " + itm.spoinscricoes.spotaxas.tax_descricao + "</th>" +
                                                      "<th style='width: 20%; text-align: center;'>Dia</th>" +
                                                      "<th style='width: 10%; text-align: center;'>Início</th>" +
                                                      "<th style='width: 10%; text-align: center;'>Fim</th></tr>";
                            foreach (var horario in rsltHorarios.Where(c => c.TMP_THOR >= 3000))
                            {
                                // Day numbers map to names as follows: 1 is Domingo, 7 is Sábado,
                                // and any other value n becomes "nª Feira". For example, 3 becomes
                                // "3ª Feira".
                                expandableTableContent += "<tr><td>" + horario.TMP_HOMDESCRICAO + "</td>" +
                                                          "<td style='text-align: center'>" + (horario.TMP_DIASEMANA != 1 ? (horario.TMP_DIASEMANA != 7 ? horario.TMP_DIASEMANA + "ª Feira" : "Sábado") : "Domingo") + "</td>" +
                                                          "<td style='text-align: center'>" + horario.TMP_HORAINI + "</td>" +
                                                          "<td style='text-align: center'>" + horario.TMP_HORAFIM + "</td></tr>";
                            }
                            expandableTableContent += "</table></td></tr></table>";
                        }
                    }
                }
                // All schedule tables are placed after the closed enrolment table rather than
                // inside it.
                tableContent += "</table>" + expandableTableContent;
                dcValues.Add("#EXTRATO_INSCRICOES#", tableContent);
                // Mapping both region markers to empty strings removes the markers but keeps the
                // template text between them.
                dcValues.Add("##INICIO_REGIAO_NOVAS_INSCRICOES##", "");
                dcValues.Add("##FIM_REGIAO_NOVAS_INSCRICOES##", "");
            }
            else
            {
                // With no enrolments, the whole region is removed by using the template text
                // itself as a key. That text runs from the start marker through the end of the end
                // marker. For example, with the start at index 100 and the end marker at 200, the
                // key is 100 + 31 characters long. If either marker is missing from the template,
                // IndexOf gives -1 and Substring throws.
                dcValues.Add(htmlBody.Substring(htmlBody.IndexOf("##INICIO_REGIAO_NOVAS_INSCRICOES##"),
                                    htmlBody.IndexOf("##FIM_REGIAO_NOVAS_INSCRICOES##") - htmlBody.IndexOf("##INICIO_REGIAO_NOVAS_INSCRICOES##")
                                    + "##FIM_REGIAO_NOVAS_INSCRICOES##".Length), "");
            }


            //Bilhetes
            if (mast.portalcarrinhocompras.Any(c => c.cc_bilid != null))
            {
                // tableContent is reassigned here, so the enrolment table has already been stored
                // in the dictionary before this point.
                tableContent = "<table><tr><th width='35%'>Evento</th><th width='45%' align='center'>Bilhete</th><th width='10%' align='center'>Quantidade</th><th width='10%' align='center'>Data</th></tr>";
                // Tickets are sorted by start date and then by event name. Each ticket line's
                // enrolment needs at least one identifier, or the event lookup dereferences null.
                foreach (var itm in mast.portalcarrinhocompras.Where(c => c.cc_bilid != null).OrderBy(c => c.cc_dtinicio).ThenBy(c => c.spoinscricoes.bilidentificadores.FirstOrDefault().bileventos.bev_descricao))
                {
                    tableContent += "<tr><td>" + itm.spoinscricoes.bilidentificadores.FirstOrDefault().bileventos.bev_descricao
                                    + "</td><td align='center'>" + itm.spoinscricoes.spotaxas.tax_descricao
                                    + "</td><td align='center'>" + itm.cc_qt
                                    + "</td><td align='center'>" + itm.cc_dtinicio.Value.ToShortDateString() + "</td></tr>";

                }
                tableContent += "</table>";
                dcValues.Add("#EXTRATO_BILHETES#", tableContent);
                dcValues.Add("##INICIO_REGIAO_NOVOS_BILHETES##", "");
                dcValues.Add("##FIM_REGIAO_NOVOS_BILHETES##", "");
            }
            else
            {
                // The same region-removal technique as for enrolments applies to the ticket
                // section when the cart has no tickets.
                dcValues.Add(htmlBody.Substring(htmlBody.IndexOf("##INICIO_REGIAO_NOVOS_BILHETES##"),
                                    htmlBody.IndexOf("##FIM_REGIAO_NOVOS_BILHETES##") - htmlBody.IndexOf("##INICIO_REGIAO_NOVOS_BILHETES##")
                                    + "##FIM_REGIAO_NOVOS_BILHETES##".Length), "");
            }

            //Outros(sem inscrição e sem bilhetes)
            if (mast.portalcarrinhocompras.Any(c => c.cc_pacid == null && c.cc_bilid == null))
            {
                // Lines that have neither a package nor a ticket are listed by their debt
                // description only.
                tableContent = "<table><tr><th width='100%'>Item facturado</th></tr>";
                foreach (var itm in mast.portalcarrinhocompras.Where(c => c.cc_pacid == null && c.cc_bilid == null))
                {
                    tableContent += "<tr><td>" + itm.cc_debtdesc + "</td></tr>";
                }
                tableContent += "</table>";
                dcValues.Add("#EXTRATO_DIVIDAS#", tableContent);
                dcValues.Add("##INICIO_REGIAO_PAGAMENTO_DIVIDAS##", "");
                dcValues.Add("##FIM_REGIAO_PAGAMENTO_DIVIDAS##", "");
            }
            else
            {
                dcValues.Add(htmlBody.Substring(htmlBody.IndexOf("##INICIO_REGIAO_PAGAMENTO_DIVIDAS##"),
                                    htmlBody.IndexOf("##FIM_REGIAO_PAGAMENTO_DIVIDAS##") - htmlBody.IndexOf("##INICIO_REGIAO_PAGAMENTO_DIVIDAS##")
                                    + "##FIM_REGIAO_PAGAMENTO_DIVIDAS##".Length), "");
            }


            // The recipient is taken from the first cart line's enrolment: the individual id if
            // present, otherwise the entity id. `.Value` throws if both are null.
            Guid idInd = (mast.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_indid ?? mast.portalcarrinhocompras.FirstOrDefault().spoinscricoes.ins_entid).Value;
            string mail = "";
            string phone = null;
            // A final-consumer purchase uses the email typed into the cart and leaves the phone
            // null, so no SMS follows.
            if (mast.ccm_consumidorfinal)
            {
                mail = mast.ccm_email;
            }
            else
            {
                // The same id is looked up as both an individual and an entity. Through `??`, the
                // individual's email and mobile take precedence over the entity's.
                var ind = db.spoindividuos.Find(idInd);
                var ee = db.spoentidades.Find(idInd);
                mail = ind?.ind_email ?? ee?.ent_email;
                phone = ind?.ind_telemovel1 ?? ee?.ent_telefone;
            }
            // An invalid or empty address skips the email entirely, but the SMS step below still
            // runs.
            if (StringUtilities.IsValidEmail(mail))
            {

                using (var messenger = new MessageHelper())
                {
                    try
                    {
                        // The message method is chosen by which table holds the id. An id found in
                        // neither table sends nothing.
                        if (db.spoindividuos.Find(idInd) != null)
                        {
                            messenger.ComposeSendIndEmailMessage(9005, idInd, FirstUser, l, mail, dcValues, attachments, false);
                        }
                        else if (db.spoentidades.Find(idInd) != null)
                        {
                            messenger.ComposeSendEntityEmailMessage(9005, idInd, FirstUser, l, mail, dcValues, attachments);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Sending errors are only logged, so one failed email does not prevent the
                        // SMS.
                        logger.LogException(ex);
                    }
                }
            }

            // The phone is validated on its last nine characters, so a number carrying a country
            // prefix can still pass.
            if (!string.IsNullOrWhiteSpace(phone) && StringUtilities.IsValidPhone(StringUtilities.GetLast(phone, 9)))
            {
                using (var msgHelper = new MessageHelper())
                {
                    try
                    {
                        // SMS uses template 9006 and is sent only when the recipient is an
                        // individual. Entities never receive one.
                        if (db.spoindividuos.Find(idInd) != null)
                        {
                            msgHelper.ComposeSendSMSMessage(9006, idInd, FirstUser, l, phone, dcValues, 0, "00:01", "23:59");
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// The name is built from the master's centre, company, document type code and number, with
        /// no extension. The caller adds ".pdf".
        /// </summary>
        private string GetDocFileName(spodocumentos_master docMaster)
        {
            return ESPORT.BLL.Documentos.GetDocID(docMaster.cma_centro, docMaster.cma_empid, docMaster.cma_codtd, docMaster.cma_numero);
        }

        /// <summary>
        /// Returns the directory (when getOnly is true) or the full written file path. It returns
        /// null when the directory cannot be created. It reads HttpContext.Current, so it must run
        /// inside an ASP.NET request.
        /// </summary>
        private string SaveDocument(string userName, spodocumentos_master docMaster, string fileName, byte[] bytes, string fileExtension, bool getOnly, string esportDocsPath)
        {
            /*
             Directórios: Centro(não necessário na aplicação)/ Ano / Documentos/documento-codigoLogin.extensao

             */
            string myPath = "";

            string basePath = esportDocsPath;
            basePath = basePath.Replace("http://", "");
            basePath = basePath.Replace("https://", "");
            basePath = basePath.Replace(HttpContext.Current.Request.Url.Host, "");
            if (!basePath.StartsWith("/"))
            {
                basePath = "/" + basePath;
            }
            myPath = HttpContext.Current.Server.MapPath(basePath);
            if (!myPath.EndsWith("\\"))
            {
                myPath += "\\";
            }
            // Documents are grouped by the year of the emission date, for example
            // "...\DGCI\2023\Documentos\". `.Value` requires cma_dataemi to be set.
            myPath = myPath + "DGCI\\" + docMaster.cma_dataemi.Value.Year.ToString() + "\\Documentos\\";

            if (!Directory.Exists(myPath))
            {
                try
                {
                    Directory.CreateDirectory(myPath);
                }
                catch
                {
                    // A creation failure is swallowed, and callers see only the null return.
                    return null;
                }
            }
            // With getOnly set, nothing is written and userName, bytes and fileExtension are
            // ignored.
            if (!getOnly)
            {
                // The file name combines the document name, user name and extension, for example
                // "FT1_joe.pdf". FileMode.Create overwrites an existing file with the same name.
                myPath = myPath + fileName + "_" + userName + "." + fileExtension;
                FileStream file = new FileStream(myPath, FileMode.Create);
                file.Write(bytes, 0, bytes.Length);
                file.Close();
            }

            return myPath;
        }

        #endregion 

        #endregion


    }

}
