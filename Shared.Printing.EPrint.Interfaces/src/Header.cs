/*
 * Carries everything needed to print one document: numbering, dates, certification strings,
 * payment data and arrays of client, company, detail, tax and footer records, plus open documents.
 * Three computed properties build references from these. impressaoDocumento and SAFTDocumento both
 * return documentoAImprir whenever it has text, otherwise composing a reference from centre, code
 * and number. ATCUD turns a blank series code into an empty string.
 */
using System;

namespace Shared.Printing.EPrint.Interfaces
{
    public class Header
    {
        public int empresaDocumento { get; set; }
        public string codigoDocumento { get; set; }
        public string centroDocumento { get; set; }
        public int numeroDocumento { get; set; }
        public string descricaoDocumento { get; set; }
        public DateTime dataDeEmissaoDocumento { get; set; }
        public DateTime dataInicioSeriesAT { get; set; }
        public DateTime dataDeVencimentoDocumento { get; set; }
        public string operadorDocumento { get; set; }
        public string criptaDocumento { get; set; }
        public string certificacaoDocumento { get; set; }
        public string entidadeMBDocumento { get; set; }
        public DateTime dataLimiteDePagamentoMBDocumento { get; set; }
        public string observacoesDocumento { get; set; }
        public int viaDocumento { get; set; }
        public int copiasDocumento { get; set; }
        public string impressaoDocumento
        {
            get
            {
                // With centroDocumento "A", codigoDocumento "FT" and numeroDocumento 12 this gives
                // "A/FT/12". A null centre or code becomes an empty segment.
                if (!String.IsNullOrWhiteSpace(documentoAImprir))
                    return documentoAImprir;
                else
                    return centroDocumento + "/" + codigoDocumento + "/" + numeroDocumento.ToString();
            }
        }
        public string SAFTDocumento
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(documentoAImprir))
                    return documentoAImprir;
                else
                    return codigoDocumento +
                        (dataInicioSeriesAT > dataDeEmissaoDocumento ? " " : "") +
                        centroDocumento +
                        ("0000" + empresaDocumento.ToString()).Substring(("0000" + empresaDocumento.ToString()).Length - 3) +
                        "/" +
                        numeroDocumento.ToString();
            }
        }

        public bool anuladoDocumento { get; set; }
        public string documentoAImprir { get; set; }
        public string codigoSerieAT { get; set; }
        public string ATCUD
        {
            get
            {
                // Null, empty and whitespace-only codes all become "", so callers never receive
                // null.
                if (String.IsNullOrWhiteSpace(codigoSerieAT))
                    return "";
                else
                    return codigoSerieAT;
            }
        }
        public string QRCode { get; set; }
        public string meiosPagamento { get; set; }
        public string meiosPagamentoSigla { get; set; }
        public Documentclient[] DocumentClient { get; set; }
        public Documentcompany[] DocumentCompany { get; set; }
        public Documentdetail[] DocumentDetail { get; set; }
        public Documentiva[] DocumentIva { get; set; }
        public Documentfooter[] DocumentFooter { get; set; }
        public OpenDocumentsTotal OpenDocumentsTotal { get; set; }
        public OpenDocuments[] OpenDocuments { get; set; }
    }
}
