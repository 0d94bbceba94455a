/*
 * Deserializes a JSON array of document headers. Each header gets a base64 PNG QR code built from
 * its company, client, tax-row, totals, hash and certificate fields, and that string is rendered
 * through QRGenerator.QRCodeBase64. Nested static classes hold page-layout numbers for the header,
 * footer and body regions of A4, A5, A5 Galtalor and Talao layouts, along with fonts, colours and
 * borders. Many of these are static fields rather than constants, so assigning one at runtime
 * changes it for every later reader.
 */
using dbAutoTrack.PDFWriter;
using dbAutoTrack.PDFWriter.Graphics;
using Newtonsoft.Json;
using Shared.Printing.EPrint.Document;
using Shared.Printing.EPrint.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Shared.Printing.EPrint.Print
{
    public static class DocumentData
    {
        public static List<Header> GetDocuments(string _documentos)
        {
            // A JSON input of "null" makes the result null, and the foreach then throws a
            // NullReferenceException.
            var myDocumentos = JsonConvert.DeserializeObject<List<Header>>(_documentos);
            foreach (Header item in myDocumentos)
            {
                // Any QRCode value that arrived in the JSON is overwritten here.
                item.QRCode = GetQRCode(item);
            }
            return myDocumentos;
        }

        /// <summary>
        /// Returns "" when certificacaoDocumento is blank. Otherwise it builds an
        /// asterisk-separated list of "key:value" fields. This needs codigoDocumento to have at
        /// least 2 characters, at least one entry each in DocumentCompany, DocumentClient and
        /// DocumentFooter, and criptaDocumento to have at least 31 characters, or an index throws.
        /// </summary>
        private static string GetQRCode(Header document)
        {
            if (string.IsNullOrWhiteSpace(document.certificacaoDocumento))
            {
                return "";
            }

            // The multiplier is -1 only when the first two characters occur in "ES,NC" (for
            // example ES or NC) and the total is negative. Those amounts are then written as
            // positive values, so a total of -12.30 is output as "12.30".
            var multiplica = "ES,NC".Contains(document.codigoDocumento.Substring(0, 2)) && document.DocumentFooter[0].totalDocumento < 0 ? -1 : 1;

            // The type code is chosen in this order: contains FA gives FT, else contains V gives
            // FR, else contains ES gives NC, else the first two characters are used. A code
            // containing both FA and V therefore yields FT. The date is written as an 8-digit
            // year-month-day value.
            var test = "A:" + document.DocumentCompany[0].nifNumero + "*" +

                         "B:" + document.DocumentClient[0].nifNumero + "*" + //nif do cliente
                         "C:" + document.DocumentClient[0].nifPais + "*" + //codigo pais do nif do cliente - PT
                         "D:" + (document.codigoDocumento.Contains("FA") ? "FT" : document.codigoDocumento.Contains("V") ? "FR" : document.codigoDocumento.Contains("ES") ? "NC" : document.codigoDocumento.Substring(0, 2)) + "*" + //tipo de documento
                         "E:" + (document.anuladoDocumento ? "A" : "N") + "*" + //anulado
                         "F:" + document.dataDeEmissaoDocumento.ToString("yyyyMMdd") + "*" + //data emissao
                         "G:" + document.SAFTDocumento + "*" + //numero do documento
                         "H:" + document.ATCUD + "-" + document.numeroDocumento + "*"; // codvalidacaoatcud + codIdentificador
            // A document with no tax rows still gets one base-region field with value 0.
            if (!document.DocumentIva.Any())
            {
                test += "I1:0*";
            }
            else
            {
                // Rows are taken in ascending percentagemIva. Because of the primeiro flag, the
                // region field ("1") is written only once, from the lowest-rate row. Later rows
                // whose region differs get their own letter prefix but no "1" field of their own.
                var primeiro = true;
                //             'D' = Não sujeito, 'NS' = Não tributado,'ISE' = Isento, 'RED' – taxa reduzida, 'INT' – taxa intermédia, 'NOR' – taxa normal
                foreach (var item in document.DocumentIva.ToList().OrderBy(p => p.percentagemIva))
                {
                    // PT-AC maps to J, PT-MA maps to K, and every other region maps to I.
                    var letra = item.regiaoIVA.Equals("PT-AC") ? "J" : item.regiaoIVA.Equals("PT-MA") ? "K" : "I";
                    if (primeiro)
                    {
                        test += letra + "1:" + item.regiaoIVA + "*";
                        primeiro = false;
                    }

                    switch (item.tipoIva)
                    {
                        case "RED":
                            // The invariant culture forces a dot as the decimal separator whatever
                            // the thread culture is.
                            test += letra + "3:" + (item.incidenciaIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            test += letra + "4:" + (item.valorIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            break;

                        case "INT":
                            test += letra + "5:" + (item.incidenciaIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            test += letra + "6:" + (item.valorIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            break;

                        case "NOR":
                            test += letra + "7:" + (item.incidenciaIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            test += letra + "8:" + (item.valorIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            break;

                        default:
                            test += letra + "2:" + (item.incidenciaIva * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*";
                            break;
                    }
                }
            }

            // The tax total and document total are sign-adjusted the same way as the rows. The
            // hash field takes the characters at positions 0, 10, 20 and 30 of criptaDocumento.
            // The certificate comes last with no trailing asterisk.
            test += "N:" + (document.DocumentFooter[0].ivaTotalDocumento * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*" + // total iva
                    "O:" + (document.DocumentFooter[0].totalDocumento * multiplica).ToString("0.00", CultureInfo.InvariantCulture) + "*" + // total documento
                    "Q:" + document.criptaDocumento[0].ToString() + document.criptaDocumento[10].ToString() + document.criptaDocumento[20].ToString() + document.criptaDocumento[30].ToString() +
                    "*" + // hash
                    "R:" + document.certificacaoDocumento; // certificado

            // Uses QRCodeBase64's defaults: 2 pixels per module, error correction level M, black
            // on white.
            return QRGenerator.QRCodeBase64(test);
        }

        /// <summary>
        /// Header layout constants for A4, A5, A5 Galtalor and receipt pages.
        /// </summary>
        public static class HeaderPagina
        {
            /// <summary>
            /// The A4 header spans x from 50 to 580 (50 + 530) and y from 30 to 235 (30 + 205).
            /// </summary>
            public const int MargemEsquerdaA4 = 50;
            public const int TopoHeaderA4 = 30;
            public const int AlturaHeaderA4 = 205;
            public const int LarguraHeaderA4 = 530; //550 -50
            public const int AlturaLinhaA4 = 10;
            public const float PaddingDadosEmpresaA4 = 0;
            public const float PaddingDadosDocumentoA4 = 4;

            //A5
            public const int MargemEsquerdaA5 = 25;
            public const int TopoHeaderA5 = 5;// Entao = 30 - 25 = 5
            public const int AlturaHeaderA5 = 90;// ENTAO = 205 - inicio/ TOPO/2
            public const int LarguraHeaderA5 = 215;// a5 215 - 25-25 = 165
            /// <summary>
            /// The A5 line height is half the A4 value of 10.
            /// </summary>
            public const int AlturaLinhaA5 = 5;                                                                       
            public const float PaddingDadosEmpresaA5 = 0;
            public const float PaddingDadosDocumentoA5 = 4;

            //A5 - GALTALOR
            public const int MargemEsquerdaA5Galtalor = 25;
            /// <summary>
            /// A Galtalor A5 header starts lower and is taller than a plain A5 one, 15 against 5 and
            /// 102 against 90.
            /// </summary>
            public const int TopoHeaderA5Galtalor = 15;// Entao = 30 - 15 = 15
            public const int AlturaHeaderA5Galtalor = 102;// ENTAO = 205 - inicio/ TOPO/2
            public const int LarguraHeaderA5Galtalor = 215;// a5 215 - 25-25 = 165
            public const int AlturaLinhaA5Galtalor = 5;                                                                       
            public const float PaddingDadosEmpresaA5Galtalor = 0;
            public const float PaddingDadosDocumentoA5Galtalor = 4;

            //Talao
            public const int MargemEsquerdaTalao = 5;
            /// <summary>
            /// The Talao header shares the A4 top and height but uses a 5 margin and an 8 line
            /// height.
            /// </summary>
            public const int TopoHeaderTalao = 30;
            public const int AlturaHeaderTalao = 205;
            public const int AlturaLinhaTalao = 8;
            public const int PaddingTalao = 2;
            //geral
            public const float EspessuraSeparador = 0;
            public const LineStyle EstiloSeparador = LineStyle.Solid;
            public const string FontName = "Gill Sans MT";
            public const int TopoTalao = 5;//Entao = 30-25
            /// <summary>
            /// Colours, fonts and borders are static fields because const is not allowed for these
            /// types. Reassigning one affects every caller.
            /// </summary>
            public static PDFColor CorSeparador = PDFColor.Black;

            /// <summary>
            /// Font instances are created once when the class is first used and are then shared.
            /// The A5 company-name font differs only in size, 14 against 16.
            /// </summary>
            public static Font FontNomeEmpresa = new Font(FontName, 16, FontStyle.Bold);
            public static Font FontNomeEmpresaA5 = new Font(FontName, 14, FontStyle.Bold);

            public static PDFFont FontTitulos =  new PDFFont(new Font(FontName, 10, FontStyle.Bold),true);
            public static PDFFont FontTitulosInternacional =  new PDFFont(new Font(FontName, 7, FontStyle.Bold),true);
            public static PDFFont FontHeader = new PDFFont(new Font(FontName, 10, FontStyle.Regular), true);
            public static PDFFont FontTitulosA5 = new PDFFont(new Font(FontName, 8, FontStyle.Bold), true);
            public static Font FontLimites = new Font(FontName, 6, FontStyle.Regular);
            public static PDFColor CorFundoCabecalhosClassico = PDFColor.Transparent;
            public static PDFColor CorFundoCabecalhosProfissional = PDFColor.Black;
            /// <summary>
            /// Header borders are black at width 1, while the footer's Bordocabecalhos uses white
            /// lines.
            /// </summary>
            public static Border Bordocabecalhos = new Border() { LineColor = PDFColor.Black, LineStyle = LineStyle.Solid, LineWidth = 1f };
            public static PDFColor CorFundoCabecalhos = PDFColor.Gainsboro;
            public static PDFColor CorFundoCabecalhos2 = PDFColor.WhiteSmoke;

        }

        public static class FooterPagina
        {
            /// <summary>
            /// These tops are mutable static ints. The A4 footer runs from 620 to 815 (620 + 195),
            /// and the Galtalor A4 footer starts 20 higher, at 600.
            /// </summary>
            public static int TopoFooterA4 = 620;
            public static int TopoFooterA4Galtalor = 600;
            //Conteudos
            public const int MargemEsquerdaA4 = 50;
            public const int MargemEsquerdaA5 = 25;
            public const int MargemEsquerdaA5Galtalor = 25;
            public const int AlturaFooterA4 = 195;

            //A5
            public static int TopoFooterA5 = 450;
            /// <summary>
            /// The plain A5 footer spans y 450 to 572.
            /// </summary>
            public static int AlturaFooterA5 = 122;
            public static int LarguraFooterA5 = 215;
            public static int AlturaLinhaA5 = 5;

            //A5 - GALTALOR
            public static int TopoFooterA5Galtalor = 230;
            /// <summary>
            /// The Galtalor A5 footer spans y 230 to 393 and is 415 wide, against 215 for plain A5.
            /// </summary>
            public static int AlturaFooterA5Galtalor = 163;
            public static int LarguraFooterA5Galtalor = 415;
            public static int AlturaLinhaA5Galtalor = 4;



            public const int LarguraFooterA4 = 530;
            public const int AlturaLinhaA4 = 10;
            public const float PaddingTabelasA4 = 0;
            public const float PaddingTabelasA5 = 0;
            public const float PaddingTabelasA5Galtalor = 0;

            //talao
            public const int MargemEsquerdaTalao = 5;
            public const int AlturaLinhaTalao = 8;
            public const int PaddingTalao = 2;
            public const int TopoFooterTalao = 10;
            //geral
            public const LineStyle EstiloSeparador = LineStyle.Solid;
            public const string FontName = "Gill Sans MT";
            public static PDFColor CorSeparador = PDFColor.Black;
            public static PDFColor CorFundoCabecalhosClassico = PDFColor.Transparent;
            public static PDFColor CorFundoCabecalhosProfissional = PDFColor.Black;
            public static Border Bordocabecalhos = new Border() { LineColor = PDFColor.White, LineStyle = LineStyle.Solid, LineWidth = 1f };
        }

        public static class CorpoPagina
        {
            public const int MargemEsquerdaA4 = 50;
            public const int TopoDetalhesA4 = 275;
            /// <summary>
            /// The A4 body runs from 275 to 595, which leaves 25 before the A4 footer top at 620.
            /// </summary>
            public static int AlturaDetalhesA4 = 320;
            //A5
            public const int MargemEsquerdaA5 = 25;
            //a5-GALTALOR
            public const int MargemEsquerdaA5Galtalor = 25;
            /// <summary>
            /// For Galtalor A5 the body starts at 139 and runs 100, ending at 239, where plain A5 body
            /// content begins.
            /// </summary>
            public const int TopoDetalhesA5Galtalor = 139; //295 - topodetalhe
            public static int AlturaDetalhesA5Galtalor = 100;// ENTAO = 205 - inicio/ TOPO/2
            public const int AlturaLinhasDetalheA5Galtalor = 4;


            //A5

            public const int TopoDetalhesA5 = 239; //295 - topodetalhe
            /// <summary>
            /// The plain A5 body runs from 239 to 429, which leaves 21 before the A5 footer top at
            /// 450.
            /// </summary>
            public static int AlturaDetalhesA5 = 190;// ENTAO = 205 - inicio/ TOPO/2
            public const int AlturaLinhasDetalheA5 = 5;


            public const int AlturaLinhasDetalheA4 = 10;
            public const float BorderDetalhes = 0;


            //cores
            public static PDFColor CorFundoCabecalhos = PDFColor.Transparent;
            public static PDFColor CorFundoCabecalhosGaltalor = PDFColor.Gainsboro;
            public static RGBColor CorBorderDetalhes = PDFColor.Black;
            public static Border Bordocabecalhos = new Border() { LineColor = PDFColor.Black, LineStyle = LineStyle.Solid, LineWidth = 1f };

            //empresa
            public const LineStyle LinhaBorderDetails = LineStyle.Solid;
            public const string FontName = "Gill Sans MT";


            //talao
            public const int AlturaLinhaTalao = 8;
            public const int MargemEsquerdaTalao = 5;
            /// <summary>
            /// Galtalor receipt content is indented 15, against 5 for plain receipts.
            /// </summary>
            public const int MargemEsquerdaTalaoGaltalor = 15;
            public const int MargemDireitaTalao = 5;
            public const int MargemTopoTalao = 0;
            public const float TamanhoFontPeq = 8;

            /// <summary>
            /// The receipt border is 0.5 wide, half the width of the other header borders.
            /// </summary>
            public static Border BordocabecalhosTalao = new Border() { LineColor = PDFColor.Black, LineStyle = LineStyle.Solid, LineWidth = 0.5f };
        }
    }
}
