/*
 * Draws the A4 page header of a document PDF from a MasterDocumento. The header holds the company
 * logo or name, the company contact and registration block, and a document box with description,
 * reference, copy labels, issue date and operator. Unless the document code is QRC, it also draws
 * the customer's tax/number box and address box. AdicionarCabecalhoPaginasA4 gathers all the
 * texts, reading the logo and the document description through its own EF context, and then calls
 * the Imprimir…A4 helpers in order. Each helper builds a library Table, draws it at fixed
 * coordinates and returns it. ImprimirNIFNUtenteA4 must run before ImprimirDadosUtenteA4, because
 * the address box is sized from the table it returns.
 */
using System;
using System.Linq;
using ESPORT.DataModel;
using System.Drawing;
using dbAutoTrack.PDFWriter.Graphics;
using System.Drawing.Imaging;
using dbAutoTrack.PDFWriter;
using ESPORT.Enums;

namespace ESPORT.BLL
{
    public partial class PdfGenerator
    {
        /// <summary>
        /// Collects every header text from MasterDoc and its company record, then draws the header
        /// parts while the ESDataModel context is still open; the context is disposed only after
        /// the last part is drawn.
        /// </summary>
        private void AdicionarCabecalhoPaginasA4(PDFGraphics graphics, MasterDocumento MasterDoc)
        {
            //Variables
            string NomeEmpresa = MasterDoc.Empresa.Empresa.emp_businessname;
            string RazaoSocial = MasterDoc.Empresa.Empresa.emp_companyname;
            string moradaEmpresa = MasterDoc.Empresa.Empresa.emp_addressdetail;
            string codPostalEmpresa = MasterDoc.Empresa.Empresa.emp_postalcode;
            string localidadeEmpresa = MasterDoc.Empresa.Empresa.emp_city;
            string telefoneEmpresa = MasterDoc.Empresa.Empresa.emp_telephone;
            string TelefoneInfo=MasterDoc.Empresa.Empresa.emp_telephoneinfo;
            string emailEmpresa = MasterDoc.Empresa.Empresa.emp_email;
            string faxEmpresa = MasterDoc.Empresa.Empresa.emp_fax;
            string urlEmpresa = MasterDoc.Empresa.Empresa.emp_website;
            // Tax number is printed as country and number joined by a hyphen, e.g. PT and
            // 123456789 give PT-123456789.
            string nifEmpresa = MasterDoc.Empresa.Empresa.emp_taxregistrationcountry + "-" + MasterDoc.Empresa.Empresa.emp_taxregistrationnumber;
            string emp_conservatorycity = MasterDoc.Empresa.Empresa.emp_conservatorycity;
            string emp_conservatorynumber = MasterDoc.Empresa.Empresa.emp_conservatorynumber;
            // A null capital gives an empty string, which later suppresses the capital row.
            // Otherwise the value gets two decimals plus the euro sign, e.g. 5000 becomes
            // 5000.00€, using the current culture's decimal separator.
            string capSocial = MasterDoc.Empresa.Empresa.emp_capital == null ? "" : MasterDoc.Empresa.Empresa.emp_capital.Value.ToString("0.00") + "€";

            string nomeDocumento = "";

            using (ESDataModel dbT = EFLoader.LoadInstance())
            {

                // Stays null when the lookup or the conversion fails, which makes
                // ImprimirLogo_NomeEmpresaA4 print the company name instead of an image.
                Image _imageLogo = null;
                try
                {
                    // Reads the logo of the company the document belongs to. Any
                    // exception here is swallowed so a bad or missing logo never stops the PDF.
                    _imageLogo = (Bitmap)new ImageConverter().ConvertFrom(dbT.empresa.Find(MasterDoc.Empresa.Empresa.emp_id).emp_logo);
                }
                catch (Exception)
                {
                }


                // Description comes from the spotdocumentos row matching company, centre and
                // document code; with no match the result is an empty string rather than null.
                nomeDocumento = dbT.spotdocumentos.Where(p => p.tdo_empid == MasterDoc.Master.cma_empid
                    && p.tdo_deleg == MasterDoc.Master.cma_centro && p.tdo_codtd == MasterDoc.Master.cma_codtd).Select(p => p.tdo_descricao).FirstOrDefault() ?? "";
                // Default reference is centre/code/number, e.g. centre 1, code X, number 42 gives
                // 1/X/42; a non-empty cma_oldnum replaces it entirely.
                string tipoDoc = MasterDoc.Master.cma_centro + "/" + MasterDoc.Master.cma_codtd + "/" + MasterDoc.Master.cma_numero.ToString();
                if (!String.IsNullOrEmpty(MasterDoc.Master.cma_oldnum))
                {
                    tipoDoc = MasterDoc.Master.cma_oldnum;
                }

                string via = MasterDoc.ViaDescription;
                string copia = MasterDoc.CopyDescription;
                // .Value throws when the issue date is null, which aborts the whole header.
                DateTime dtEmissao = MasterDoc.Master.cma_dataemi.Value;
                string operador = MasterDoc.OPInsertName;
                // Customer number is the numeric part followed by the optional suffix, e.g. 120
                // and B give 120B; a null or empty suffix adds nothing.
                string nutente = MasterDoc.Master.cma_visnum.ToString() + (string.IsNullOrEmpty(MasterDoc.Master.cma_visstr) ? "" : MasterDoc.Master.cma_visstr);
                string nomeUtente = MasterDoc.Master.cma_nome;
                string moradaUtente = MasterDoc.Master.cma_morada;
                string codPostUtente = MasterDoc.Master.cma_codpostal;
                string localidadeUtente = MasterDoc.LocalidadePostalUtente;
                string nifUtente = "";

                // The number 999999990 is replaced by the text Consumidor final only when the
                // country is blank or PT (any case). In every other case the code prints
                // country-number, so a non-PT customer with that number still shows it with its
                // prefix.
                if (string.IsNullOrWhiteSpace(MasterDoc.Master.cma_pais) || MasterDoc.Master.cma_pais.Equals("PT", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (MasterDoc.Master.cma_nif == "999999990")
                    {
                        nifUtente = "Consumidor final";
                    }
                    else
                    {
                        nifUtente = MasterDoc.Master.cma_pais + "-" + MasterDoc.Master.cma_nif;
                    }
                }
                else
                {
                    nifUtente = MasterDoc.Master.cma_pais + "-" + MasterDoc.Master.cma_nif;
                }

                string _LabelCampoAdicional = MasterDoc.LabelCampoAdicional;
                string _ValorCampoAdicional = MasterDoc.ValorCampoAdicional;


                // Drawing order matters for the customer boxes: the NIF table has to exist before
                // the address box, because its height sets the address box's margins and position.
                ImprimirLogo_NomeEmpresaA4(graphics, _imageLogo, NomeEmpresa);
                Table tbDadosEmpresa = ImprimirDadosEmpresaA4(graphics, RazaoSocial, moradaEmpresa, codPostalEmpresa, localidadeEmpresa, telefoneEmpresa, faxEmpresa, emailEmpresa, urlEmpresa, nifEmpresa, emp_conservatorycity, emp_conservatorynumber, capSocial, TelefoneInfo);
                Table tbDadosUtente = null;
                // Documents with code QRC get no customer boxes, so tbDadosUtente stays null when
                // it is passed on.
                if (MasterDoc.Master.cma_codtd != "QRC")
                {

                    Table tbDadosNIFUtente = ImprimirNIFNUtenteA4(graphics, nutente, nifUtente, _LabelCampoAdicional, _ValorCampoAdicional);

                    tbDadosUtente = ImprimirDadosUtenteA4(graphics, nutente, nomeUtente, moradaUtente, codPostUtente, localidadeUtente, tbDadosEmpresa, tbDadosNIFUtente);
                }
                

                // Arguments go in as description, then reference. The first cell of the document
                // box therefore shows the description, and the second shows the centre/code/number
                // or the old number.
                ImprimirDadosDocumentoA4(graphics, nomeDocumento, tipoDoc, via, copia, dtEmissao, operador, tbDadosEmpresa, tbDadosUtente);

            }
        }
        /// <summary>
        /// Fills the 211.2 by 78.6 box at (50, 30) in the top-left corner. If a logo was loaded it
        /// is drawn there; otherwise the company name is printed as wrapped 16-point text in a
        /// single-cell table of the same size.
        /// </summary>
        private static void ImprimirLogo_NomeEmpresaA4(PDFGraphics graphics, Image _image, string _nomeEmpresa)
        {
            const int top = 30;
            const int left = 50;
            if (_image != null)
            {
                // The image is centred in the fixed box and drawn with the Clip size mode, so the
                // box size does not change with the picture.
                graphics.DrawImage(_image, left, top, Convert.ToSingle(211.2), Convert.ToSingle(78.6), PictureAlignment.Center, dbAutoTrack.PDFWriter.SizeMode.Clip);
            }
            else
            {
                Table tbNomeEmpresa = new Table();
                tbNomeEmpresa.CellPadding = 0;
                tbNomeEmpresa.Columns.Add(Convert.ToSingle(211.2));
                tbNomeEmpresa.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

                Row rwNomeEmpresa = new Row(tbNomeEmpresa);
                rwNomeEmpresa.Height = Convert.ToSingle(78.6);
                rwNomeEmpresa.Font = new PDFFont(HeaderPagina.FontNomeEmpresa, true);
                rwNomeEmpresa.FontSize = 16;

                Cell cellNomeEmpresa = rwNomeEmpresa.Cells.Add(_nomeEmpresa);
                cellNomeEmpresa.TextAlign = TextAlignment.Left;
                cellNomeEmpresa.Font = new PDFFont(HeaderPagina.FontNomeEmpresa, true);
                cellNomeEmpresa.FontSize = 16;
                cellNomeEmpresa.Wrap = true;

                tbNomeEmpresa.Rows.Add(rwNomeEmpresa);
                // Drawn at the same origin as the logo, so both variants occupy the same spot
                // above the company block.
                tbNomeEmpresa = graphics.DrawTable(left, top, tbNomeEmpresa.Height, tbNomeEmpresa);
            }
        }
        /// <summary>
        /// Builds the company block below the logo box: name, address, postal code and city,
        /// optional phone/fax, phone info and email/web, the always-present tax number, and
        /// optional registry office and share capital lines. Optional rows are created only when
        /// their text is non-blank, and every row is appended in a fixed order at the end. Returns
        /// the drawn table.
        /// </summary>
        private static Table ImprimirDadosEmpresaA4(PDFGraphics graphics, string strNomeEmpresa, string strMorada, string strCodPostal, string strLocalidade, string strTelefone, string strFax, string strEmail, string strURL, string strNIF, string stremp_conservatorycity, string stremp_conservatorynumber, string strcapSocial, string strTelefoneInfo)
        {
            const int top = 30;
            const int left = 50;

            // The System.Drawing font is disposed right after the PDFFont is built from it, so the
            // PDFFont construction has to stay before the Dispose call.
            System.Drawing.Font fntGillSans = new System.Drawing.Font("Gill Sans MT", 8);
            PDFFont fontGillSans = new PDFFont(fntGillSans, true);
            fntGillSans.Dispose();

            Table tbDadosEmpresa = new Table();
            tbDadosEmpresa.CellPadding = 0;
            // The two columns total 211.2, the same width as the logo box, so the block lines up
            // under it; full-width rows span both columns.
            tbDadosEmpresa.Columns.Add(Convert.ToSingle(111.2));
            tbDadosEmpresa.Columns.Add(Convert.ToSingle(100));
            tbDadosEmpresa.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            #region Nome empresa
            Row rwNomeEmpresa = new Row(tbDadosEmpresa);
            rwNomeEmpresa.Height = 18f;
            rwNomeEmpresa.Font = HeaderPagina.FontTitulos;

            // Name spans both columns in the title font and wraps if it is wider than 211.2.
            Cell cellNomeEmpresa = rwNomeEmpresa.Cells.Add(strNomeEmpresa, 2, new TableStyle(fontGillSans, 10, new Border(0, PDFColor.Transparent, 0)));
            cellNomeEmpresa.TextAlign = TextAlignment.Left;
            cellNomeEmpresa.Font = HeaderPagina.FontTitulos;
            cellNomeEmpresa.Wrap = true;

            // Height is recomputed from the cell after its text and wrap are set, adding 8 to the
            // cell's own height; the 18 set earlier is only an initial value.
            rwNomeEmpresa.Height = cellNomeEmpresa.Height + 8f;
            cellNomeEmpresa.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;
            #endregion


            Row rwMorada = new Row(tbDadosEmpresa);
            rwMorada.Height = 10f;
            rwMorada.Font = fontGillSans;

            Cell cellMorada = rwMorada.Cells.Add(strMorada, 2, new TableStyle(fontGillSans, 8, new Border(0, PDFColor.Transparent, 0)));
            cellMorada.TextAlign = TextAlignment.Left;
            cellMorada.Font = fontGillSans;
            cellMorada.Wrap = true;

            #region Codigo postal e Localidade
            Row rwCodPostalLocalidade = new Row(tbDadosEmpresa);
            rwCodPostalLocalidade.Height = 10f;
            rwCodPostalLocalidade.Font = fontGillSans;

            // Postal code and city are joined by a space on one unwrapped line.
            Cell cellCodPostalLocalidade = rwCodPostalLocalidade.Cells.Add(strCodPostal + " " + strLocalidade, 2, new TableStyle(fontGillSans, 8, new Border(0, PDFColor.Transparent, 0)));

            cellCodPostalLocalidade.TextAlign = TextAlignment.Left;
            cellCodPostalLocalidade.Font = fontGillSans;
            cellCodPostalLocalidade.Wrap = false;
            #endregion


            #region Telefone e Fax
            Row rwTelefoneFax = null;
            // Row appears when either number is present. A missing number becomes an empty cell,
            // so the phone always stays in the first column and the fax in the second.
            if (!string.IsNullOrWhiteSpace(strTelefone) || !string.IsNullOrWhiteSpace(strFax))
            {
                rwTelefoneFax = new Row(tbDadosEmpresa);
                rwTelefoneFax.Height = 10f;
                rwTelefoneFax.Font = fontGillSans;

                Cell cellTelefone = rwTelefoneFax.Cells.Add(string.IsNullOrWhiteSpace(strTelefone) ? "" : "Tel: " + strTelefone);
                cellTelefone.TextAlign = TextAlignment.Left;
                cellTelefone.Font = fontGillSans;
                cellTelefone.Wrap = false;

                Cell cellFax = rwTelefoneFax.Cells.Add(string.IsNullOrWhiteSpace(strFax) ? "" : "Fax " + strFax);
                cellFax.TextAlign = TextAlignment.Left;
                cellFax.Font = fontGillSans;
                cellFax.Wrap = false;
            }
            #endregion

            Row rwTelefoneInfo = null;
            // This row is appended only inside the phone/fax check further down, so phone info
            // with no phone and no fax is not printed.
            if (!string.IsNullOrWhiteSpace(strTelefoneInfo))
            {
                rwTelefoneInfo = new Row(tbDadosEmpresa);
                rwTelefoneInfo.Height = 10f;
                rwTelefoneInfo.Font = fontGillSans;

                Cell cellTelefone = rwTelefoneInfo.Cells.Add(strTelefoneInfo);
                cellTelefone.TextAlign = TextAlignment.Left;
                cellTelefone.Font = fontGillSans;
            }

            #region Email e URL
            Row rwEmailURL = null;
            // Email and website share one row, email in the left column and website in the right;
            // the row exists when either one is non-blank.
            if (!string.IsNullOrWhiteSpace(strEmail) || !string.IsNullOrWhiteSpace(strURL))
            {
                rwEmailURL = new Row(tbDadosEmpresa);
                rwEmailURL.Height = 10f;
                rwEmailURL.Font = fontGillSans;

                Cell cellEmail = rwEmailURL.Cells.Add(strEmail);
                cellEmail.TextAlign = TextAlignment.Left;
                cellEmail.Font = fontGillSans;
                cellEmail.Wrap = false;

                Cell cellURL = rwEmailURL.Cells.Add(strURL);
                cellURL.TextAlign = TextAlignment.Left;
                cellURL.Font = fontGillSans;
                cellURL.Wrap = false;
            }
            #endregion


            // Tax number row is always present. When both parts are empty it prints only the label
            // and the hyphen.
            Row rwNIF = new Row(tbDadosEmpresa);
            rwNIF.Height = 10f;
            rwNIF.Font = fontGillSans;
            var cellNIF = rwNIF.Cells.Add("Nº Contribuinte " + strNIF, 2, new TableStyle(fontGillSans, 8, new Border(0, PDFColor.Transparent, 0)));
            cellMorada.TextAlign = TextAlignment.Left;
            cellMorada.Font = fontGillSans;
            cellMorada.Wrap = true;


            #region Conservatoria
            Row rwConservatoria = null;
            if (!string.IsNullOrWhiteSpace(stremp_conservatorycity) || !string.IsNullOrWhiteSpace(stremp_conservatorynumber))
            {
                rwConservatoria = new Row(tbDadosEmpresa);
                rwConservatoria.Height = 10f;
                rwConservatoria.Font = fontGillSans;

                // Text is assembled even when one of the two values is blank, e.g. city X with no
                // number prints Cons. Reg. Com. de X Nº.
                Cell cellConservatoria = rwConservatoria.Cells.Add("Cons. Reg. Com. de " + stremp_conservatorycity + " Nº" + stremp_conservatorynumber, 2, new TableStyle(fontGillSans, 8, new Border(0, PDFColor.Transparent, 0)));
                cellConservatoria.TextAlign = TextAlignment.Left;
                cellConservatoria.Font = fontGillSans;
                cellConservatoria.Wrap = false;

            }
            #endregion

            #region capSocial
            Row rwCapSocial = null;
            if (!string.IsNullOrWhiteSpace(strcapSocial))
            {
                rwCapSocial = new Row(tbDadosEmpresa);
                rwCapSocial.Height = 10f;
                rwCapSocial.Font = fontGillSans;

                Cell cellcapSocial = rwCapSocial.Cells.Add("Capital social " + strcapSocial, 2, new TableStyle(fontGillSans, 8, new Border(0, PDFColor.Transparent, 0)));
                cellcapSocial.TextAlign = TextAlignment.Left;
                cellcapSocial.Font = fontGillSans;
                cellcapSocial.Wrap = false;

            }
            #endregion


            // Rows enter the table only here, so this sequence fixes the printed order, not the
            // construction order above; phone info always directly follows phone/fax.
            tbDadosEmpresa.Rows.Add(rwNomeEmpresa);
            tbDadosEmpresa.Rows.Add(rwMorada);
            tbDadosEmpresa.Rows.Add(rwCodPostalLocalidade);
            if (rwTelefoneFax != null)
            {
                tbDadosEmpresa.Rows.Add(rwTelefoneFax);
                if (rwTelefoneInfo != null)
                {
                    tbDadosEmpresa.Rows.Add(rwTelefoneInfo);
                }
            }
            if (rwEmailURL != null)
                tbDadosEmpresa.Rows.Add(rwEmailURL);
            tbDadosEmpresa.Rows.Add(rwNIF);
            if (rwConservatoria != null)
                tbDadosEmpresa.Rows.Add(rwConservatoria);
            if (rwCapSocial != null)
                tbDadosEmpresa.Rows.Add(rwCapSocial);

            // Drawn at (50, 108.6), directly under the 78.6-high logo box that starts at top 30.
            graphics.DrawTable(left, top + 78.6f, tbDadosEmpresa.Height, tbDadosEmpresa);

            return tbDadosEmpresa;
        }
        /// <summary>
        /// Builds and draws the three-row document box at the top right: description and reference,
        /// via and copy labels, then issue date and operator. Every row uses the header background
        /// colour.
        /// </summary>
        private static Table ImprimirDadosDocumentoA4(PDFGraphics graphics, string strTipoDoc, string strDocumento, string strVia, string strCopia, DateTime dtDataEmissao, string strOpoerador, Table tbDadosEmpresa, Table tbDadosUtente)
        {
            const int top = 30;

            System.Drawing.Font cfontNormal = new System.Drawing.Font("Gill Sans MT", 10);
            PDFFont fontNormal = new PDFFont(cfontNormal, true);

            System.Drawing.Font fontBoldReport = new System.Drawing.Font("Gill Sans MT", 10, FontStyle.Bold);
            PDFFont fontBold = new PDFFont(fontBoldReport, true);

            // Both System.Drawing fonts are disposed only after their PDFFonts have been built
            // from them.
            cfontNormal.Dispose();
            fontBoldReport.Dispose();

            Table tbDadosDocumento = new Table();
            tbDadosDocumento.CellPadding = 4f;
            // Columns total 300.8, the same width as the two customer tables, so all right-hand
            // boxes have matching edges.
            tbDadosDocumento.Columns.Add(Convert.ToSingle(180.4));
            tbDadosDocumento.Columns.Add(Convert.ToSingle(120.4));
            tbDadosDocumento.ContentAlign = System.Drawing.ContentAlignment.MiddleLeft;

            #region TipoDoc/Documento
            Row rwTipoDocDoc = new Row(tbDadosDocumento);
            rwTipoDocDoc.Height = 10f;
            rwTipoDocDoc.Font = HeaderPagina.FontTitulos;
            rwTipoDocDoc.FontSize = 10f;
            rwTipoDocDoc.BackColor = HeaderPagina.CorFundoCabecalhos;

            Cell cellTipoDoc = rwTipoDocDoc.Cells.Add(strTipoDoc);
            cellTipoDoc.TextAlign = TextAlignment.Left;
            cellTipoDoc.Font = HeaderPagina.FontTitulos;
            cellTipoDoc.FontSize = 10f;
            cellTipoDoc.Wrap = true;

            Cell cellDocumento = rwTipoDocDoc.Cells.Add(strDocumento);
            cellDocumento.TextAlign = TextAlignment.Left;
            cellDocumento.Font = HeaderPagina.FontTitulos;
            cellDocumento.FontSize = 10f;
            cellDocumento.Wrap = true;
            #endregion

            Row rwViaCopia = new Row(tbDadosDocumento);
            rwViaCopia.Height = 10f;
            rwViaCopia.Font = fontNormal;
            rwViaCopia.FontSize = 10f;
            rwViaCopia.BackColor = HeaderPagina.CorFundoCabecalhos;

            Cell cellVia = rwViaCopia.Cells.Add(strVia);
            cellVia.TextAlign = TextAlignment.Left;
            cellVia.Font = fontNormal;
            cellVia.Wrap = false;

            Cell cellCopia = rwViaCopia.Cells.Add(strCopia);
            cellCopia.TextAlign = TextAlignment.Left;
            cellCopia.Font = fontNormal;
            cellCopia.Wrap = false;

            Row rwDataOperador = new Row(tbDadosDocumento);
            rwDataOperador.Height = 10f;
            rwDataOperador.Font = fontNormal;
            rwDataOperador.FontSize = 10f;
            rwDataOperador.BackColor = HeaderPagina.CorFundoCabecalhos;

            // Date and time use the current culture's short formats, so the printed text depends
            // on the culture the process runs under.
            Cell cellDataEmissao = rwDataOperador.Cells.Add("Data de emissão " + dtDataEmissao.ToShortDateString() + " " + dtDataEmissao.ToShortTimeString());
            cellDataEmissao.TextAlign = TextAlignment.Left;
            cellDataEmissao.Font = fontNormal;
            cellDataEmissao.Wrap = false;

            Cell cellOperador = rwDataOperador.Cells.Add("Operador: " + strOpoerador);
            cellOperador.TextAlign = TextAlignment.Left;
            cellOperador.Font = fontNormal;
            cellOperador.Wrap = true;

            // Only the date/operator row and the whole table get the header border; the other rows
            // just take the background colour.
            rwDataOperador.Border = HeaderPagina.Bordocabecalhos;
            tbDadosDocumento.Rows.Add(rwTipoDocDoc);
            tbDadosDocumento.Rows.Add(rwViaCopia);
            tbDadosDocumento.Rows.Add(rwDataOperador);

            tbDadosDocumento.Border = HeaderPagina.Bordocabecalhos;

            // X is 50 plus 229.2, i.e. the 211.2-wide left column plus an 18 gap, giving 279.2.
            // The right edge is at 580, and both customer tables use the same x.
            graphics.DrawTable(50 + Convert.ToSingle(229.2), top, tbDadosDocumento.Height, tbDadosDocumento);
            return tbDadosDocumento;
        }
        /// <summary>
        /// Draws the box with the customer's tax number and customer number, plus an optional
        /// labelled extra field, at x 279.2 so that its bottom edge ends 15 above y 235. Returns
        /// the table so ImprimirDadosUtenteA4 can stack the address box on top of it.
        /// </summary>
        private static Table ImprimirNIFNUtenteA4(PDFGraphics graphics, string strNUtente, string strNIFUtente, string LabelAdicional, string ValorAdicional)
        {
            const int top = 235;
            const int left = 50;

            System.Drawing.Font cfontNormal = new System.Drawing.Font("Gill Sans MT", 10);
            PDFFont fontNormal = new PDFFont(cfontNormal, true);
            cfontNormal.Dispose();

            Table tbDadosNIFNutente = new Table();
            tbDadosNIFNutente.CellPadding = 0;
            // Six columns: the 4-wide ones are blank spacers around the two text columns (180.8
            // and 104), totalling 300.8 like the document box. Each content row adds exactly six
            // cells to fill them.
            tbDadosNIFNutente.Columns.Add(4f);
            tbDadosNIFNutente.Columns.Add(Convert.ToSingle(180.8));
            tbDadosNIFNutente.Columns.Add(4f);
            tbDadosNIFNutente.Columns.Add(4f);
            tbDadosNIFNutente.Columns.Add(Convert.ToSingle(104));
            tbDadosNIFNutente.Columns.Add(4f);


            #region Designacao
            Row rwMarginTop = new Row(tbDadosNIFNutente);
            rwMarginTop.Height = 4f;
            rwMarginTop.Font = fontNormal;
            rwMarginTop.BackColor = HeaderPagina.CorFundoCabecalhos2;
            // Thin 4-high coloured band above the text lines; a matching band is added below them.
            rwMarginTop.Cells.Add("", 5, new TableStyle(fontNormal, 10, PDFColor.Black));
            #endregion

            #region NIF/N.Utente
            Row rwNIFNutente = new Row(tbDadosNIFNutente);
            rwNIFNutente.Height = 14f;
            rwNIFNutente.Font = fontNormal;
            rwNIFNutente.BackColor = HeaderPagina.CorFundoCabecalhos2;


            // Leading empty cell fills the first 4-wide spacer, so the tax number lands in the
            // 180.8 column.
            rwNIFNutente.Cells.Add("");

            Cell cellNIFUtente = rwNIFNutente.Cells.Add("Contribuinte " + strNIFUtente);
            cellNIFUtente.TextAlign = TextAlignment.Left;
            cellNIFUtente.Font = fontNormal;
            cellNIFUtente.FontSize = 10f;

            rwNIFNutente.Cells.Add("");
            rwNIFNutente.Cells.Add("");

            Cell cellNutente = rwNIFNutente.Cells.Add("Utente Nº " + strNUtente);
            cellNutente.TextAlign = TextAlignment.Left;
            cellNutente.Font = fontNormal;
            cellNutente.FontSize = 10f;

            rwNIFNutente.Cells.Add("");

            #endregion


            #region campo adicional
            Row rwCampoAdicional = null;
            // Both label and value must be non-blank. They are joined by a space in the wide left
            // text column, and the right text column stays empty.
            if (!string.IsNullOrWhiteSpace(ValorAdicional) && !string.IsNullOrWhiteSpace(LabelAdicional))
            {
                rwCampoAdicional = new Row(tbDadosNIFNutente);
                rwCampoAdicional.Height = 14f;
                rwCampoAdicional.Font = fontNormal;
                rwCampoAdicional.BackColor = HeaderPagina.CorFundoCabecalhos2;


                rwCampoAdicional.Cells.Add("");

                cellNIFUtente = rwCampoAdicional.Cells.Add(LabelAdicional + " " + ValorAdicional);
                cellNIFUtente.TextAlign = TextAlignment.Left;
                cellNIFUtente.Font = fontNormal;
                cellNIFUtente.FontSize = 10f;

                rwCampoAdicional.Cells.Add("");
                rwCampoAdicional.Cells.Add("");

                cellNutente = rwCampoAdicional.Cells.Add("");
                cellNutente.TextAlign = TextAlignment.Left;
                cellNutente.Font = fontNormal;

                rwCampoAdicional.Cells.Add("");

                #endregion
            }

            #region Designacao
            // Bottom band mirrors the top one, so the text rows sit between two 4-high strips.
            Row rwMarginBottom = new Row(tbDadosNIFNutente);
            rwMarginBottom.Height = 4f;
            rwMarginBottom.Font = fontNormal;
            rwMarginBottom.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rwMarginBottom.Cells.Add("", 5, new TableStyle(fontNormal, 10, PDFColor.Black));
            #endregion


            tbDadosNIFNutente.Rows.Add(rwMarginTop);
            tbDadosNIFNutente.Rows.Add(rwNIFNutente);
            if (rwCampoAdicional != null)
            {
                tbDadosNIFNutente.Rows.Add(rwCampoAdicional);
            }
            tbDadosNIFNutente.Rows.Add(rwMarginBottom);

            tbDadosNIFNutente.Border = HeaderPagina.Bordocabecalhos;

            // Y is 235 minus height minus 15. With the three fixed rows (4 + 14 + 4 = 22), the box
            // is drawn at 198 and ends at 220.
            graphics.DrawTable(50 + Convert.ToSingle(229.2), 235 - (tbDadosNIFNutente.Height + 15f), tbDadosNIFNutente.Height, tbDadosNIFNutente);
            return tbDadosNIFNutente;
        }
        /// <summary>
        /// Draws the addressee box (greeting, name, address, postal code and city) directly on top
        /// of the NIF table. It sets equal top and bottom margins so that this box, the NIF table
        /// and the 15 gap below them together measure 126.4.
        /// </summary>
        private static Table ImprimirDadosUtenteA4(PDFGraphics graphics, string strNUtente, string strNomeUtente, string strMoradaUtente, string strCodPostalUtente, string strLocalidadeUtente, Table tbDadosEmpresa, Table tbNIFNutente)
        {
            const int top = 235;
            const int left = 50;

            System.Drawing.Font cfontNormal = new System.Drawing.Font("Gill Sans MT", 10);
            PDFFont fontNormal = new PDFFont(cfontNormal, true);
            cfontNormal.Dispose();


            Table tbDadosUtente = new Table();
            tbDadosUtente.CellPadding = 0;
            // Column layout differs from the NIF table: two leading 4-wide spacers, so text starts
            // 4 further right. The text cells span three columns (180.8 + 4 + 104).
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(Convert.ToSingle(180.8));
            tbDadosUtente.Columns.Add(4);
            tbDadosUtente.Columns.Add(Convert.ToSingle(104));
            tbDadosUtente.Columns.Add(4);


            #region Top Margin
            Row rwTopMargin = new Row(tbDadosUtente);
            // Margin heights are overwritten below with margem once it has been computed.
            rwTopMargin.Height = 0f;
            rwTopMargin.Font = fontNormal;
            rwTopMargin.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rwTopMargin.Cells.Add("", 5, new TableStyle(fontNormal, 10, PDFColor.Black));
            #endregion

            #region Exmo(s) Sr(s)
            Row rwExmosSrs = new Row(tbDadosUtente);
            rwExmosSrs.Height = 10f;
            rwExmosSrs.Font = fontNormal;
            rwExmosSrs.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rwExmosSrs.Cells.Add("");

            // Greeting starts after one empty spacer cell and spans five columns, so it begins 4
            // to the left of the name lines, which skip two spacers.
            Cell cellExmosSrs = rwExmosSrs.Cells.Add("Exmo(s) Sr(s)", 5, new TableStyle(fontNormal, 10, PDFColor.Black));
            cellExmosSrs.TextAlign = TextAlignment.Left;
            cellExmosSrs.Font = fontNormal;
            #endregion

            #region margem
            Row rwMargem = new Row(tbDadosUtente);
            rwMargem.Height = 10f;
            rwMargem.Font = fontNormal;
            rwMargem.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rwMargem.Cells.Add("", 5, new TableStyle(fontNormal, 10, PDFColor.Black));

            #endregion

            #region nomeUtente
            Row rwNomeUtente = new Row(tbDadosUtente);
            rwNomeUtente.Height = 10f;
            rwNomeUtente.Font = fontNormal;
            rwNomeUtente.BackColor = HeaderPagina.CorFundoCabecalhos2;

            rwNomeUtente.Cells.Add("");
            rwNomeUtente.Cells.Add("");

            // Name, address and postal lines wrap within the three spanned columns, 288.8 wide.
            Cell cellNomeUtente = rwNomeUtente.Cells.Add(strNomeUtente, 3, new TableStyle(fontNormal, 10, new Border(0, PDFColor.Transparent, 0)));
            cellNomeUtente.TextAlign = TextAlignment.Left;
            cellNomeUtente.Font = fontNormal;
            cellNomeUtente.Wrap = true;

            rwNomeUtente.Cells.Add("");
            #endregion

            #region moradaUtente
            Row rwMoradaUtente = new Row(tbDadosUtente);
            rwMoradaUtente.Height = 10f;
            rwMoradaUtente.Font = fontNormal;
            rwMoradaUtente.BackColor = HeaderPagina.CorFundoCabecalhos2;

            rwMoradaUtente.Cells.Add("");
            rwMoradaUtente.Cells.Add("");

            Cell cellMoradaUtente = rwMoradaUtente.Cells.Add(strMoradaUtente, 3, new TableStyle(fontNormal, 10, new Border(0, PDFColor.Transparent, 0)));
            cellMoradaUtente.TextAlign = TextAlignment.Left;
            cellMoradaUtente.Font = fontNormal;
            cellMoradaUtente.Wrap = true;

            rwMoradaUtente.Cells.Add("");
            #endregion

            #region codPostlocalidade
            Row rwCodPostLocalidade = new Row(tbDadosUtente);
            rwCodPostLocalidade.Height = 10f;
            rwCodPostLocalidade.Font = fontNormal;
            rwCodPostLocalidade.BackColor = HeaderPagina.CorFundoCabecalhos2;

            rwCodPostLocalidade.Cells.Add("");
            rwCodPostLocalidade.Cells.Add("");

            Cell cellCodPostalUtente = rwCodPostLocalidade.Cells.Add(strCodPostalUtente + " " + strLocalidadeUtente, 3, new TableStyle(fontNormal, 10, new Border(0, PDFColor.Transparent, 0)));
            cellCodPostalUtente.TextAlign = TextAlignment.Left;
            cellCodPostalUtente.Font = fontNormal;
            cellCodPostalUtente.Wrap = true;

            rwCodPostLocalidade.Cells.Add("");

            #endregion

            #region Bottom Margin
            Row rwBottomMargin = new Row(tbDadosUtente);
            rwBottomMargin.Height = 0f;
            rwBottomMargin.Font = fontNormal;
            rwBottomMargin.BackColor = HeaderPagina.CorFundoCabecalhos2;
            rwBottomMargin.Cells.Add("", 5, new TableStyle(fontNormal, 10, PDFColor.Black));

            #endregion

            // margem stays 0 if the computation throws, for example when tbNIFNutente is null, and
            // both margins then collapse.
            float margem = 0;

            try
            {
                float alturaCentral = rwExmosSrs.Height + rwMargem.Height + rwNomeUtente.Height + rwMoradaUtente.Height + rwCodPostLocalidade.Height;

                // Worked example: NIF table 22 high and five central rows of 10 give 50, so margem
                // = (126.4 - 22 - 15 - 50) / 2 = 19.7. This table then becomes 19.7 + 50 + 19.7 =
                // 89.4 high.
                margem = (Convert.ToSingle(126.4) - tbNIFNutente.Height - 15 - alturaCentral) / 2;
            }
            catch (Exception)
            {
            }

            rwTopMargin.Height = margem;
            rwBottomMargin.Height = margem;

            // Top margin goes in first and bottom margin last, so the computed margins surround
            // the five content rows equally.
            tbDadosUtente.Rows.Add(rwTopMargin);
            tbDadosUtente.Rows.Add(rwExmosSrs);
            tbDadosUtente.Rows.Add(rwMargem);
            tbDadosUtente.Rows.Add(rwNomeUtente);
            tbDadosUtente.Rows.Add(rwMoradaUtente);
            tbDadosUtente.Rows.Add(rwCodPostLocalidade);
            tbDadosUtente.Rows.Add(rwBottomMargin);

            tbDadosUtente.Border = HeaderPagina.Bordocabecalhos;

            // Y puts this box's bottom edge on the NIF table's top. With the example heights, 235
            // - (89.4 + 22 + 15) = 108.6, the same top as the company block drawn under the logo.
            graphics.DrawTable(50 + Convert.ToSingle(229.2), 235 - (tbDadosUtente.Height + tbNIFNutente.Height + 15f), tbDadosUtente.Height, tbDadosUtente);
            return tbDadosUtente;
        }
    }
}
