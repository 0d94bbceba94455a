/*
 * Copies an ESPORT document and its lines into a new TDoc holding TLine lines, through dynamic, so
 * any document and line types with the same property names can be built. Numeric codes go through
 * ParseInt, which yields 0 for blank or non-numeric text. Dates are written as dd/MM/yyyy text. A
 * source that is not an IDocument gives null. Dispose does nothing and only lets the translator be
 * used in a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Integration.Interfaces;
using Shared.Integration.Lorriria.Erp.Data;

namespace Shared.Integration.Lorriria.Translators
{
    /// <summary>
    /// Builds the ERP document (DOC_RECEITA) from an ESPORT document. The integrator sets the action
    /// afterwards. With positiveValues the unit values are sent without sign (credit notes).
    /// </summary>
    public class EsportDocumentToLorririaErpDocTranslator : ITranslator, IDisposable
    {
        /// <summary>
        /// The interface's bool parameter is read here as positiveValues.
        /// </summary>
        public virtual object Translate(object source, bool positiveValues = false)
        {
            return Translate<LorririaErpDocReceita, LorririaErpDocReceitaLine>(source, positiveValues);
        }

        /// <summary>
        /// Fills the document and its lines by field name, so the Zendelin document (same fields) is built here too.
        /// </summary>
        protected static TDoc Translate<TDoc, TLine>(object source, bool positiveValues) where TDoc : class, new() where TLine : new()
        {
            var doc = source as IDocument;
            if (doc == null)
                return null;

            // IdentityExternalID is "entity number.address number", as the entity integrator returns it.
            var ids = doc.IdentityExternalID?.Split('.') ?? new string[0];

            // dynamic lets one body fill any TDoc, and a TDoc missing one of these properties
            // throws at run time.
            dynamic erp = new TDoc();
            // Text like "ABC" or null gives 0.
            erp.IdDoc = ParseInt(doc.mas_idexterno);
            // With no issue date the current year is used, and DataDoc stays null.
            erp.AnoDoc = doc.mas_dataemi?.Year ?? DateTime.Now.Year;
            erp.IdTpDoc = ParseInt(doc.tdo_cntcodigo);
            erp.IdDocFact = ParseInt(doc.mas_referenciaexterno);
            erp.Servico = doc.tdo_cntcentro;
            erp.DataDoc = doc.mas_dataemi?.ToString("dd/MM/yyyy");
            erp.DataLimPag = doc.mas_datalimpag?.ToString("dd/MM/yyyy");
            erp.RegiaoFiscal = doc.mas_regiao;
            erp.Observacoes = doc.mas_obs;
            erp.Operador = doc.operador;
            erp.IdTPag = doc.mas_meiopagamento;
            erp.Aditional1 = doc.aditional1;
            erp.Aditional2 = doc.aditional2;
            erp.DataAnul = doc.mas_dataanul?.ToString("dd/MM/yyyy");
            erp.IdMotivoAnul = doc.mas_idmotivoanul;
            erp.ObsMotivoAnul = doc.mas_obsmotivoanul;
            // "1234.2" gives Identidade 1234 and IdMorada 2. "1234" gives IdMorada 0, and a null
            // ExternalID gives 0 for both.
            erp.Identidade = ids.Length > 0 ? ParseInt(ids[0]) : 0;
            erp.IdMorada = ids.Length > 1 ? ParseInt(ids[1]) : 0;
            erp.EntityCountry = doc.EntityCountryId;
            erp.EntityName = doc.EntityName;
            erp.EntityAddress = doc.EntityStreetName;
            erp.EntityZipCode = doc.EntityPostal;
            // The document's own VAT number is the fallback.
            erp.EntityVatNo = doc.EntityVATNumber ?? doc.VatNo;
            erp.EntMB = doc.EntMB;
            erp.RefMB = doc.RefMB;
            erp.EntCTT = doc.EntCTT;
            erp.RefOptCTT = doc.RefOptCTT;
            erp.EntBanc = doc.EntBanc;
            erp.RefBanc = doc.RefBanc;
            // A null line list becomes an empty list, not null.
            erp.Details = (doc.Details ?? new List<IDocumentLine>()).Select((line, i) =>
            {
                dynamic erpLine = new TLine();
                // Lines with no order number take their position counted from 1, so the third line
                // becomes 3.
                erpLine.Ordem = line.det_nordem ?? i + 1;
                erpLine.IdArtigo = ParseInt(line.ser_cntcodigo);
                erpLine.IdProduto = line.det_prodid;
                erpLine.Descricao = line.det_descricao;
                erpLine.Quantidade = line.det_quant;
                // With positiveValues, -10 becomes 10. A null value stays null.
                erpLine.ValUnit = positiveValues && line.valunit.HasValue ? Math.Abs(line.valunit.Value) : line.valunit;
                erpLine.IdDesc = line.det_iddesc;
                erpLine.TaxaDesc = line.det_taxadesc;
                erpLine.TaxaIVA = line.det_perciva;
                erpLine.ValorDesc = line.det_destotal;
                erpLine.SomaValor = line.det_somaval;
                // Only ValUnit and Total lose their sign. Discount and sum values keep theirs.
                erpLine.Total = positiveValues && line.det_total.HasValue ? Math.Abs(line.det_total.Value) : line.det_total;
                return (TLine)erpLine;
            }).ToList();
            // Receipts are passed on as they are.
            erp.PaymentList = doc.Receipts;
            return (TDoc)erp;
        }

        private static int ParseInt(string value)
        {
            // TryParse leaves 0 in result when it fails, including for null.
            int.TryParse(value, out int result);
            return result;
        }

        public void Dispose()
        {
        }
    }
}
