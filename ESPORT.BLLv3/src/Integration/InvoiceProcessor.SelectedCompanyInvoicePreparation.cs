/*
 * Turns a stored sales document, meaning its master, VAT rows and detail rows, together with the
 * issuing company and the customer, into an IDocument for signing. PrepareInvoice reads two rows
 * through db: the empresa with id 1, for the region, and config row 4400, for the default payment
 * term. It then fills the header, both parties, one TaxLine per VAT row and one
 * InvoiceDocumentLine per detail row. Credit notes (type "NC") get positive tax amounts and a
 * de-duplicated list of referenced source documents. Each line's gross amounts are made net by
 * dividing by (100 + VAT rate) / 100 before its discounts are priced.
 */
using ESPORT.BLL;
using ESPORT.BLLv3.Integration.Data;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ESPORT.BLLv3.Integration
{
    /// <summary>
    /// Classe que faz a gestão das integrações de documentos. Ex: Emissão de talões
    /// </summary>
    public partial class InvoiceProcessor : BaseManager
    {
        /// <summary>
        /// Mapear objeto para permitir assinar através do cSign
        /// </summary>
        /// <param name="master"></param>
        /// <param name="company"></param>
        /// <param name="entity"></param>
        /// <param name="entityPostal"></param>
        /// <param name="fileBase64"></param>
        /// <returns></returns>
        public IDocument PrepareInvoice(
           spodocumentos_master master,
           spo_selectEmpresa_Result company,
           spoentidades entity,
           spocodpostal entityPostal,
           string fileBase64
        )
        {
            // Divisor that turns a percentage into a fraction in the allowance formulas: 10 % of
            // 50.00 is 50.00 * 10 / 100 = 5.00.
            int precisaoCalculos = 100;
            //Manda para assinar com a cSign dados da fatura (recibo)
            IDocument document = null;
            // The empresa row with id 1 must exist, because its emp_region is read below without a
            // null check.
            var empresa = db.empresa.FirstOrDefault(e => e.emp_id == 1);
            int defaultPaymentTermDays = 3;

            var prazo = db.spoconf.FirstOrDefault(e => e.spo_id == 4400);

            // Falls back to 3 days when the config row is missing or its value is not an integer;
            // a value of "30" makes the payment limit 30 days after issue.
            if (prazo != null && int.TryParse(prazo.spo_valor, out int prazoValue))
            {
                defaultPaymentTermDays = prazoValue;
            }

            // A null issue date becomes DateTime.MinValue before the days are added. The VAT total
            // is null if any of the five amounts is null, since lifted addition carries null, and
            // it then becomes 0. Only the first payment method's account is used.
            var doc = new InvoiceDocument()
            {
                mas_codtd = master.cma_codtd,
                mas_dataemi = master.cma_dataemi,
                mas_dataven = master.cma_dataven,
                mas_datalimpag = master.cma_dataemi.GetValueOrDefault().AddDays(defaultPaymentTermDays),
                mas_regiao = empresa.emp_region,
                mas_ivatotal = (master.cma_ivaisento + master.cma_ivareduzido + master.cma_ivaintermedio + master.cma_ivanormal + master.cma_ivaoutros).GetValueOrDefault(),
                mas_total = master.cma_total.GetValueOrDefault(0),
                mas_desconto = master.cma_desconto,
                mas_softwarecertificatenumber = master.cma_softwarecertificatenumber,
                mas_cripta = master.cma_cripta,
                mas_obs = master.cma_obs,
                tdo_cntcentro = master.spotdocumentos.tdo_cntcentro,
                operador = master.cma_opinsert.ToString(),
                mas_meiopagamento = master.spodocumentos_mpag.FirstOrDefault()?.spomeiospagamento.mp_conta,
                documento = Documentos.GetDocID(master.cma_centro, master.cma_empid, master.cma_codtd, master.cma_numero, "-"),
                PaymentTerm = entity.ent_przpagamento is null ? External.PromptPayment : string.Format(External.Payment_at_0_days, entity.ent_przpagamento),
                FileBase64 = fileBase64,
            };

            document = doc;

            // Supplier data comes from the company argument, not from the empresa row read above.
            document.SupplierParty = new AccountingParty()
            {
                Name = company.emp_companyname,
                StreetName = company.emp_addressdetail,
                City = company.emp_city,
                Postal = company.emp_postalcode,
                CountryId = company.emp_country,
                VAT = company.emp_taxregistrationnumber
            };

            // City and Postal stay null when no postal code record is passed.
            document.CustomerParty = new AccountingParty()
            {
                Name = entity.ent_nome,
                StreetName = entity.ent_morada1,
                City = entityPostal?.cp_descricao,
                Postal = entityPostal?.cp_codigo,
                VAT = entity.ent_ncont,
                CountryId = entity.ent_pais,
            };

            var lstTax = new List<Shared.Integration.Interfaces.ITaxLine>();

            // For credit notes, base and tax are made positive, so -100.00 becomes 100.00; other
            // types keep their sign. A null amount counts as 0.
            foreach (spodocumentos_iva cl in master.spodocumentos_iva)
            {
                TaxLine tax = new TaxLine();
                tax.TaxableAmount = master.cma_codtd == "NC" ? Math.Abs(cl.diva_incidencia.GetValueOrDefault()) : cl.diva_incidencia.GetValueOrDefault();
                tax.TaxAmount = master.cma_codtd == "NC" ? Math.Abs(cl.diva_valoriva.GetValueOrDefault()) : cl.diva_valoriva.GetValueOrDefault();
                tax.TaxPercent = cl.diva_perciva.GetValueOrDefault();
                tax.TaxCategory = cl.diva_codtaxa;
                tax.TaxExemptionReasonCode = cl.spoiva.iva_codmotisencao;
                tax.TaxExemptionReason = cl.spoiva.iva_motisencao;

                lstTax.Add(tax);
            }

            document.TaxInfo = lstTax;

            // Filled while walking the lines and attached only for credit notes.
            var lstBillingReference = new List<IBillingReference>();

            var lst = new List<Shared.Integration.Interfaces.IDocumentLine>();

            foreach (var row in master.spodocumentos_detalhe)
            {
                const int numDecimals = 2;

                var line = new InvoiceDocumentLine()
                {
                    ID = row.cde_id.ToString(),
                    det_descricao = row.cde_descricao,
                    det_observacao = row.cde_obs,
                    det_quant = row.cde_quant,
                    valunit = row.cde_punit,
                    det_perciva = row.cde_perciva,
                    det_ivacategory = row.spoiva.iva_codtaxa,
                    TaxExemptionReasonCode = row.spoiva.iva_codmotisencao,
                    TaxExemptionReason = row.spoiva.iva_motisencao,
                };

                line.det_taxadesc = null;
                // Net total = (price * quantity + both discount values) / (100 + rate) * 100,
                // rounded half away from zero. For example, 10 * 12.30 at 23 % gives 123.00 / 123
                // * 100 = 100.00. A null summand makes the numerator 0, and a null rate is read as
                // 0 %, because ?? binds after +.
                line.det_total = Math.Round((((row.cde_punit * row.cde_quant) + row.cde_valordesconto + row.cde_valordescquant) ?? 0) / (100 + row.cde_perciva ?? 100) * 100, numDecimals, MidpointRounding.AwayFromZero);
                line.det_destotal = null;
                line.det_somaval = 1;
                line.det_ivaexterno = row.spoiva.iva_cntnacd;
                line.isReceipt = master.cma_codtd.StartsWith("RE");

                // Each credit-note line names its source document. An id already in the list is
                // not added again, so several lines from one source give one reference. A null
                // source company or number becomes 0.
                if (master.cma_codtd == "NC")
                {
                    string docID = Documentos.GetDocID(row.cde_estcentro, row.cde_estempid ?? 0, row.cde_estcodtd, row.cde_estnumero ?? 0, "-");
                    if (lstBillingReference.FirstOrDefault(e => e.Id == docID) == null)
                    {
                        lstBillingReference.Add(new BillingReference() { Id = docID });
                    }
                }

                // For example, a 23 % rate gives 1.23, and a null rate gives 1, so the gross
                // amount is taken as the net amount.
                decimal taxMultiplier = (100 + (row.cde_perciva ?? 0)) / 100;
                decimal valUnit = row.cde_punit ?? 0;
                decimal quant = row.cde_quant ?? 0;
                // Taken as an absolute value, so negative credit-note quantities still give a
                // positive base for the discounts.
                decimal totalSemDesconto = Math.Abs(valUnit * quant);

                // Como o valor de cada linha no Dice (Com IVA), para calcular o desconto em Euros primeiro temos que converter esse valor para
                // SEM IVA

                decimal lineValue = Math.Round(totalSemDesconto / taxMultiplier, numDecimals, MidpointRounding.AwayFromZero);

                // Every allowance uses lineValue, the rounded net of |price * quantity|, as its
                // BaseAmount; 123.00 / 1.23 gives 100.00.
                var allowances = new List<IAllowanceCharge>();

                // Up to four percentage discounts follow, each added only when its discount record
                // is present. Each Amount is lineValue * percent / 100 rounded to 2 places, so
                // 100.00 at 5 % gives 5.00; a null percent gives 0.
                if (row.spodescontos != null)
                {
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = false,
                        Percent = row.cde_desperc,
                        Reason = row.spodescontos.des_descricao,
                        BaseAmount = lineValue,
                        Amount = Math.Round((((lineValue * row.cde_desperc) / precisaoCalculos) ?? 0), numDecimals, MidpointRounding.AwayFromZero),
                    });
                }

                if (row.spodescontos1 != null)
                {
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = false,
                        Percent = row.cde_desfamperc,
                        Reason = row.spodescontos1.des_descricao,
                        BaseAmount = lineValue,
                        Amount = Math.Round((((lineValue * row.cde_desfamperc) / precisaoCalculos) ?? 0), numDecimals, MidpointRounding.AwayFromZero),
                    });
                }

                if (row.spodescontos2 != null)
                {
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = false,
                        Percent = row.cde_desproperc,
                        Reason = row.spodescontos2.des_descricao,
                        BaseAmount = lineValue,
                        Amount = Math.Round((((lineValue * row.cde_desproperc) / precisaoCalculos) ?? 0), numDecimals, MidpointRounding.AwayFromZero),
                    });
                }

                if (row.spodescontos3 != null)
                {
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = false,
                        Percent = row.cde_desqtperc,
                        Reason = row.spodescontos3.des_descricao,
                        BaseAmount = lineValue,
                        Amount = Math.Round((((lineValue * row.cde_desqtperc) / precisaoCalculos) ?? 0), numDecimals, MidpointRounding.AwayFromZero),
                    });
                }

                // A value discount is shown as a percentage of the gross total: 12.30 off 123.00
                // gives 10.00 %. Its Amount is the discount made net: 12.30 / 1.23 = 10.00. A null
                // value fails the > 0 test and adds nothing.
                if (row.cde_valordescquant > 0)
                {
                    decimal valDesc = Math.Round((((row.cde_valordescquant / totalSemDesconto) * 100) ?? 0), numDecimals, MidpointRounding.AwayFromZero);
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = false,
                        Percent = valDesc,
                        Reason = $"Desconto comercial {valDesc.ToString("0.00", CultureInfo.InvariantCulture)} %",
                        BaseAmount = lineValue,
                        Amount = Math.Round((row.cde_valordescquant / taxMultiplier) ?? 0, numDecimals, MidpointRounding.AwayFromZero)
                    });
                }

                // A fine becomes a surcharge with only its Amount set, taken as stored, with no
                // reason, percent or base.
                if (row.cde_valormulta > 0)
                {
                    allowances.Add(new AllowanceCharge()
                    {
                        IsCharge = true,
                        Amount = row.cde_valormulta ?? 0
                    });
                }

                line.Allowances = allowances;

                lst.Add(line);
            }

            // Other document types keep BillingReferences null.
            if (master.cma_codtd == "NC")
            {
                document.BillingReferences = lstBillingReference;
            }

            document.Details = lst;
            return document;
        }

        /// <summary>
        /// Returns the last day of the month that lies monthsNext months after date's month. Any
        /// day of a month with monthsNext 0 goes to that month's first day, then forward one month,
        /// then back one day, which gives the month's last day. With monthsNext 2 it gives the last
        /// day of the month two months later.
        /// </summary>
        public static DateTime LastDayOfMonth(int monthsNext, DateTime date)
        {
            var firstDayOfTheMonth = new DateTime(date.Year, date.Month, 1);
            return firstDayOfTheMonth.AddMonths(1 + monthsNext).AddDays(-1);
        }
    }
}
