/*
 * Builds one individual's mobile payment view from a direct-debit status and recent statement
 * documents. The direct-debit part runs only for a qualifying enrolment. It reads the latest sent
 * collection file listing the individual, turns that file's justification rows into items and sets
 * DDState by comparing the file with the latest response file. When the state is OK, each item is
 * checked against current ERP debts and flagged payable, or the debit becomes INVALID. The
 * statement part then lists documents from the last three calendar months and takes the balance
 * from the newest one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using ESPORT.Contracts;
using ESPORT.Enums;
using ESPORT.BLL;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.Payments
{
    public class MobilePayments : BaseManager
    {
        /// <summary>
        /// Account-situation codes that a concluded response line must carry to count as paid; a
        /// match on any one of them sets PAYED.
        /// </summary>
        static string[] SDD_SUCCESS = new string[] { "00", "0000", "100" };

        /// <summary>
        /// Obten propinas e debitos relacionados para figuar inclusive no extrato financeiro
        /// </summary>
        /// <param name="indId"></param>
        /// <returns></returns>
        public MobilePayment GetMobilePayments(Guid indId)
        {
            var mbpayment = new MobilePayment();

            var payableItems = new List<PaymentItem>();

            // Date part only, so the >= tests on end and cancellation dates still include
            // enrolments ending or cancelled today.
            var nowDate = DateTime.Now.Date;

            #region DirectDebit

            // The direct-debit block runs only if some enrolment is active, has not ended, is
            // either not cancelled (false or null) or cancelled from today on, and has ins_mpid 5.
            if (db.spoinscricoes.AsNoTracking().Count(e => e.ins_indid == indId
                                                            && e.ins_status == true
                                                            && e.ins_termino >= nowDate
                                                            && (e.ins_jacancelou != true || e.ins_cancelarem >= nowDate)
                                                            && e.ins_mpid == 5) > 0)
            {
                // Aquisição da última emissão em que o cliente esteve presente
                var fileLast = db.spoSDDEmissoesDetalhes.AsNoTracking()
                                .Where(e => e.sed_indid == indId
                                            && e.spoSDDEmissoes.sdd_status == true
                                            && e.spoSDDEmissoes.sdd_tipoficheiro == "ENV_COB"
                                            && e.spoSDDEmissoes.sdd_nregistos > 0
                                            && e.sed_nlinha != null)
                                .OrderByDescending(e => e.sed_nemissao)
                                .FirstOrDefault();

                // Aquisição da última emissão de recebimento, independemente de estar contemplado ou nao
                var fileLastResponse = db.spoSDDEmissoesDetalhes.AsNoTracking()
                                    .Where(e => e.sed_indid == indId
                                                && e.spoSDDEmissoes.sdd_status == true
                                                && e.spoSDDEmissoes.sdd_tipoficheiro == "REC_COB")
                                    .OrderByDescending(e => e.sed_nemissao)
                                    .FirstOrDefault();


                // Without a sent collection file, DDState, DDDate and PayableItens are not
                // assigned here.
                if (fileLast != null)
                {
                    // The sent file's processing date is shown unless a successful response
                    // replaces it below.
                    mbpayment.DDDate = fileLast.spoSDDEmissoes.sdd_dataproc;

                    // One PaymentItem per justification row; .Value on a null sej_insid or
                    // sej_dtterminoperiodo throws InvalidOperationException, while a null debt
                    // value becomes 0.
                    foreach (var debtRow in fileLast.spoSDDEmissoesJustificacoes)
                    {
                        var payItemDD = new PaymentItem()
                        {
                            InsId = debtRow.sej_insid.Value,
                            InsDescription = debtRow.spoinscricoes.spotaxas.tax_descricao,
                            Value = debtRow.sej_valordivida.GetValueOrDefault(),
                            DebtDate = debtRow.sej_dtterminoperiodo.Value
                        };

                        payableItems.Add(payItemDD);
                    }
                    // Attached before the state is resolved because the payable check below flags
                    // items through mbpayment.PayableItens.
                    mbpayment.PayableItens = payableItems;

                    // --------------------------------------------------
                    // Estabelecer qual dos diretores activos contem os dados essenciais para leitura
                    //  dos valores já pagos (via sdd)
                    // -------------------------------------------------------------------------

                    // => Se a data de inicio dos débitos geridos via SDD for superior ao ficheiro que contêm a resposta activa do sdd
                    //      logo o estado é o inicial (sdd_devolver == false)

                    if (fileLastResponse == null || fileLast.spoSDDEmissoes.sdd_datadividas > fileLastResponse.spoSDDEmissoes.sdd_datadividas)
                    {
                        // SDD que seja indicado para cobrança e que ainda não foi contemplado na cobraça bancária (Mandate)
                        mbpayment.DDState = (fileLast.spoSDDEmissoes.sdd_dataproc >= nowDate ? DDState.PENDING : DDState.OK);
                    }
                    // => Caso a data de inicio dos débitos geridos via sdd seja igual aos datas de devolução do nb
                    else if (fileLast.spoSDDEmissoes.sdd_datadividas == fileLastResponse?.spoSDDEmissoes.sdd_datadividas)
                    {
                        // This branch runs only when both files carry the same debt date, and only
                        // a concluded response line changes DDState here; otherwise the state is
                        // left as it was.
                        if (fileLastResponse.sed_concluido == true)
                        {
                            // coduídos com sucesso
                            if (SDD_SUCCESS.Contains(fileLastResponse.sed_sitconta))
                            {
                                mbpayment.DDState = DDState.PAYED;
                                // Paid: the shown date switches to the response line's own
                                // processing date.
                                mbpayment.DDDate = fileLastResponse.sed_dataproc;
                            }
                            // concluídos com erro
                            else
                            {
                                // Concluded with any other code leaves the debt open, so it goes
                                // back to OK and through the payable check.
                                mbpayment.DDState = DDState.OK;
                            }
                        }
                    }


                    // IsPayable
                    if (mbpayment.DDState == DDState.OK)
                    {
                        // Reloads the individual's ERP debts, passing the sent file's
                        // sdd_datadividas in two positions; .Value throws if that date is null.
                        var debtsWrapERP = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, false, indId, fileLast.spoSDDEmissoes.sdd_datadividas, fileLast.spoSDDEmissoes.sdd_datadividas.Value, null, null, null, true);
                        foreach (var item in fileLast.spoSDDEmissoesJustificacoes)
                        {
                            // An item is payable only if the ERP lists a debt for the same
                            // enrolment with exactly the billed value, e.g. billed 25.00 against
                            // ERP 25.00 passes, against 20.00 it does not.
                            var validItem = debtsWrapERP.FirstOrDefault(e => e.Data.ins_id == item.sej_insid);
                            if (validItem != null)
                            {
                                if (validItem.BillValue == item.sej_valordivida)
                                {
                                    // Every justification row made a PaymentItem with the same
                                    // InsId, so this finds one; with duplicate InsIds only the
                                    // first gets flagged.
                                    mbpayment.PayableItens.FirstOrDefault(e => e.InsId == item.sej_insid).IsPayable = true;
                                }
                            }
                        }

                        // Serão possíveis edições ao mandato
                        if (!mbpayment.PayableItens.Any(e => e.IsPayable))
                        {
                            // No item still matches the ERP, so the debit is marked INVALID
                            // instead of staying OK.
                            mbpayment.DDState = DDState.INVALID;
                        }
                    }
                }
            }
            #endregion

            #region financialStatement

            // Adiciona documentos extrato
            var minDateExtract = ResolveStartDate(3, true);
            // The window runs from midnight on the first day of the month three months back up to
            // the current moment.
            var maxDateExtract = DateTime.Now;
            {
                // Keeps rows with a CMA_EMPID and no CDE_ID, newest emission first, so the first
                // row is the latest document.
                var individualDocuments = db.spo_selectIndividuoExtractoFinanceiro(indId, null, minDateExtract, maxDateExtract, null, null, null, null).Where(
                    c => (
                        // Dispensa todos os documentos de financeiro, neste caso não pagos
                        (c.CMA_EMPID != null && c.CDE_ID == null)
                        )).OrderByDescending(e=>e.CMA_DATAEMI).ToList();
                if (individualDocuments != null && individualDocuments.Any())
                {
                    // Saldo comes from the newest row only.
                    mbpayment.Saldo = individualDocuments.First().SALDO;
                    var documents = new List<MobileInvoice>();
                    foreach (var row in individualDocuments)
                    {
                        // Number joins CMA_EMPID, CMA_CENTRO, CMA_CODTD and CMA_NUMERO with
                        // hyphens, e.g. 1, 2, FT, 345 give 1-2-FT-345; CMA_DATAEMI and CMA_TOTAL
                        // must be non-null, and a null MP_ID becomes -1.
                        documents.Add(new MobileInvoice()
                        {
                            Number = $"{row.CMA_EMPID}-{row.CMA_CENTRO}-{row.CMA_CODTD}-{row.CMA_NUMERO}",
                            Date = row.CMA_DATAEMI.Value,
                            Value = row.CMA_TOTAL.Value,
                            PaymentType = row.MP_ID.GetValueOrDefault(-1),
                            PaymentTypeDescription = row.MP_DESCRICAO,
                            PaymentTypeIcon = row.MP_ICONE,

                            CMA_EMPID = row.CMA_EMPID,
                            CMA_CENTRO = row.CMA_CENTRO,
                            CMA_CODTD = row.CMA_CODTD,
                            CMA_NUMERO = row.CMA_NUMERO
                        });
                    }
                    // When no rows match, Saldo and ExtractDocuments are left unassigned.
                    mbpayment.ExtractDocuments = documents;
                }
            }

            #endregion
            return mbpayment;
        }

        /// <summary>
        /// Calcula inicio da data do historico do extrato a partir de hoje 
        /// </summary>
        /// <param name="monthBack"></param>
        /// <returns></returns>
        private DateTime? ResolveStartDate(int monthBack, bool firstDayOfMonth)
        {
            var monthDate = DateTime.Now.AddMonths(-monthBack);
            // The time part is dropped, giving midnight. With firstDayOfMonth the day is 1;
            // otherwise it is the day AddMonths returned, which clamps to the target month's
            // length, so day 31 becomes 30 in a 30-day month.
            return new DateTime(monthDate.Year, monthDate.Month, firstDayOfMonth ? 1 : monthDate.Day);
        }
    }
}
