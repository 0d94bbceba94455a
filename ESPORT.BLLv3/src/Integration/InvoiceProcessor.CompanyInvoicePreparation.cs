using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using Shared.Integration.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// Prepares the invoice.
        /// </summary>
        /// <param name="master">The master.</param>
        /// <param name="company">The company.</param>
        /// <param name="entity">The entity.</param>
        /// <param name="entityPostal">The entity postal.</param>
        /// <param name="fileBase64">The file base64.</param>
        /// <returns></returns>
        public IDocument PrepareInvoice(spodocumentos_master master, empresa company, spoentidades entity, spocodpostal entityPostal, string fileBase64)
        {
            // Used as the divisor that turns percentages into fractions, not as a count of decimal
            // places.
            int amountDecimals = 100;

            IDocument res = null;

            #region Integrações
            // Vai buscar a empresa por defeito com os dados da empresa
            empresa company_ = db.empresa.FirstOrDefault(e => e.emp_id == 1);

            // Vai buscar a conf 4400 que é a que diz quantos dias para calcular a data limite de pagamento
            int limitDays = 3;
            // Setting 4400 holds the number of days to add to the issue date for the payment
            // deadline. If the row is missing or its value is not an integer, the default of 3
            // days stays.
            spoconf conf = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);
            if (conf != null && int.TryParse(conf.spo_valor, out int limit))
                limitDays = limit;

            // The VAT total adds the five stored VAT fields. The ?? 0 covers the whole sum, so if
            // any one field is null the total becomes 0, not a partial sum. A null issue date
            // becomes DateTime.MinValue before the limit days are added. Only the first payment
            // method of the document is sent.
            res = new InvoiceDocument
            {
                mas_codtd = master.cma_codtd,
                mas_dataemi = master.cma_dataemi,
                mas_dataven = master.cma_dataven,
                mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(limitDays),
                mas_regiao = company_.emp_region,
                mas_ivatotal = ((master.cma_ivaisento + master.cma_ivareduzido) + master.cma_ivaintermedio) + master.cma_ivanormal + master.cma_ivaoutros ?? 0M,
                mas_total = master.cma_total.GetValueOrDefault(),
                mas_desconto = master.cma_desconto,
                mas_softwarecertificatenumber = master.cma_softwarecertificatenumber,
                mas_cripta = master.cma_cripta,
                mas_obs = master.cma_obs,
                tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                operador = master.cma_opinsert.ToString(),
                mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                documento = ESPORT.BLL.Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                FileBase64 = fileBase64
            };

            // Preenche o bloco fornecedor [AccountingSupplierParty]
            res.SupplierParty = new AccountingParty()
            {
                Name = company.emp_companyname, // Mesmo que em ManageETLUtils
                StreetName = company.emp_addressdetail, // Mesmo que em ManageETLUtils
                City = company.emp_city, // Mesmo que em ManageETLUtils
                Postal = company.emp_postalcode, // Mesmo que em ManageETLUtils
                CountryId = company.emp_country, // Mesmo que em ManageETLUtils
                VAT = company.emp_taxregistrationnumber // Mesmo que em ManageETLUtils
            };


            // Preenche o bloco cliente [AccountingCustomerParty]
            res.CustomerParty = new AccountingParty()
            {
                Name = entity.ent_nome, // Mesmo que em ManageETLUtils
                StreetName = entity.ent_morada1, // Mesmo que em ManageETLUtils
                City = entityPostal?.cp_descricao, // Mesmo que em ManageETLUtils
                Postal = entityPostal?.cp_codigo, // Mesmo que em ManageETLUtils
                VAT = entity.ent_ncont // Mesmo que em ManageETLUtils
            };


            // One summary entry for each stored VAT row, in the order of the collection. Null
            // amounts and percentages are sent as 0.
            List<ITaxLine> taxSumary = new List<ITaxLine>();
            foreach (spodocumentos_iva wIva in master.spodocumentos_iva)
            {
                taxSumary.Add(new TaxLine
                {
                    TaxableAmount = wIva.diva_incidencia.GetValueOrDefault(),
                    TaxAmount = wIva.diva_valoriva.GetValueOrDefault(),
                    TaxPercent = wIva.diva_perciva.GetValueOrDefault(),
                    TaxCategory = wIva.diva_codtaxa,
                    TaxExemptionReasonCode = wIva.spoiva.iva_codmotisencao,
                    TaxExemptionReason = wIva.spoiva.iva_motisencao,
                });
            }
            res.TaxInfo = taxSumary;


            // Preenche os Itens da Fatura [InvoiceLine]
            List<IDocumentLine> Details = new List<IDocumentLine>();
            foreach (spodocumentos_detalhe detail in master.spodocumentos_detalhe)
            {
                // All line amounts and discount amounts are rounded to 2 decimals, with midpoints
                // rounded away from zero.
                int decimalsCalc = 2;
                // det_total adds the two discount values (stored with the opposite sign) to unit
                // price × quantity, which includes VAT, and takes the VAT out. For example, price
                // 10, quantity 2, no discounts and 23% gives 20 / 123 × 100 = 16.26. Any null in
                // the sum gives 0.
                InvoiceDocumentLine invoiceDetail = new InvoiceDocumentLine
                {
                    ID = detail.cde_id.ToString(),
                    det_descricao = detail.cde_descricao,
                    det_observacao = detail.cde_obs,
                    det_quant = detail.cde_quant,
                    valunit = detail.cde_punit,
                    det_perciva = detail.cde_perciva,
                    det_ivacategory = detail.spoiva.iva_codtaxa,
                    det_taxadesc = null, // Esta informação não é usada

                    det_total = Math.Round((((detail.cde_punit * detail.cde_quant) + detail.cde_valordesconto + detail.cde_valordescquant) ?? 0) / (amountDecimals + (detail.cde_perciva ?? 0)) * amountDecimals, decimalsCalc, MidpointRounding.AwayFromZero),
                    det_destotal = null,
                    det_somaval = 1, //1- Somar ou 2- subtrair
                    det_ivaexterno = detail.spoiva.iva_cntnacd,
                    isReceipt = master.cma_codtd.StartsWith("RE")
                };

                // This is the base for every discount below. It is rounded first, so each discount
                // amount comes from the same 2-decimal figure.
                var linetotal = Math.Round(detail.cde_punit * detail.cde_quant ?? 0, decimalsCalc, MidpointRounding.AwayFromZero);

                // Each discount is worked out on the full line total, not on what the previous
                // discount left. For example, on 12.50 a 10% discount and a 5% discount give 1.25
                // and 0.63 (0.625 rounded away from zero).
                List<IAllowanceCharge> allowances = new List<IAllowanceCharge>();

                // A discount is added only when its discount record is linked. If that record is
                // linked but its percent is null, the discount is still sent, with an amount of 0.
                if (detail.spodescontos != null)
                    allowances.Add(new AllowanceCharge() { IsCharge = false, Percent = detail.cde_desperc, Amount = Math.Round((linetotal * (detail.cde_desperc) ?? 0) / amountDecimals, decimalsCalc, MidpointRounding.AwayFromZero), BaseAmount = linetotal, Reason = detail.spodescontos.des_descricao });

                if (detail.spodescontos1 != null)
                    allowances.Add(new AllowanceCharge() { IsCharge = false, Percent = detail.cde_desfamperc, Amount = Math.Round((linetotal * (detail.cde_desfamperc) ?? 0) / amountDecimals, decimalsCalc, MidpointRounding.AwayFromZero), BaseAmount = linetotal, Reason = detail.spodescontos1.des_descricao });

                if (detail.spodescontos2 != null)
                    allowances.Add(new AllowanceCharge() { IsCharge = false, Percent = detail.cde_desproperc, Amount = Math.Round((linetotal * (detail.cde_desproperc) ?? 0) / amountDecimals, decimalsCalc, MidpointRounding.AwayFromZero), BaseAmount = linetotal, Reason = detail.spodescontos2.des_descricao });

                if (detail.spodescontos3 != null)
                    allowances.Add(new AllowanceCharge() { IsCharge = false, Percent = detail.cde_desqtperc, Amount = Math.Round((linetotal * (detail.cde_desqtperc) ?? 0) / amountDecimals, decimalsCalc, MidpointRounding.AwayFromZero), BaseAmount = linetotal, Reason = detail.spodescontos3.des_descricao });

                // The list may be empty when no discount records are linked to the line.
                invoiceDetail.Allowances = allowances;

                Details.Add(invoiceDetail);
            }
            res.Details = Details;

            #endregion

            return res;
        }
    }
}
