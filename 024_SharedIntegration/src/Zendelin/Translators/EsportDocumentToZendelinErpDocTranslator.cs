using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Integration.Interfaces;
using Shared.Integration.Zendelin.Erp.Data;

namespace Shared.Integration.Zendelin.Translators
{
    /// <summary>
    /// Builds the ERP document (DOC_RECEITA) from an ESPORT document. The integrator sets the action
    /// afterwards. With positiveValues the unit values are sent without sign (credit notes).
    /// </summary>
    public class EsportDocumentToZendelinErpDocTranslator : ITranslator, IDisposable
    {
        public object Translate(object source, bool positiveValues = false)
        {
            var doc = source as IDocument;
            if (doc == null)
                return null;

            // IdentityExternalID is "entity number.address number", as the entity integrator returns it.
            var ids = doc.IdentityExternalID?.Split('.') ?? new string[0];

            return new ZendelinErpDocReceita
            {
                IdDoc = ParseInt(doc.mas_idexterno),
                AnoDoc = doc.mas_dataemi?.Year ?? DateTime.Now.Year,
                IdTpDoc = ParseInt(doc.tdo_cntcodigo),
                IdDocFact = ParseInt(doc.mas_referenciaexterno),
                Servico = doc.tdo_cntcentro,
                DataDoc = doc.mas_dataemi?.ToString("dd/MM/yyyy"),
                DataLimPag = doc.mas_datalimpag?.ToString("dd/MM/yyyy"),
                RegiaoFiscal = doc.mas_regiao,
                Observacoes = doc.mas_obs,
                Operador = doc.operador,
                IdTPag = doc.mas_meiopagamento,
                Aditional1 = doc.aditional1,
                Aditional2 = doc.aditional2,
                DataAnul = doc.mas_dataanul?.ToString("dd/MM/yyyy"),
                IdMotivoAnul = doc.mas_idmotivoanul,
                ObsMotivoAnul = doc.mas_obsmotivoanul,
                Identidade = ids.Length > 0 ? ParseInt(ids[0]) : 0,
                IdMorada = ids.Length > 1 ? ParseInt(ids[1]) : 0,
                EntityCountry = doc.EntityCountryId,
                EntityName = doc.EntityName,
                EntityAddress = doc.EntityStreetName,
                EntityZipCode = doc.EntityPostal,
                EntityVatNo = doc.EntityVATNumber ?? doc.VatNo,
                EntMB = doc.EntMB,
                RefMB = doc.RefMB,
                EntCTT = doc.EntCTT,
                RefOptCTT = doc.RefOptCTT,
                EntBanc = doc.EntBanc,
                RefBanc = doc.RefBanc,
                Details = (doc.Details ?? new List<IDocumentLine>()).Select((line, i) => new ZendelinErpDocReceitaLine
                {
                    Ordem = line.det_nordem ?? i + 1,
                    IdArtigo = ParseInt(line.ser_cntcodigo),
                    IdProduto = line.det_prodid,
                    Descricao = line.det_descricao,
                    Quantidade = line.det_quant,
                    ValUnit = positiveValues && line.valunit.HasValue ? Math.Abs(line.valunit.Value) : line.valunit,
                    IdDesc = line.det_iddesc,
                    TaxaDesc = line.det_taxadesc,
                    TaxaIVA = line.det_perciva,
                    ValorDesc = line.det_destotal,
                    SomaValor = line.det_somaval,
                    Total = positiveValues && line.det_total.HasValue ? Math.Abs(line.det_total.Value) : line.det_total,
                }).ToList(),
                PaymentList = doc.Receipts,
            };
        }

        private static int ParseInt(string value)
        {
            int.TryParse(value, out int result);
            return result;
        }

        public void Dispose()
        {
        }
    }
}
