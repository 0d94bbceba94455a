/*
 * Issues billing documents for a selection of debts paid at the counter with one or more payment
 * methods. The payment and change inputs are first checked and totalled against the billable
 * debts. CreateDocumentStructureFromDebtsList then turns the debts into master documents, and the
 * payment amounts are spread over those masters in list order. Each master's VAT, payment, detail,
 * justification and overall totals are cross-checked with a one-cent tolerance. Inside one
 * transaction on a fresh context, every master is numbered, inserted, signed and filled with
 * details, justifications, VAT and payment lines while enrollment counters are updated; fines are
 * regularised after the commit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using SqlConnection = Npgsql.NpgsqlConnection; using SqlCommand = Npgsql.NpgsqlCommand;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        /// <summary>
        /// Validation failures are reported by throwing WebFaultException&lt;string&gt; with status
        /// ExpectationFailed and a localized message. ctx is only read here, to look up the change
        /// payment method; persistence goes through its own context, ctxDoc. LstMasters receives
        /// the document structure and ends up holding the issued masters with their numbers,
        /// emission dates and inserted ids. CarregouUL is set when a UL movement is written, and
        /// oLstCorrecoesAbatimentos is filled by the structure builder. Vendor supplies the seller
        /// id stamped on every master.
        /// </summary>
        public static void doInvoiceIssue(Guid userInvoice, bool IndividualInInvoiceProcess, List<PaymentData> PaymentWaysList, string change, string changeValue, List<Spo_selectDividasIndividuo> DividasList, string BillingCenter, spo_selectIndividuo_Result IndCurrent, List<spomeiospagamento> PossiblePW, Configuration oConf200, Seller Vendor, Guid UserId, string ESportGlobalConnectionString, ref bool CarregouUL, ref List<spodocumentos_master> LstMasters, ref ESDataModel ctx
            , bool PararAbatimentos, out List<Spo_selectDividasIndividuo> oLstCorrecoesAbatimentos, bool UsaRedPower)
        {
            // Multiplier applied to justification discount and quantity-discount values whose sign
            // matches the unit price. For example, a discount of 2 on a unit price of 20 is stored
            // as -2.
            const int signal_for_master = -1;
            // Used only as the threshold in the unit U rule further down. A justification quantity
            // below it, or a null quantity, lets the last-debit date move without the start and
            // end date checks.
            const int signal_for_master_partida_dobrada = 1;

            // Configuration 3320 selects how billable totals are summed. The value "1" or "true"
            // sums BillValue directly; anything else compares BillValue with quantity times
            // discounted unit price. A blank value is normalised to "0", which takes the
            // quantity-based path.
            Configuration oGlobalOfflineToOnline = null;
            oGlobalOfflineToOnline = new Configuration();
            oGlobalOfflineToOnline.GetConf(3320);
            if (string.IsNullOrWhiteSpace(oGlobalOfflineToOnline.Value))
                oGlobalOfflineToOnline.Value = "0";
            // The out parameter has to be assigned before either early return below; it is only
            // replaced when the document structure is built.
            oLstCorrecoesAbatimentos = null;

            // Re-entry guard: if the caller passes true, the method returns at once without
            // touching anything. Otherwise the flag is set for the rest of this call.
            if (!IndividualInInvoiceProcess)
                IndividualInInvoiceProcess = true;
            else
                return;

            // When CheckCacheForDoubleInvoiceIssue returns true for this user and debt list,
            // nothing is issued and the method returns normally, with LstMasters unchanged.
            if (CheckCacheForDoubleInvoiceIssue(userInvoice, DividasList))
                return;

            Configuration.GetConfigurationByID(90091);
            // Every exception inside this block is rethrown unchanged by the catch at the end, so
            // callers see the WebFaultException messages raised by the checks below.
            try
            {
                // Se a forma de pagamento indicada for "Utilização Livre" e além desta tiver sido indicada outras formas... NÃO DEVE HAVER ABATIMENTO !!!
                if (PaymentWaysList != null && PaymentWaysList.Count > 1) // Existe mais que uma forma de pagamento
                {
                    // Example: cash 20 plus UL 10 is rejected here. UL alone passes, since the
                    // check runs only when more than one payment entry exists.
                    var utilizacaolivre = PaymentWaysList.FirstOrDefault(p => p.P_ID == (int)PaymentType.UL); //9 - Utilização Livre
                    if (utilizacaolivre != null)                                            // Foi indicada a forma de pagamento de Utilização Livre
                    {
                        throw new WebFaultException<string>(Internal.Naopodefetuarpagamentosporutilizacaolivreemconjuntocomoutrosmeiosdepagamento_Corrijaporfavor, HttpStatusCode.ExpectationFailed);
                    }
                }
                // The change text carries either a shortfall marker or a change marker. With the
                // shortfall marker, only a value written as a zero followed by the currency symbol
                // is accepted; any other amount means the payments do not cover the selected
                // items.
                if (change.Contains(Internal.FALTA))
                {
                    if (changeValue != "0" + Internal.CurrencySymbol)
                    {
                        throw new WebFaultException<string>(Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao, HttpStatusCode.ExpectationFailed);
                    }
                }

                // TotalPaymentWays is what the customer handed over. TotalDebitarPW_IntoDocs is
                // the change to give back; it is later subtracted so that both sides compare net
                // amounts.
                decimal TotalPaymentWays = 0, TotalDebitarPW_IntoDocs = 0;
                foreach (var PW in PaymentWaysList)
                {
                    // Entries with a zero value or a blank description are ignored. The change
                    // entry is also left out, because the change is taken from changeValue
                    // instead.
                    if (PW.P_Value != 0 && !string.IsNullOrWhiteSpace(PW.P_Description) && PW.P_ID != (int)PaymentType.TROCO) //11 - TROCO
                    {
                        TotalPaymentWays += PW.P_Value;
                    }
                }
                if (change.Contains(Internal.TROCO_)) //Existe troco
                {
                    // The amount is the text before the first currency symbol, converted with the
                    // current culture; for example, the text 3 followed by the symbol yields 3.
                    TotalDebitarPW_IntoDocs = Convert.ToDecimal(changeValue.Substring(0, changeValue.IndexOf(Internal.CurrencySymbol)));
                }

                if (TotalDebitarPW_IntoDocs != 0)
                {
                    // The change method must exist among the configured payment methods; otherwise
                    // the sale is refused with a configuration message before any document is
                    // built.
                    var PWChange = ctx.spomeiospagamento.Where(m => m.mp_id == (int)PaymentType.TROCO).FirstOrDefault(); //11 - TROCO
                    if (PWChange == null)
                    {
                        throw new WebFaultException<string>(Internal.OsMeiosDePagamentopossiveisnaoestaocorrectamenteconfigurados_poisnaoexisteconfiguradaaopcao_TROCO_, HttpStatusCode.ExpectationFailed);
                    }
                    // Reuses the change entry if the caller supplied one, or else appends a new
                    // one.
                    var PWOut = PaymentWaysList.Where(T => T.P_ID == (int)PaymentType.TROCO).FirstOrDefault();  //11 - TROCO
                    if (PWOut == null)   //11 - TROCO
                    {
                        PWOut = new PaymentData();
                        PWOut.P_ID = (int)PaymentType.TROCO;    //11 - TROCO
                        // The appended entry takes the next index after the caller's entries and
                        // today's date. Either way, its value then becomes the negated change, so
                        // the list sums to the net amount received.
                        PWOut.P_Index = PaymentWaysList.Count;
                        PWOut.P_Value = 0;
                        PWOut.P_Date = DateTime.Today;
                        PaymentWaysList.Add(PWOut);
                    }
                    PWOut.P_Value = TotalDebitarPW_IntoDocs * -1;
                }
                // Example: cash 50 with 3 of change gives a TotalPaymentWays of 47, which is the
                // amount compared against TotalFacturar below.
                TotalPaymentWays -= TotalDebitarPW_IntoDocs;

                #region Verificar se existem naturezas distintas

                decimal TotalFacturar = 0;
                // Sums, per individual, the billed level-2 rows whose unit of measure is neither P
                // nor MP. P and MP rows are left to the next loop, which sums per enrollment. Rows
                // with a null ins_indid and another unit enter neither total.
                foreach (var IndEntID in DividasList.Where(d => d.Data.ins_indid != null).Select(d => d.Data.ins_indid).Distinct().ToList())
                {
                    #region outras dívidas
                    if (oGlobalOfflineToOnline.Value != null && oGlobalOfflineToOnline.Value.Equals("1") // Não usar a quantidade (faturar 1,00 - porque em teoria no OFF o valor é fraccionado)
                        || oGlobalOfflineToOnline.Value != null && oGlobalOfflineToOnline.Value.Equals("true"))
                    {
                        // Offline-to-online mode: each row contributes its BillValue. Grouping by
                        // individual, tax, enrollment and type does not change the result, which
                        // equals the plain total of the matching rows.
                        TotalFacturar += DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) &&
                                     !Tax_UnidMed.P.ToString().Equals(a.Data.tax_unidmed) &&
                                     !Tax_UnidMed.MP.ToString().Equals(a.Data.tax_unidmed) &&
                                     a.Data.ins_indid != null && a.Data.ins_indid == IndEntID
                                     ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                {
                                    TOTALAPURADO = dest.Sum(D => D.BillValue),
                                }).Sum(t => t.TOTALAPURADO);// 2 decimais
                    }
                    else // Usar a quantidade (faturar x unidades)
                    {
                        // Rows whose BillValue is within one cent of quantity times discounted
                        // unit price contribute that product, kept at four decimals until the
                        // rounding below. Example: quantity 3 at 3.3333 gives 9.9999 against a
                        // BillValue of 10.00, so 9.9999 is added. A null quantity counts as 1.
                        TotalFacturar += DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) &&
                                     Math.Abs(a.BillValue - ((decimal)(a.Data.QUANTIDADEDIVIDA ?? 1) * (a.Data.UNITARIOCOMDESCONTO.Value))) <= 0.01m &&
                                     !Tax_UnidMed.P.ToString().Equals(a.Data.tax_unidmed) &&
                                     !Tax_UnidMed.MP.ToString().Equals(a.Data.tax_unidmed) &&
                                     a.Data.ins_indid != null && a.Data.ins_indid == IndEntID
                                     ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                {
                                    TOTALAPURADO = dest.Sum(D => (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * (D.Data.UNITARIOCOMDESCONTO.Value)),
                                }).Sum(t => t.TOTALAPURADO); // UNITARIO COM DESCONTO -> 4 decimais
                        // Complement of the previous query: rows whose BillValue differs from the
                        // product by more than one cent contribute BillValue itself. Together, the
                        // two queries count each matching row once.
                        TotalFacturar += DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) &&
                                     Math.Abs(a.BillValue - ((decimal)(a.Data.QUANTIDADEDIVIDA ?? 1) * (a.Data.UNITARIOCOMDESCONTO.Value))) > 0.01m &&
                                     !Tax_UnidMed.P.ToString().Equals(a.Data.tax_unidmed) &&
                                     !Tax_UnidMed.MP.ToString().Equals(a.Data.tax_unidmed) &&
                                     a.Data.ins_indid != null && a.Data.ins_indid == IndEntID
                                     ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                     {
                                         TOTALAPURADO = dest.Sum(D => D.BillValue),
                                     }).Sum(t => t.TOTALAPURADO); // 2 decimais
                    }
                    #endregion
                    // Rounds the running total, not just this individual's share, to two decimals
                    // with midpoints away from zero. For example, 9.9999 becomes 10.00 and 2.345
                    // becomes 2.35.
                    TotalFacturar = Math.Round(TotalFacturar, 2, MidpointRounding.AwayFromZero);
                }
                // P and MP rows are summed per distinct enrollment id, including rows whose
                // individual is null.
                foreach (Guid IDInsc in DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) && (Tax_UnidMed.P.ToString().Equals(a.Data.tax_unidmed) ||
                                                               Tax_UnidMed.MP.ToString().Equals(a.Data.tax_unidmed))
                                     ).Select(a => a.Data.ins_id).Distinct().ToList())
                {
                    #region Sessões de 13 e que são PACOTES DE SESSÕES logo 1 Sessão Paga Permite usar
                    if (oGlobalOfflineToOnline != null && oGlobalOfflineToOnline.Equals("1") // Não usar a quantidade (faturar 1,00 - porque em teoria no OFF o valor é fraccionado)
                                    || oGlobalOfflineToOnline != null && oGlobalOfflineToOnline.Equals("true"))
                    {
                        // Sums the BillValue of every billed level-2 row carrying this enrollment
                        // id. Unlike the loop above, there is no unit or individual filter here.
                        TotalFacturar += DividasList.Where(a =>
                                        (a.HierarchyLevel == 2 && a.BILL) &&
                                        a.Data.ins_id == IDInsc
                                        ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                {
                                    TOTALAPURADO = dest.Sum(D => D.BillValue),
                                }).Sum(t => t.TOTALAPURADO); // 2 decimais
                    }
                    else // Usar a quantidade (faturar x unidades)
                    {
                        // Same split as for individuals: rows that match quantity times unit price
                        // within one cent add the product. The other rows of this enrollment add
                        // their BillValue in the following query.
                        TotalFacturar += DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) &&
                                     Math.Abs(a.BillValue - ((decimal)(a.Data.QUANTIDADEDIVIDA ?? 1) * (a.Data.UNITARIOCOMDESCONTO.Value))) <= 0.01m &&
                                     a.Data.ins_id == IDInsc
                                     ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                     {
                                         TOTALAPURADO = dest.Sum(D => (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * (D.Data.UNITARIOCOMDESCONTO.Value)),
                                     }).Sum(t => t.TOTALAPURADO); // UNITARIO COM DESCONTO -> 4 decimais

                        TotalFacturar += DividasList.Where(a =>
                                     (a.HierarchyLevel == 2 && a.BILL) &&
                                     Math.Abs(a.BillValue - (decimal)(a.Data.QUANTIDADEDIVIDA ?? 1) * (a.Data.UNITARIOCOMDESCONTO.Value)) > 0.01m &&
                                     a.Data.ins_id == IDInsc
                                     ).GroupBy(j => new { j.Data.ins_indid, j.Data.ins_txpid, j.Data.ins_id, j.Data.ins_tipo }).ToList().Select(dest => new
                                     {
                                         TOTALAPURADO = dest.Sum(D => D.BillValue),
                                     }).Sum(t => t.TOTALAPURADO); // 2 decimais
                    }
                    #endregion
                    TotalFacturar = Math.Round(TotalFacturar, 2, MidpointRounding.AwayFromZero);
                }
                // Final two-decimal total of what the selected items cost. It is compared with the
                // payments here and later with the sum of the built masters.
                TotalFacturar = Math.Round(TotalFacturar, 2, MidpointRounding.AwayFromZero);

                bool Deb = false;
                // At least one level-2 row must be marked for billing. Rows at other hierarchy
                // levels are ignored by every total above.
                Deb = DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL);
                if (!Deb)
                    throw new WebFaultException<string>(Internal.Naoforamindicadositemsparacobranca, HttpStatusCode.ExpectationFailed);

                // A negative total is allowed only when at least one billed row is positive, so a
                // document made solely of credits is refused.
                if (TotalFacturar < 0)
                {
                    if (!(DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL && D.BillValue > 0)))
                        throw new WebFaultException<string>(Internal.OvalordoDocumentonaopodesernegativo, HttpStatusCode.ExpectationFailed);
                }

                // Refuses a selection in which every billed row has a zero value.
                if (!(DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL && D.BillValue != 0)))
                    throw new WebFaultException<string>(Internal.Naoepossivelemitirdocumentossemquenenhumadasparcelasqueoconstituemtenhavalor, HttpStatusCode.ExpectationFailed);

                // Payments and billing must agree, except for a difference of at most one cent, or
                // a negative total with no payment at all. Example: 47.00 paid against 46.99
                // passes; 46.98 is refused.
                if (TotalPaymentWays != TotalFacturar)
                {
                    // Verifica se o que falta pode ser de casas decimais
                    if (!((TotalPaymentWays == 0 && TotalFacturar < 0) || Math.Abs(TotalPaymentWays - TotalFacturar) <= 0.01m))
                    {
                        throw new WebFaultException<string>(Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao, HttpStatusCode.ExpectationFailed);
                    }
                }
                #endregion

                // The distribution below decrements P_Value only on the entries of
                // PaymentWaysListTemp, which hold the Clone results. Those entries therefore track
                // what is still unallocated.
                List<PaymentData> PaymentWaysListTemp = new List<PaymentData>();
                foreach (var b in PaymentWaysList)
                {
                    PaymentWaysListTemp.Add(b.Clone());
                }

                #region abatimentos
                #region Gerar lista de master docs a emitir
                try
                {
                    // Builds the master documents, with their details, justifications and VAT
                    // lines, from the debts, using VD as the default document type code.
                    // Corrections due to deductions come back through the out list.
                    LstMasters = CreateDocumentStructureFromDebtsList(null,
                    DividasList, BillingCenter,
                    "VD", //Default value
                    UserId, IndCurrent, null,
                    PararAbatimentos, out oLstCorrecoesAbatimentos);
                }
                catch (Exception)
                {
                    // Any exception from the builder is reported with the blocked-company message;
                    // the original exception is not attached.
                    throw new WebFaultException<string>(Internal.Algunsdositemsindicadosparacobrancaestaoassociadosaempresasbloqueadas___, HttpStatusCode.ExpectationFailed);
                }
                // Se está a pedir para parar após avisar dos abatimentos NÃO há tratamento de massas!!!
                if (PararAbatimentos && oLstCorrecoesAbatimentos != null)
                {
                    throw new WebFaultException<string>(Internal.AcobrancanaopodeserconcretizadadevidoaslimitacoesimpostaspeloDespachoN8632_2014doMinisteriodasFinancas, HttpStatusCode.ExpectationFailed);
                }
                #endregion

                // A master is refused if its net plus discount, rounded to two decimals, is
                // negative, or if its total is negative.
                if (LstMasters.Any(M => Math.Round(((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0)), 2, MidpointRounding.AwayFromZero) < 0 || (M.cma_total ?? 0) < 0))
                {
                    throw new WebFaultException<string>(Internal.Algunsdosvaloresassinaladossaofacturadosemnomedeoutraempresa + "<br />" + Internal.Aseparacaodosvaloresacobrarporempresaresultarianaemissaodeumdocumentodeliquidacaodevalornegativosituacaoquenaoepermitida, HttpStatusCode.ExpectationFailed);
                }
                #endregion

                #region Distribuir Pagamento pelos documentos, por forma de pagamento

                // Payment methods are consumed in list order: each master takes the first entries
                // with a positive balance until its net plus discount is covered. Example: masters
                // of 30 and 20 paid with cash 25 and card 25 give the first master cash 25 plus
                // card 5, and the second master card 20. The change entry, negative after the
                // steps above, is skipped by the positive filter.
                foreach (var M in LstMasters)
                {
                    #region Distribuição por maseter partida dobrada
                    // The loop ends once the master's payment lines sum to at least its net plus
                    // discount, with the discount rounded to two decimals.
                    while (M.spodocumentos_mpag == null ||
                        (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) < (M.cma_iliquido + Math.Round(M.cma_desconto ?? 0, 2, MidpointRounding.AwayFromZero))))
                    {
                        // If no positive balance is left while the master is still uncovered, the
                        // payments fall short.
                        PaymentData PW = PaymentWaysListTemp.Where(P => P.P_Value > 0).FirstOrDefault();
                        if (PW == null)
                        {
                            throw new WebFaultException<string>(Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao, HttpStatusCode.ExpectationFailed);
                        }
                        //EXISTE VALOR DE INSCRIÇÕES OU DOCUMENTOS A PAGAR? SIM
                        spodocumentos_mpag MPAG = M.spodocumentos_mpag.Where(p => p.mpag_mpid == PW.P_ID).FirstOrDefault();
                        // There is one payment line per method per master; a later allocation from
                        // the same method adds to the existing line.
                        if (MPAG == null)
                        {
                            MPAG = new spodocumentos_mpag();
                            MPAG.mpag_empid = M.cma_empid;
                            MPAG.mpag_centro = M.cma_centro;
                            MPAG.mpag_codtd = M.cma_codtd;

                            MPAG.mpag_dtinsert = DateTime.Now;
                            MPAG.mpag_dtmodified = DateTime.Now;
                            MPAG.mpag_id = Guid.NewGuid();

                            MPAG.mpag_mpid = PW.P_ID;
                            MPAG.mpag_mpnumero = PW.P_Number;
                            MPAG.mpag_data = PW.P_Date;
                            MPAG.mpag_entidade = PW.P_Entidade;
                            MPAG.mpag_valor = 0m;
                            // The short code comes from PossiblePW when that method is listed
                            // there. Otherwise it stays null and is filled from the database
                            // before the line is inserted.
                            MPAG.mpag_sigla = PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault() != null ? PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault().mp_sigla : null;

                            // The new line is added with value 0 before the amount still owed is
                            // computed, so the sum of lines is what other methods already
                            // allocated. If the remainder fits in this method's balance, only the
                            // remainder is taken; otherwise the whole balance goes in and the
                            // method drops to zero.
                            M.spodocumentos_mpag.Add(MPAG);
                            //EXISTEM VALORES POR PAGAR APÓS DEDUZIDO O QUE JÁ FOI PAGO ? SIM
                            if ((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) - (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) ?? 0) <= PW.P_Value)
                            {
                                //TODOS OS VALORES DO DOCUMENTO SÃO PAGOS COM O VALOR DISPONIVEL SOBRANDO DINHEIRO, E PASSANDO PARA O PRÓXIMO DOCUMENTO
                                decimal ValueDebitar = (M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) - (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) ?? 0);
                                MPAG.mpag_valor += ValueDebitar;
                                PW.P_Value -= ValueDebitar;
                            }
                            else
                            {
                                //TODOS OS VALORES DO DOCUMENTO SÃO PAGOS COM O VALOR DISPONIVEL SEM SOBRAR DINHEIRO
                                MPAG.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                        }
                        else //A MPAG JÁ EXISTE
                        {
                            //EXISTEM VALORES POR PAGAR APÓS DEDUZIDO O QUE JÁ FOI PAGO ? SIM
                            if ((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) - (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) ?? 0) <= PW.P_Value)
                            {
                                //TODOS OS VALORES DO DOCUMENTO SÃO PAGOS COM O VALOR DISPONIVEL SOBRANDO DINHEIRO, E PASSANDO PARA O PRÓXIMO DOCUMENTO
                                decimal ValueDebitar = (M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) - (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) ?? 0);
                                MPAG.mpag_valor += ValueDebitar;
                                PW.P_Value -= ValueDebitar;
                            }
                            else
                            {
                                //TODOS OS VALORES DO DOCUMENTO SÃO PAGOS COM O VALOR DISPONIVEL SEM SOBRAR DINHEIRO
                                MPAG.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                        }
                    }
                    #endregion Distribuição por maseter partida dobrada

                    #region verificar se sobra algum dinheiro
                    // Runs only for the last master, and only when that master is not exactly
                    // covered or the remaining balances sum to more than zero. Every entry with a
                    // non-zero balance, including negative ones, is then added to that master's
                    // lines. Any surplus therefore lands on the last document and is judged by the
                    // payment check below.
                    if (LstMasters.IndexOf(M) == LstMasters.Count - 1 &&
                        ((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) - (M.spodocumentos_mpag.Sum(M0 => M0.mpag_valor) ?? 0) != 0 ||
                         PaymentWaysListTemp.Sum(P => P.P_Value) > 0))
                    {
                        while (PaymentWaysListTemp.Any(P => P.P_Value != 0))
                        {
                            PaymentData PW = PaymentWaysListTemp.Where(P => P.P_Value != 0).FirstOrDefault();
                            spodocumentos_mpag MPAG = M.spodocumentos_mpag.Where(p => p.mpag_mpid == PW.P_ID).FirstOrDefault();
                            if (MPAG == null)
                            {
                                MPAG = new spodocumentos_mpag();
                                MPAG.mpag_empid = M.cma_empid;
                                MPAG.mpag_centro = M.cma_centro;
                                MPAG.mpag_codtd = M.cma_codtd;

                                MPAG.mpag_dtinsert = DateTime.Now;
                                MPAG.mpag_dtmodified = DateTime.Now;
                                MPAG.mpag_id = Guid.NewGuid();

                                MPAG.mpag_mpid = PW.P_ID;
                                MPAG.mpag_mpnumero = PW.P_Number;
                                MPAG.mpag_data = PW.P_Date;
                                MPAG.mpag_entidade = PW.P_Entidade;
                                MPAG.mpag_valor = 0m;
                                MPAG.mpag_sigla = PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault() != null ? PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault().mp_sigla : null;

                                M.spodocumentos_mpag.Add(MPAG);

                                // A fresh line receives the whole remaining balance of its method.
                                // That balance is then zeroed, so the loop ends once every balance
                                // is used.
                                MPAG.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                            else
                            {
                                MPAG.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }

                        }
                    }
                    #endregion
                }
                #endregion

                #region Calculo dos valores a enviar aS stored procedures

                // Running totals across masters, compared with TotalFacturar after every master
                // has been checked. A discount residue absorbed below is added to
                // TotalDescontoMasters as well.
                decimal TotalIliquidoMasters, TotalDescontoMasters;
                TotalIliquidoMasters = TotalDescontoMasters = 0;

                foreach (var M in LstMasters)
                {
                    TotalIliquidoMasters += M.cma_iliquido ?? 0;
                    TotalDescontoMasters += M.cma_desconto ?? 0;

                    #region Verificação valores do IVA da Master
                    decimal TotalIVA_ISENTA, TotalIVA_RED, TotalIVA_INT, TotalIVA_NOR, TotalIVA_OUT;
                    TotalIVA_ISENTA = TotalIVA_RED = TotalIVA_INT = TotalIVA_NOR = TotalIVA_OUT = 0;

                    // VAT lines are classed by substring of the upper-cased rate code, tested in
                    // the order ISE, RED, INT, NOR, OUT. A code containing none of them adds to no
                    // total, and a code matching several counts only under the first.
                    foreach (var IVA in M.spodocumentos_iva)
                    {
                        if (IVA.diva_codtaxa.ToUpper().Contains("ISE")) { TotalIVA_ISENTA += IVA.diva_valoriva ?? 0; }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("RED")) { TotalIVA_RED += IVA.diva_valoriva ?? 0; }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("INT")) { TotalIVA_INT += IVA.diva_valoriva ?? 0; }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("NOR")) { TotalIVA_NOR += IVA.diva_valoriva ?? 0; }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("OUT")) { TotalIVA_OUT += IVA.diva_valoriva ?? 0; }
                    }

                    // The master's five VAT fields must equal these sums exactly; unlike the
                    // amount checks, there is no one-cent tolerance here.
                    if (M.cma_ivaisento != TotalIVA_ISENTA || M.cma_ivareduzido != TotalIVA_RED || M.cma_ivaintermedio != TotalIVA_INT ||
                        M.cma_ivanormal != TotalIVA_NOR || M.cma_ivaoutros != TotalIVA_OUT)
                    {
                        throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdastaxasdeIVAapuradasparaodocumentoeosregistosainserirnatabeladeIVA, HttpStatusCode.ExpectationFailed);
                    }
                    #endregion

                    #region Verificação do Detalhe do Pagamento
                    decimal TotalPagamento = 0;
                    foreach (var MPG in M.spodocumentos_mpag)
                    {
                        TotalPagamento += MPG.mpag_valor ?? 0;
                    }
                    // Payment lines must add up to net plus discount at two decimals. A residue of
                    // up to one cent either way is absorbed into the discount when the master
                    // already has one. With no discount, the residue is left as it is and the
                    // master still passes this check.
                    if (Math.Round(TotalPagamento, 2) != Math.Round(M.cma_iliquido.Value + M.cma_desconto.Value, 2))
                    {
                        // Residuo is payments minus document value, both rounded to two decimals.
                        decimal Residuo = Math.Round(TotalPagamento, 2) - Math.Round((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0), 2);
                        if (Residuo >= -0.01m && Residuo <= 0.01m) // Existe uma diferença pelo que irá ser colocada no campo cma_desconto
                        {
                            if ((M.cma_desconto ?? 0) != 0)
                            {
                                // Example: a net of 10.50, a discount of -0.49 and payments of
                                // 10.00 give a residue of -0.01. The master discount becomes
                                // -0.50, and the last detail with a discount, plus that detail's
                                // last discounted justification, each drop by 0.01. This keeps the
                                // detail and justification checks below consistent.
                                M.cma_desconto += Residuo;
                                spodocumentos_detalhe Detalhe = M.spodocumentos_detalhe.Last(c => (c.cde_valordesconto ?? 0) != 0);
                                Detalhe.cde_valordesconto += Residuo;
                                spodocumentos_justificacao Justificacao = M.spodocumentos_detalhe.Last(c => (c.cde_valordesconto ?? 0) != 0).spodocumentos_justificacao.Last(j => (j.jus_valordesconto ?? 0) != 0);
                                Justificacao.jus_valordesconto += Residuo;
                                TotalDescontoMasters += Residuo;
                            }
                        }
                        else
                        {
                            // A gap larger than one cent means the allocated payment lines do not
                            // match the document value.
                            throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosMeiosdePagamentoindicadoseovalordoDocumento, HttpStatusCode.ExpectationFailed);

                        }
                    }
                    #endregion

                    // TotalM rebuilds the document value from its details. Each detail contributes
                    // unit price times quantity plus discount, quantity discount and fine, rounded
                    // to two decimals before adding.
                    decimal TotalM = 0;
                    foreach (var D in M.spodocumentos_detalhe)
                    {
                        TotalM += Math.Round(D.cde_punit.Value * D.cde_quant.Value + (D.cde_valordesconto ?? 0) +
                            (D.cde_valordescquant ?? 0) + (D.cde_valormulta ?? 0), 2, MidpointRounding.AwayFromZero);

                        decimal TotalJustificacao = 0;
                        decimal TotalJustificacao_Desc = 0;
                        decimal TotalJustificacao_DescQ = 0;
                        decimal TotalJustificacao_Multa = 0;

                        #region Verificar aos Sinais das Justificações a serem tratadas (há diferença entre Sinal nas Mensalidades e Sinal nas Vendas e Sess13)
                        // Totals each detail's justifications so they can be compared with the
                        // detail's own amounts.
                        foreach (var j in D.spodocumentos_justificacao)
                        {
                            string TipoInscricao = "";
                            try
                            {
                                // Looks up the enrollment type of the debt behind this detail.
                                // When no debt matches, the null result throws and the empty catch
                                // leaves the type blank.
                                TipoInscricao = DividasList.FirstOrDefault(A => A.Data.ins_id == D.cde_insid).Data.ins_tipo; //Se der erro é de tipo e de forma ser necessário factura na mesma
                            }
                            catch (Exception)
                            {
                            }
                            // Every branch adds unit price times quantity, with the quantity
                            // rounded to four decimals, so the type found above does not change
                            // the total.
                            if (!string.IsNullOrWhiteSpace(TipoInscricao))
                            {
                                if (TipoInscricao == "S" || TipoInscricao == "B")
                                {
                                    TotalJustificacao += j.jus_punit.Value * Math.Round(j.jus_quant.Value, 4);
                                }
                                else
                                {
                                    TotalJustificacao += j.jus_punit.Value * Math.Round(j.jus_quant.Value, 4);
                                }
                            }
                            else
                            {
                                TotalJustificacao += j.jus_punit.Value * Math.Round(j.jus_quant.Value, 4);

                            }

                            // Discount values with the same sign as the unit price are negated and
                            // stored back on the justification, so the flipped value is what gets
                            // inserted later. Example: unit price 20 with discount 2 gives -2;
                            // unit price -20 with discount -2 gives 2; opposite signs are kept.
                            if (j.jus_valordesconto > 0 && j.jus_punit > 0)
                            {
                                j.jus_valordesconto *= signal_for_master;
                            }
                            else if (j.jus_valordesconto < 0 && j.jus_punit < 0)
                            {
                                j.jus_valordesconto *= signal_for_master;
                            }

                            TotalJustificacao_Desc += j.jus_valordesconto ?? 0;

                            // The quantity discount follows the same sign rule as the discount
                            // above.
                            if (j.jus_valordescquant > 0 && j.jus_punit > 0)
                            {
                                j.jus_valordescquant *= signal_for_master;
                            }
                            else if (j.jus_valordescquant < 0 && j.jus_punit < 0)
                            {
                                j.jus_valordescquant *= signal_for_master;
                            }
                            TotalJustificacao_DescQ += j.jus_valordescquant ?? 0;
                            TotalJustificacao_Multa += j.jus_valormulta ?? 0;
                        }
                        #endregion

                        #region Verificar diferenças entre as justificacoes e os detalhes
                        // Each comparison uses absolute values rounded to two decimals and
                        // tolerates a one-cent gap. Example: justifications totalling 9.9999 round
                        // to 10.00 and match a detail of 10.00, while 10.02 against 10.00 is
                        // refused.
                        if (Math.Round(Math.Abs(TotalJustificacao), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(((D.cde_punit.Value) * D.cde_quant.Value)), 2, MidpointRounding.AwayFromZero))
                        {
                            decimal DifPUnit = Math.Round(Math.Abs(TotalJustificacao), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(((D.cde_punit.Value) * D.cde_quant.Value)), 2, MidpointRounding.AwayFromZero);
                            if (DifPUnit < -0.01m || DifPUnit > 0.01m)
                            {
                                throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalorIliquidododocumento, HttpStatusCode.ExpectationFailed);
                            }
                        }
                        // Discount total against the detail's discount. Because absolute values
                        // are compared, the sign flip above does not affect this check.
                        if (Math.Round(Math.Abs(TotalJustificacao_Desc), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(((D.cde_valordesconto) ?? 0)), 2, MidpointRounding.AwayFromZero))
                        {
                            decimal Dif = Math.Round(Math.Abs(TotalJustificacao_Desc), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(((D.cde_valordesconto) ?? 0)), 2, MidpointRounding.AwayFromZero);
                            if (Dif < -0.01m || Dif > 0.01m)
                            {
                                throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordosDescontosdodocumento, HttpStatusCode.ExpectationFailed);
                            }
                        }
                        // Quantity-discount total against cde_valordescquant, using the same
                        // absolute-value, one-cent rule.
                        if (Math.Round(Math.Abs(TotalJustificacao_DescQ), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(((D.cde_valordescquant) ?? 0)), 2, MidpointRounding.AwayFromZero))
                        {
                            decimal Dif = Math.Round(Math.Abs(TotalJustificacao_DescQ), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(((D.cde_valordescquant) ?? 0)), 2, MidpointRounding.AwayFromZero);
                            if (Dif < -0.01m || Dif > 0.01m)
                            {
                                throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordosDescontosdeProntoPagamentododocumento, HttpStatusCode.ExpectationFailed);
                            }
                        }
                        // Fines are summed without any sign change and compared the same way.
                        if (Math.Round(Math.Abs(TotalJustificacao_Multa), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs((D.cde_valormulta ?? 0)), 2, MidpointRounding.AwayFromZero))
                        {
                            decimal Dif = Math.Round(Math.Abs(TotalJustificacao_Multa), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs((D.cde_valormulta ?? 0)), 2, MidpointRounding.AwayFromZero);
                            if (Dif < -0.01m || Dif > 0.01m)
                            {
                                throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordasMultasdodocumento, HttpStatusCode.ExpectationFailed);
                            }
                        }
                        #endregion
                    }

                    #region Verificar ao valor total do documento, e compará-lo com os valores indicados 
                    // The value rebuilt from the details must match the master's net plus discount
                    // within one cent.
                    if (Math.Round(TotalM, 2, MidpointRounding.AwayFromZero) != Math.Round(((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0)), 2, MidpointRounding.AwayFromZero))
                    {
                        decimal Dif = Math.Round(TotalM, 2, MidpointRounding.AwayFromZero) - Math.Round(((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0)), 2, MidpointRounding.AwayFromZero);
                        if (Dif < -0.01m || Dif > 0.01m)
                        {
                            throw new WebFaultException<string>(Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalortotaldodocumento, HttpStatusCode.ExpectationFailed);
                        }
                    }
                    #endregion
                }

                #region Verificar ao valor total dos documentos por pagar, e compará-lo com os valores indicados 
                // Checks all masters together against the on-screen total. The only mismatch
                // accepted beyond one cent is a negative TotalFacturar with masters summing to
                // zero.
                if (Math.Round(TotalIliquidoMasters + TotalDescontoMasters, 2, MidpointRounding.AwayFromZero) != TotalFacturar) // No caso de ser valor negativo obrigatóriamente terá de haver documentos a somar no documento de devolução
                {
                    if (!(TotalFacturar < 0 && (Math.Round(TotalIliquidoMasters + TotalDescontoMasters, 2, MidpointRounding.AwayFromZero) == 0)))
                    {
                        decimal DifMasters = Math.Round(TotalIliquidoMasters + TotalDescontoMasters, 2, MidpointRounding.AwayFromZero) - TotalFacturar;
                        if (DifMasters < -0.01m || DifMasters > 0.01m)
                        {
                            throw new WebFaultException<string>(Internal.Foidetectadaumadiferencaentreovalorapagarapresentadonoecraeovalortotaldosdocumentosaemitir, HttpStatusCode.ExpectationFailed);
                        }
                    }
                }
                #endregion

                // Repeats the negative-amount check after the discount residues were absorbed,
                // this time on the unrounded net plus discount.
                if (LstMasters.Any(M => (M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) < 0 || (M.cma_total ?? 0) < 0))
                {
                    throw new WebFaultException<string>(Internal.Algunsdosvaloresassinaladossaofacturadosemnomedeoutraempresa + "<br />" + Internal.Aseparacaodosvaloresacobrarporempresaresultarianaemissaodeumdocumentodeliquidacaodevalornegativosituacaoquenaoepermitida, HttpStatusCode.ExpectationFailed);
                }
                // Refuses a master whose VAT lines add up to a negative amount.
                if (LstMasters.Any(M => M.spodocumentos_iva.Sum(I => I.diva_valoriva ?? 0) < 0))
                {
                    throw new WebFaultException<string>(Internal.AcobrancaarealizarresultarianaemissaodeumdocumentocomIVAnegativosituacaoquenaoevalidacontabilisticamente + "<br /><br />" + Internal.Paraaliquidacaodestesvaloresassinaladosnaopodeutilizareste_s_abatimento_s_, HttpStatusCode.ExpectationFailed);
                }
                // A zero-value master may not carry VAT to receive or pay.
                if (LstMasters.Any(M => (M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) == 0 && (M.spodocumentos_iva.Sum(I => I.diva_valoriva ?? 0) != 0)))
                {
                    throw new WebFaultException<string>(Internal.Acobrancaarealizarresultarianaemissaodeumdocumentodevalor0comIVAareceber_pagar, HttpStatusCode.ExpectationFailed);
                }


                #endregion
                #region Persistir em BD
                // Persistence uses a fresh context instead of ctx, and everything from here to the
                // commit runs inside a transaction on it. The command timeout is set to the
                // largest int value for the long chain of procedure calls.
                ESDataModel ctxDoc = null;
                using (ctxDoc = EFLoader.LoadInstance())
                {
                    ctxDoc.Database.CommandTimeout = int.MaxValue;
                    try
                    {
                        // A failure to open the connection here is ignored.
                        ctxDoc.Database.Connection.Open();
                    }
                    catch (Exception)
                    {
                    }
                    using (var transaction = ctxDoc.Database.BeginTransaction())
                    {
                        // Enrollment ids whose tax has fines are collected while inserting; they
                        // are regularised only after the commit.
                        List<Guid?> LstMultasRegularizar = new List<Guid?>();
                        // The suspension type with id -1 is loaded once and used when debts of
                        // type S need an automatic suspension.
                        spotsuspensoes TSuspAuto = ctxDoc.spotsuspensoes.Where(t => t.tsus_id == -1).FirstOrDefault();
                        try
                        {
                            // Called with LstMasters by ref before the first insert, so any detail
                            // fields it sets are included in the procedure calls below.
                            ConstruirDescricoesNosDetalhesDosDocumentos(ctxDoc, ref LstMasters, DividasList);
                            foreach (var Master in LstMasters)
                            {
                                #region Procura número do próximo documento
                                // Each master gets its number from the next-document procedure for
                                // its company, centre and document type, with oConf200.Value as
                                // the last argument. A missing row or next number refuses the
                                // whole issue, and the catch below rolls back what earlier masters
                                // inserted.
                                var NextDoc = ctxDoc.spo_selectDocumentoProximo(Master.cma_empid, Master.cma_centro, Master.cma_codtd, oConf200.Value).FirstOrDefault();
                                if (NextDoc == null || NextDoc.TDO_NPROXIMO == null)
                                {
                                    throw new WebFaultException<string>(Internal.Naoseencontradefinidaaconfiguracaoparaaserie_P_Centro_TipodeDocumento_P_doDocumentoaemitir, HttpStatusCode.ExpectationFailed);
                                }
                                // The number is stored on the master before the insert, so the
                                // details, VAT lines and payment lines below reuse it.
                                Master.cma_numero = NextDoc.TDO_NPROXIMO.Value;
                                Master.cma_vendedor = Vendor.UserId;
                                #endregion
                                #region Atualiza TDO e inserir master
                                // Document types starting with FA go through the invoice insert,
                                // which takes one extra argument, 0; all others use the master
                                // insert. The argument list also sets
                                // cma_softwarecertificatenumber and cma_cripta to empty strings
                                // and cma_keyversion to 1 on Master before passing them.
                                if (Master.cma_codtd.ToUpper().StartsWith("FA"))
                                {
                                    var spo_insertDocumentoFactura_Result = ctxDoc.spo_insertDocumentoFactura(Master.cma_empid,
                                     Master.cma_centro, Master.cma_codtd, Master.cma_numero, Master.cma_motivo,
                                     Master.cma_via, Master.cma_indid, Master.cma_entid, Master.cma_nome,
                                     Master.cma_pais, Master.cma_nif, Master.cma_morada, Master.cma_codpostal,
                                     Master.cma_visnum, Master.cma_visstr, Master.cma_iliquido, Master.cma_desconto,
                                     Master.cma_ivacodregiao, Master.cma_ivaisento, Master.cma_ivareduzido,
                                     Master.cma_ivaintermedio, Master.cma_ivanormal, Master.cma_ivaoutros,
                                     Master.cma_softwarecertificatenumber = "", Master.cma_cripta = "", Master.cma_keyversion = 1,
                                     Master.cma_obs, null, NextDoc.TDO_ULTEMITIDO, 0, Master.cma_vendedor, oConf200.Value, UserId
                                     ).FirstOrDefault();
                                    // The emission date comes back from the procedure and is
                                    // reused for the UL movements, the member points and the
                                    // document-type update below.
                                    Master.cma_dataemi = spo_insertDocumentoFactura_Result.CMA_DATAEMI;
                                }
                                else
                                {
                                    var spo_insertDocumentoMaster_Result =
                                    ctxDoc.spo_insertDocumentoMaster
                                    (Master.cma_empid, Master.cma_centro, Master.cma_codtd, Master.cma_numero, Master.cma_motivo,
                                     Master.cma_via, Master.cma_indid, Master.cma_entid,
                                     Master.cma_nome, Master.cma_pais, Master.cma_nif, Master.cma_morada, Master.cma_codpostal,
                                     Master.cma_visnum, Master.cma_visstr, Master.cma_iliquido, Master.cma_desconto,
                                     Master.cma_ivacodregiao, Master.cma_ivaisento, Master.cma_ivareduzido, Master.cma_ivaintermedio,
                                     Master.cma_ivanormal, Master.cma_ivaoutros, Master.cma_softwarecertificatenumber = "", Master.cma_cripta = "", Master.cma_keyversion = 1,
                                     Master.cma_obs, null, NextDoc.TDO_ULTEMITIDO, Master.cma_vendedor, oConf200.Value, UserId
                                     ).FirstOrDefault();
                                    Master.cma_dataemi = spo_insertDocumentoMaster_Result.CMA_DATAEMI;
                                }
                                #endregion


                                // Runs right after the master row exists and before its details
                                // are inserted. ctxDoc is passed by ref, together with NextDoc and
                                // the master.
                                Documentos.SignIssuedDocument(ref ctxDoc, NextDoc, Master);

                                #region Atualiza Detalhes
                                // Receipt types (codes starting with RE) take the else branch,
                                // which has its own enrollment, detail and payment handling.
                                if (!Master.cma_codtd.ToUpper().StartsWith("RE"))
                                {
                                    // First pass over the details: each debt not yet stored gets
                                    // its enrollment created, so the detail can point at a real
                                    // id. Details are read through ToList() by index, and OldID
                                    // keeps the earlier id for rewiring.
                                    for (int iCount = 0; iCount < Master.spodocumentos_detalhe.Count; iCount++)
                                    {
                                        spodocumentos_detalhe Detalhe = Master.spodocumentos_detalhe.ToList()[iCount];
                                        Guid? OldID = Detalhe.cde_insid;
                                        #region Tratar Suspensões Automáticas
                                        var Divida = DividasList.Where(D => D.Data.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                        if (Divida != null)
                                        {
                                            // Only debts whose EXISTENABD is not true are inserted
                                            // here; stored debts keep their enrollment id.
                                            if (Divida.Data.EXISTENABD != true)
                                            {
                                                sposuspensoes susp = null;
                                                // Debts of type S are attached to an automatic
                                                // suspension. An active one of this type for the
                                                // same individual and exact debt period is reused;
                                                // otherwise one is created covering a single period,
                                                // with its month stamped as yyyyMM.
                                                if ("S".Equals(Divida.Data.ins_tipo, StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    if (Divida.Data.ins_indid != null)
                                                    {
                                                        susp = ctxDoc.sposuspensoes.Where(s => s.sus_status == true && s.sus_tsusid == TSuspAuto.tsus_id &&
                                                                                  s.sus_indid == Divida.Data.ins_indid && s.sus_dadata == Divida.Data.INICIODIVIDA &&
                                                                                  s.sus_adata == Divida.Data.TERMINODIVIDA).FirstOrDefault();
                                                    }
                                                    if (susp == null)
                                                    {
                                                        susp = new sposuspensoes();
                                                        susp.sus_id = Guid.NewGuid();
                                                        susp.sus_entid = null;
                                                        susp.sus_indid = Divida.Data.ins_indid;
                                                        susp.sus_dadata = Divida.Data.INICIODIVIDA;
                                                        susp.sus_adata = Divida.Data.TERMINODIVIDA;
                                                        susp.sus_anomes = Divida.Data.INICIODIVIDA.Value.ToString("yyyyMM");
                                                        susp.sus_nperiodos = 1;
                                                        susp.sus_obs = null;
                                                        susp.sus_status = true;
                                                        susp.sus_todas = false;
                                                        susp.sus_tsusid = TSuspAuto.tsus_id;
                                                        susp.sus_valorsusp = 0;
                                                        susp.sus_dtinsert = DateTime.Now;
                                                        susp.sus_dtmodified = DateTime.Now;
                                                        susp.sus_opinsert = UserId;
                                                        susp.sus_opmodified = UserId;
                                                        ctxDoc.sposuspensoes.Add(susp);
                                                        // The new suspension is saved at once, inside the
                                                        // transaction, before the deduction procedure
                                                        // receives its id.
                                                        ctxDoc.SaveChanges();
                                                    }
                                                    else
                                                    {
                                                        susp.sus_dtmodified = DateTime.Now;
                                                        susp.sus_opmodified = UserId;
                                                    }
                                                    // The suspension accumulates the value of every debt
                                                    // attached to it, whether it was found or created
                                                    // just above.
                                                    susp.sus_valorsusp += Divida.Data.VALOREMDIVIDA;
                                                    Divida.Data.ins_tsusid = TSuspAuto.tsus_id;
                                                    // The deduction is tied to the stored, untyped
                                                    // level-2 row for the same individual, tax and
                                                    // period. Its id is passed twice to the deduction
                                                    // insert.
                                                    var DividaSuspendida = DividasList.Where(D => D.Data.ins_indid == Divida.Data.ins_indid &&
                                                        D.Data.ins_txpid == Divida.Data.ins_txpid && D.Data.ins_tipo == null &&
                                                        D.Data.INICIODIVIDA == Divida.Data.INICIODIVIDA &&
                                                        D.Data.TERMINODIVIDA == Divida.Data.TERMINODIVIDA && D.Data.EXISTENABD == true
                                                        && D.HierarchyLevel == 2
                                                        ).FirstOrDefault();
                                                    Guid? ins_cobranca_Master = null;
                                                    short? DiasEmissao = null;
                                                    var InsMaster = ctxDoc.spoinscricoes.FirstOrDefault(d => d.ins_id == DividaSuspendida.Data.ins_id);
                                                    // For ins_mpid 19, the collector of that stored
                                                    // enrollment is copied. For any method, its
                                                    // ins_sddemissao is passed as DiasEmissao when the
                                                    // enrollment is found.
                                                    if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //19 - Referência Multibanco
                                                    {
                                                        ins_cobranca_Master = InsMaster.ins_cobrador;
                                                    }
                                                    if (InsMaster != null)
                                                    {
                                                        DiasEmissao = InsMaster.ins_sddemissao;
                                                    }
                                                    ObjectParameter INS_ID = new ObjectParameter("INS_ID", typeof(Guid));
                                                    // Creates the type S enrollment through the
                                                    // deduction procedure, passing the debt's discounts,
                                                    // VAT, payment method, the suspension id and zeros
                                                    // for the counters. The new id comes back in the
                                                    // INS_ID output parameter.
                                                    ctxDoc.spo_insertDocumentoAbatimento(UserId, Divida.Data.ins_indid
                                                    , null, Divida.Data.ins_cprid,
                                                    null, Divida.Data.ins_txpid, Divida.Data.tax_pontosins,
                                                    Divida.Data.ins_prmid, "S", Divida.Data.ins_inicio, Divida.Data.ins_termino, Divida.Data.ins_preco, Divida.Data.ins_quant,
                                                    Divida.Data.ins_respindid,
                                                    Divida.Data.ins_descod, Divida.Data.ins_desperc,
                                                    Divida.Data.ins_desfamcod, Divida.Data.ins_desfamperc,
                                                    Divida.Data.ins_desprocod1, Divida.Data.ins_desproperc1, Divida.Data.ins_despronper1, Divida.Data.ins_despropon1,
                                                    Divida.Data.ins_desprocod2, Divida.Data.ins_desproperc2, Divida.Data.ins_despronper2, Divida.Data.ins_despropon2,
                                                    Divida.Data.ins_desprocod3, Divida.Data.ins_desproperc3, Divida.Data.ins_despronper3, Divida.Data.ins_despropon3,
                                                    Divida.Data.ins_desprocod4, Divida.Data.ins_desproperc4, Divida.Data.ins_despronper4, Divida.Data.ins_despropon4,
                                                    Divida.Data.ins_desprocod5, Divida.Data.ins_desproperc5, Divida.Data.ins_despronper5, Divida.Data.ins_despropon5,
                                                    Divida.Data.ins_desprocod6, Divida.Data.ins_desproperc6, Divida.Data.ins_despronper6, Divida.Data.ins_despropon6,
                                                    Divida.Data.ins_ivacod, Divida.Data.ins_ivaperc, Divida.Data.ins_mpid, DiasEmissao, ins_cobranca_Master,
                                                    Divida.Data.tax_protemp,
                                                    Divida.Data.ins_respentid, Divida.Data.ins_dataultdeb, Divida.Data.ins_ptindid,
                                                    Divida.Data.ins_tsusid, susp.sus_id, DividaSuspendida.Data.ins_id, 0, 0, 0, null, false, DividaSuspendida.Data.ins_id, INS_ID).FirstOrDefault();
                                                    // The debt takes the new id and is marked as stored.
                                                    // Every detail of this master still holding the old
                                                    // id, and every debt that renews from it, is pointed
                                                    // at the new id so later lookups find the stored
                                                    // enrollment.
                                                    if (INS_ID != null)
                                                    {
                                                        Divida.Data.ins_id = ((Guid)INS_ID.Value);
                                                        Divida.Data.EXISTENABD = true;
                                                        foreach (var det in Master.spodocumentos_detalhe.Where(D => D.cde_insid == OldID))
                                                        {
                                                            det.cde_insid = Divida.Data.ins_id;
                                                        }
                                                        DividasList.Where(I => I.Data.ins_renovoude == OldID).ToList().ForEach(I => I.Data.ins_renovoude = Divida.Data.ins_id);
                                                    }
                                                }
                                                else //Se não tem suspensão tem que se inserir na BD !!!
                                                {
                                                    // Debts without a suspension are inserted as
                                                    // ordinary enrollments. The debt's discount, VAT,
                                                    // period and price fields are copied, with zero
                                                    // payments and zero periods.
                                                    ProjectAndUserEnrollement Insc = new ProjectAndUserEnrollement();

                                                    Insc.CPR_ID = Divida.Data.ins_cprid;
                                                    Insc.IDUSER = UserId;
                                                    Insc.IND_ID = Divida.Data.ins_indid;
                                                    Insc.INS_DESCOD = Divida.Data.ins_descod;
                                                    Insc.INS_DESFAMCOD = Divida.Data.ins_desfamcod;
                                                    Insc.INS_DESFAMPERC = Divida.Data.ins_desfamperc;
                                                    Insc.INS_DESPERC = Divida.Data.ins_desperc;
                                                    Insc.INS_DESPROCOD1 = Divida.Data.ins_desprocod1;
                                                    Insc.INS_DESPROCOD2 = Divida.Data.ins_desprocod2;
                                                    Insc.INS_DESPROCOD3 = Divida.Data.ins_desprocod3;
                                                    Insc.INS_DESPROCOD4 = Divida.Data.ins_desprocod4;
                                                    Insc.INS_DESPROCOD5 = Divida.Data.ins_desprocod5;
                                                    Insc.INS_DESPROCOD6 = Divida.Data.ins_desprocod6;
                                                    Insc.INS_DESPRONPER1 = Divida.Data.ins_despronper1;
                                                    Insc.INS_DESPRONPER2 = Divida.Data.ins_despronper2;
                                                    Insc.INS_DESPRONPER3 = Divida.Data.ins_despronper3;
                                                    Insc.INS_DESPRONPER4 = Divida.Data.ins_despronper4;
                                                    Insc.INS_DESPRONPER5 = Divida.Data.ins_despronper5;
                                                    Insc.INS_DESPRONPER6 = Divida.Data.ins_despronper6;
                                                    Insc.INS_DESPROPERC1 = Divida.Data.ins_desproperc1;
                                                    Insc.INS_DESPROPERC2 = Divida.Data.ins_desproperc2;
                                                    Insc.INS_DESPROPERC3 = Divida.Data.ins_desproperc3;
                                                    Insc.INS_DESPROPERC4 = Divida.Data.ins_desproperc4;
                                                    Insc.INS_DESPROPERC5 = Divida.Data.ins_desproperc5;
                                                    Insc.INS_DESPROPERC6 = Divida.Data.ins_desproperc6;
                                                    Insc.INS_DESPROPON1 = Divida.Data.ins_despropon1;
                                                    Insc.INS_DESPROPON2 = Divida.Data.ins_despropon2;
                                                    Insc.INS_DESPROPON3 = Divida.Data.ins_despropon3;
                                                    Insc.INS_DESPROPON4 = Divida.Data.ins_despropon4;
                                                    Insc.INS_DESPROPON5 = Divida.Data.ins_despropon5;
                                                    Insc.INS_DESPROPON6 = Divida.Data.ins_despropon6;
                                                    Insc.INS_INICIO = Divida.Data.ins_inicio;
                                                    Insc.INS_IVACOD = Divida.Data.ins_ivacod;
                                                    Insc.INS_IVAPERC = Divida.Data.ins_ivaperc;
                                                    Insc.INS_MPID = Divida.Data.ins_mpid;
                                                    Insc.INS_PRECO = Divida.Data.ins_preco;
                                                    Insc.INS_QUANT = Divida.Data.ins_quant;
                                                    Insc.INS_RENOVOUDE = Divida.Data.ins_renovoude;
                                                    Insc.INS_NPAGAM = 0;
                                                    Insc.INS_NPERIODOS = 0;
                                                    Insc.PROF_ID = Divida.Data.ins_ptindid;
                                                    Insc.INS_RESPENTID = Divida.Data.ins_respentid;
                                                    Insc.INS_RESPINDID = Divida.Data.ins_respindid;
                                                    Insc.INS_TERMINO = Divida.Data.ins_termino;
                                                    Insc.IND_ID = Divida.Data.ins_indid;
                                                    Insc.PRO_NOME = null;
                                                    Insc.TAX_ID = Divida.Data.ins_txpid;
                                                    Insc.TAX_PONTOSINS = Divida.Data.tax_pontosins;
                                                    Insc.PRM_ID = Divida.Data.ins_prmid;
                                                    Insc.INSTIPO = Divida.Data.ins_tipo;
                                                    // For ins_mpid 19 on a renewal, the collector is
                                                    // copied from the enrollment being renewed.
                                                    if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //19 - Referência Multibanco
                                                    {
                                                        if (Divida.Data.ins_renovoude != null)
                                                        {
                                                            Insc.INS_COBRADOR = ctxDoc.spoinscricoes.FirstOrDefault(d => d.ins_id == Divida.Data.ins_renovoude).ins_cobrador;
                                                        }
                                                    }
                                                    // InsertIndividuoInscricao receives ctxDoc by ref.
                                                    // An empty InsertedEnrollementId is treated as
                                                    // failure and rolls everything back.
                                                    Insc.InsertIndividuoInscricao(ref ctxDoc);
                                                    if (Insc.InsertedEnrollementId != Guid.Empty)
                                                    {
                                                        Divida.Data.ins_id = Insc.InsertedEnrollementId;
                                                        Divida.Data.EXISTENABD = true;
                                                        foreach (var det in Master.spodocumentos_detalhe.Where(D => D.cde_insid == OldID))
                                                        {
                                                            det.cde_insid = Insc.InsertedEnrollementId;
                                                        }
                                                        DividasList.Where(I => I.Data.ins_renovoude == OldID).ToList().ForEach(I => I.Data.ins_renovoude = Insc.InsertedEnrollementId);
                                                    }
                                                    else
                                                    {
                                                        transaction.Rollback();
                                                        ctxDoc.Dispose();
                                                        throw new WebFaultException<string>(Internal.AAplicacaonaoconseguiuInseriroregistodanovainscricao, HttpStatusCode.ExpectationFailed);
                                                    }
                                                    // The enrollment this one renews is flagged as
                                                    // already renewed. The change is tracked on ctxDoc
                                                    // and written by the SaveChanges before the commit.
                                                    if (Divida.Data.ins_renovoude != null)
                                                    {
                                                        var InscricaoAntigaRenovada = ctxDoc.spoinscricoes.Where(I => I.ins_id == Divida.Data.ins_renovoude).FirstOrDefault();
                                                        if (InscricaoAntigaRenovada != null)
                                                        {
                                                            InscricaoAntigaRenovada.ins_jarenovou = 1;
                                                            InscricaoAntigaRenovada.ins_dtmodified = DateTime.Now;
                                                            InscricaoAntigaRenovada.ins_opmodified = UserId;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                    }

                                    #region Inserir detalhes
                                    // Second pass: details are numbered 1, 2, 3 and so on in
                                    // collection order and inserted, and their justifications then
                                    // drive the enrollment updates.
                                    int Cnt = 0;
                                    foreach (var Detalhe in Master.spodocumentos_detalhe)
                                    {
                                        Cnt++;
                                        Detalhe.cde_numero = Master.cma_numero;
                                        Detalhe.cde_nordem = Cnt;
                                        ObjectParameter CDE_ID = new ObjectParameter("CDE_ID", typeof(Guid));

                                        // A zero discount percentage without a discount code is
                                        // stored as null.
                                        Detalhe.cde_desperc = Detalhe.cde_desperc == 0 && Detalhe.cde_descod == null ? null : Detalhe.cde_desperc;

                                        // oInscricao is declared null just above, so the
                                        // enrollment is queried for every detail.
                                        spoinscricoes oInscricao = null;
                                        spotaxas oTax = null;
                                        if (oInscricao == null || oInscricao.ins_id != Detalhe.cde_insid)
                                        {
                                            oInscricao = ctxDoc.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                        }
                                        oTax = oInscricao.spotaxas;

                                        #region Número de sessões do detalhe
                                        // Session counts are skipped for details flagged cde_E13.
                                        // Untyped enrollments with accumulating sessions add, per
                                        // justification, round(round(jus_quant, 2) × tax_quant, 2)
                                        // converted to int. Example: quantity 0.5 with 8 sessions
                                        // per period adds 4, while 0.5 with 9 gives 4.5, which
                                        // Convert.ToInt32 rounds to the even 4.
                                        if (oInscricao != null && Detalhe.cde_E13 != true)
                                        {
                                            if (oTax != null && oTax.tax_acumulasessoes == true && oTax.tax_quant != null && oTax.tax_quant > 0 && oInscricao.ins_tipo == null)
                                            {
                                                foreach (var JustificacaoSessoes in Detalhe.spodocumentos_justificacao)
                                                {
                                                    int TotalSessoesDetalhe = Convert.ToInt32(Math.Round(Math.Round(JustificacaoSessoes.jus_quant ?? 1, 2, MidpointRounding.AwayFromZero) * (oTax.tax_quant ?? 0), 2, MidpointRounding.AwayFromZero));
                                                    Detalhe.cde_nsessoes = (Detalhe.cde_nsessoes ?? 0) + TotalSessoesDetalhe;
                                                }
                                            }
                                            else if (oTax != null && oTax.tax_acumulasessoes == true && oTax.tax_quant != null && oTax.tax_quant > 0
                                                && oInscricao.ins_tipo != null && oInscricao.ins_tipo.ToUpper() == "S")
                                            {
                                                // Type S enrollments instead subtract the sessions
                                                // that dbo.spof_selectSessoesPeriodo returns for
                                                // each justification period. The call opens its own
                                                // connection from ESportGlobalConnectionString,
                                                // outside the transaction held by ctxDoc.
                                                foreach (var JustificacaoSessoes in Detalhe.spodocumentos_justificacao)
                                                {
                                                    object SessoesPeriodo = null;
                                                    using (SqlConnection SessoesConnection = new SqlConnection(ESportGlobalConnectionString))
                                                    using (SqlCommand spo_selectSessoesPeriodo = new SqlCommand("select dbo.spof_selectSessoesPeriodo(@PerInicio,@PerTermino,@TaxTipo,@TaxUnidMed,@NDias,@NSessoesPeriodo)", SessoesConnection))
                                                    {
                                                        spo_selectSessoesPeriodo.CommandType = CommandType.Text;
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@PerInicio", JustificacaoSessoes.jus_dtinicio);
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@PerTermino", JustificacaoSessoes.jus_dttermino);
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@TaxTipo", oTax.tax_tipo);
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@TaxUnidMed", oTax.tax_unidmed);
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@NDias", oTax.tax_ndias ?? 0);
                                                        spo_selectSessoesPeriodo.Parameters.AddWithValue("@NSessoesPeriodo", oTax.tax_quant);
                                                        spo_selectSessoesPeriodo.Connection.Open();
                                                        SessoesPeriodo = spo_selectSessoesPeriodo.ExecuteScalar();
                                                    }
                                                    Detalhe.cde_nsessoes = (Detalhe.cde_nsessoes ?? 0) - Convert.ToInt32(SessoesPeriodo);
                                                }
                                            }
                                        }
                                        #endregion

                                        #region Inserir detalhe do master
                                        // Inserts the detail with nulls for the six fields the
                                        // receipt branch fills. The new detail id comes back in
                                        // CDE_ID and is kept on the detail for the justifications,
                                        // UL movements, points and booking updates that follow.
                                        spo_insertDocumentoDetalhe_Result spo_insertDocumentoDetalhe_Result = ctxDoc.spo_insertDocumentoDetalhe(Detalhe.cde_empid, Detalhe.cde_centro, Detalhe.cde_codtd, Detalhe.cde_numero, Detalhe.cde_nordem, Detalhe.cde_insid, Detalhe.cde_descricao, Detalhe.cde_descricao2, Detalhe.cde_quant, Detalhe.cde_punit, Detalhe.cde_descod, Detalhe.cde_desperc, Detalhe.cde_desfamcod, Detalhe.cde_desfamperc, Detalhe.cde_desprocod, Detalhe.cde_desproperc, Detalhe.cde_valordesconto, Detalhe.cde_desqtcod, Detalhe.cde_desqtperc, Detalhe.cde_valordescquant, Detalhe.cde_valormulta, Detalhe.cde_codti, Detalhe.cde_perciva, Detalhe.cde_obs, null, null, null, null, null, null, Detalhe.cde_nsessoes, Detalhe.cde_E13, Detalhe.cde_reserveidrp, CDE_ID).FirstOrDefault();
                                        Detalhe.cde_id = (Guid)spo_insertDocumentoDetalhe_Result.CDE_ID;
                                        #endregion

                                        #region Fin dividas --> Abatimento, Cálculo de saldo em divida, número de pagamentos em atraso, etc --> Versão com declas!
                                        foreach (var Justificacao in Detalhe.spodocumentos_justificacao)
                                        {
                                            #region Tratamento do parametro de mensalidades inscrições
                                            // A detail whose enrollment cannot be read aborts the
                                            // whole issue; the check repeats for each
                                            // justification.
                                            if (oInscricao == null)
                                            {
                                                transaction.Rollback();
                                                ctxDoc.Dispose();
                                                throw new WebFaultException<string>(Internal.AAplicacaonaoconseguiuobterosdadosdaInscricaoaactualizar, HttpStatusCode.ExpectationFailed);
                                            }
                                            // Tax type A with unit A on an untyped enrollment:
                                            // each justification writes a UL movement of its unit
                                            // price, dated with the emission date and referencing
                                            // the enrollment and the detail. CarregouUL tells the
                                            // caller that such a movement was written.
                                            if (oTax.tax_tipo.ToUpper() == Tax_Tipo.A.ToString().ToUpper() &&
                                              oTax.tax_unidmed.ToUpper() == Tax_UnidMed.A.ToString().ToUpper() && oInscricao.ins_tipo == null)
                                            {
                                                // Document reference text: centre, dot, company id
                                                // padded or cut to its last three digits, dash, type
                                                // code, dash, number. Company 7 gives 007 and
                                                // company 12 gives 012, because the id is prefixed
                                                // with 0000 and only the last three characters are
                                                // kept.
                                                string IDDetalheMaster = Detalhe.cde_centro + "." + ("0000" + Detalhe.cde_empid.ToString()).Substring(("0000" + Detalhe.cde_empid.ToString()).Length - 3) + "-" + Detalhe.cde_codtd + "-" + Detalhe.cde_numero.ToString();
                                                string Obs = Internal.CobrancadeMensalidadesoudeDocumentos + " (" + IDDetalheMaster + ")";
                                                // The movement is written once per justification, so
                                                // a detail with two justifications writes two
                                                // movements.
                                                ctxDoc.spo_insertULMovimento(oInscricao.ins_indid,
                                                oInscricao.ins_entid,
                                                Master.cma_dataemi,
                                                false,
                                                40, Obs,
                                                Justificacao.jus_punit ?? 0,
                                                oInscricao.ins_id,
                                                null,
                                                null,
                                                Detalhe.cde_id,
                                                UserId, false, true, null
                                                ).ToList();

                                                CarregouUL = true;
                                            }
                                            else if (oTax.tax_tipo.ToUpper() == Tax_Tipo.A.ToString().ToUpper() &&
                                              oTax.tax_unidmed.ToUpper() == Tax_UnidMed.VA.ToString().ToUpper())
                                            {
                                                oInscricao.ins_qtacumulada = oInscricao.ins_qtacumulada + oTax.tax_quant;
                                                oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                                if (oInscricao.ins_nperiodos == null)
                                                {
                                                    oInscricao.ins_nperiodos = 0;
                                                }
                                                oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Detalhe.cde_quant;
                                            }
                                            else if (oTax.tax_tipo.ToUpper() == Tax_Tipo.C.ToString().ToUpper()
                                            && oInscricao.ins_tipo == null)
                                            {
                                                // An untyped enrollment on tax type C is settled in
                                                // one go. If it is already paid, neither its
                                                // discount nor its family discount is 100%, and its
                                                // price is non-zero, the issue is refused. Otherwise
                                                // the last debit moves to the end date and the
                                                // enrollment is marked paid.
                                                if ((oInscricao.ins_pago ?? 0) == 1 && (oInscricao.ins_desperc ?? 0) != 100 && (oInscricao.ins_desfamperc ?? 0) != 100
                                                    && (oInscricao.ins_preco ?? 0) != 0)
                                                {
                                                    transaction.Rollback();
                                                    ctxDoc.Dispose();
                                                    throw new WebFaultException<string>(string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao), HttpStatusCode.ExpectationFailed);
                                                }
                                                oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                oInscricao.ins_pago = 1;
                                                oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                                if (oInscricao.ins_nperiodos == null)
                                                {
                                                    oInscricao.ins_nperiodos = 0;
                                                }
                                                oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Detalhe.cde_quant;
                                                if (oTax != null && oTax.tax_acumulasessoes == true && oTax.tax_quant != null && oTax.tax_quant > 0)
                                                {
                                                    oInscricao.ins_qtacumulada = oInscricao.ins_qtacumulada + oTax.tax_quant;
                                                }
                                            }
                                            else
                                            {
                                                // Enrollments of type B, C or S run the same
                                                // already-paid guard. They then add this
                                                // justification's unit price × quantity, plus
                                                // discount, quantity discount and fine, to
                                                // ins_japago, count one payment and add the
                                                // justification quantity to the periods.
                                                if (oInscricao.ins_tipo != null && (oInscricao.ins_tipo.ToUpper() == 'B'.ToString()
                                                || oInscricao.ins_tipo.ToUpper() == 'C'.ToString() || oInscricao.ins_tipo.ToUpper() == 'S'.ToString())) //Sócios/Alunos
                                                {
                                                    #region Actualiza INSCRIÇÃO --> Pago e ausculta se termiou o período

                                                    if ((oInscricao.ins_pago ?? 0) == 1 && (oInscricao.ins_desperc ?? 0) != 100 && (oInscricao.ins_desfamperc ?? 0) != 100
                                                        && (oInscricao.ins_preco ?? 0) != 0)
                                                    {
                                                        transaction.Rollback();
                                                        ctxDoc.Dispose();
                                                        throw new WebFaultException<string>(string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao), HttpStatusCode.ExpectationFailed);
                                                    }

                                                    oInscricao.ins_japago = (oInscricao.ins_japago ?? 0) + ((Justificacao.jus_punit ?? 0) * (Justificacao.jus_quant ?? 1)) +
                                                        (Justificacao.jus_valordesconto ?? 0) + (Justificacao.jus_valordescquant ?? 0) + (Justificacao.jus_valormulta ?? 0);

                                                    oInscricao.ins_npagam = oInscricao.ins_npagam ?? 0;
                                                    oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                                    if (oInscricao.ins_nperiodos == null)
                                                    {
                                                        oInscricao.ins_nperiodos = 0;
                                                    }
                                                    oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Justificacao.jus_quant;
                                                    // Type C is marked paid once the counted periods
                                                    // reach ins_quant; until then, the last debit
                                                    // follows the justification end.
                                                    if (oInscricao.ins_tipo.ToUpper() == 'C'.ToString())
                                                    {
                                                        oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                        if ((oInscricao.ins_nperiodos ?? 0) >= (oInscricao.ins_quant ?? 0)) //Verifica se termino
                                                        {
                                                            oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                            oInscricao.ins_pago = 1;
                                                        }
                                                    }
                                                    else if (oInscricao.ins_tipo.ToUpper() == 'S'.ToString())
                                                    {
                                                        // Type S moves the last debit to the justification
                                                        // end, and marks the enrollment paid when ins_japago
                                                        // is at most ins_preco.
                                                        oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                        if ((oInscricao.ins_japago ?? 0) <= (oInscricao.ins_preco ?? 0))
                                                        {
                                                            oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                            oInscricao.ins_pago = 1;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Type B: for projects of type S, the last debit
                                                        // follows every justification. Otherwise it moves
                                                        // only when the integer part of the periods changes.
                                                        // Example: going from 1.0 to 1.5 periods leaves it
                                                        // in place; going from 1.5 to 2.0 moves it.
                                                        if ("S".Equals(oInscricao.spocenproj.spoprojectos.pro_tipo, StringComparison.InvariantCultureIgnoreCase))
                                                        {
                                                            oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                        }
                                                        else
                                                        {
                                                            if ((int)Math.Truncate((oInscricao.ins_nperiodos ?? 0) - (Justificacao.jus_quant ?? 0)) != (int)Math.Truncate((oInscricao.ins_nperiodos ?? 0)))
                                                            {
                                                                oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                            }
                                                        }
                                                        // Marked paid once the periods reach ins_quant, or
                                                        // when ins_japago is at most ins_quant × ins_preco
                                                        // rounded to four decimals.
                                                        if ((oInscricao.ins_nperiodos ?? 0) >= (oInscricao.ins_quant ?? 0) || ((oInscricao.ins_japago ?? 0) <= Math.Round((oInscricao.ins_quant ?? 1) * (oInscricao.ins_preco ?? 0), 4, MidpointRounding.AwayFromZero)))
                                                        {
                                                            oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                            oInscricao.ins_pago = 1;
                                                        }
                                                    }
                                                    // On the first payment of a type S enrollment with
                                                    // accumulating sessions, the sessions of this
                                                    // justification's period are computed on a separate
                                                    // connection. They are then subtracted from the
                                                    // accumulated quantity of the enrollment referenced
                                                    // by ins_susinsid, when it exists.
                                                    if (oInscricao.ins_tipo.ToUpper() == 'S'.ToString() && oInscricao.ins_npagam == 1
                                                        && oTax != null && oTax.tax_acumulasessoes == true && (oTax.tax_quant ?? 0) > 0) // PRIMEIRO PAGAMENTO DE SESSÕES
                                                    {
                                                        object DaysTo = null;
                                                        using (SqlConnection SessoesConnection = new SqlConnection(ESportGlobalConnectionString))
                                                        using (SqlCommand spo_selectSessoesPeriodo_Result = new SqlCommand("select dbo.spof_selectSessoesPeriodo(@PerInicio,@PerTermino,@TaxTipo,@TaxUnidMed,@NDias,@NSessoesPeriodo)", SessoesConnection))
                                                        {
                                                            spo_selectSessoesPeriodo_Result.CommandType = CommandType.Text;
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@PerInicio", Justificacao.jus_dtinicio);
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@PerTermino", Justificacao.jus_dttermino);
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@TaxTipo", oTax.tax_tipo);
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@TaxUnidMed", oTax.tax_unidmed);
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@NDias", oTax.tax_ndias ?? 0);
                                                            spo_selectSessoesPeriodo_Result.Parameters.AddWithValue("@NSessoesPeriodo", oTax.tax_quant);
                                                            spo_selectSessoesPeriodo_Result.Connection.Open();
                                                            DaysTo = spo_selectSessoesPeriodo_Result.ExecuteScalar();
                                                        }
                                                        spoinscricoes InscricaoSuspensao = ctxDoc.spoinscricoes.Where(I => I.ins_id == oInscricao.ins_susinsid).FirstOrDefault();
                                                        if (InscricaoSuspensao != null)
                                                        {
                                                            InscricaoSuspensao.ins_qtacumulada = (InscricaoSuspensao.ins_qtacumulada ?? 0) - Convert.ToDecimal(DaysTo);
                                                        }
                                                    }
                                                    #endregion
                                                }
                                                else //Se é individual e n pertence nem a uma inscrição
                                                {
                                                    // Untyped enrollments outside cde_E13 must be
                                                    // charged contiguously: the justification must start
                                                    // the day after the last debit, or at the enrollment
                                                    // start when the last debit lies before it. Example:
                                                    // a last debit on the 31st requires the next
                                                    // justification to start on the following 1st. Units
                                                    // U, P and MP are exempt from the refusal.
                                                    if (Detalhe.cde_E13 != true)
                                                    {
                                                        if (oInscricao.ins_dataultdeb.Value.AddDays(1) != Justificacao.jus_dtinicio)
                                                        {
                                                            if (!(oInscricao.ins_dataultdeb.Value.AddDays(1) < oInscricao.ins_inicio.Value &&
                                                                Justificacao.jus_dtinicio == oInscricao.ins_inicio))
                                                            {
                                                                if (oTax.tax_unidmed.ToUpper() != Tax_UnidMed.U.ToString().ToUpper()
                                                                    && !Tax_UnidMed.P.ToString().Equals(oTax.tax_unidmed, StringComparison.OrdinalIgnoreCase)
                                                                    && !Tax_UnidMed.MP.ToString().Equals(oTax.tax_unidmed, StringComparison.OrdinalIgnoreCase))
                                                                {
                                                                    transaction.Rollback();
                                                                    ctxDoc.Dispose();
                                                                    throw new WebFaultException<string>(string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao), HttpStatusCode.ExpectationFailed);
                                                                }

                                                            }
                                                        }
                                                        // The previous last-debit date is kept so that the
                                                        // unit U rule can restore it if the enrollment turns
                                                        // out not to be complete.
                                                        DateTime? InscriçãoDataUltDeb = oInscricao.ins_dataultdeb;
                                                        // For units other than U, the last debit moves to
                                                        // the justification end and one payment is counted.
                                                        if (oTax.tax_unidmed.ToUpper() != Tax_UnidMed.U.ToString().ToUpper())
                                                        {
                                                            oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                            oInscricao.ins_npagam = oInscricao.ins_npagam ?? 0;
                                                            oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                                        }
                                                        else
                                                        {
                                                            // For unit U, the last debit moves only when the
                                                            // justification starts the day after it, or the day
                                                            // after the start date when it is null. Even then,
                                                            // it moves only if the quantity is below 1, the
                                                            // justification starts on or before the enrollment
                                                            // start, or it ends on or after the enrollment end.
                                                            if (Justificacao.jus_dtinicio.Value == (oInscricao.ins_dataultdeb ?? oInscricao.ins_inicio.Value).AddDays(1)) //Actualiza sempre que se cobre +1 Sessão até ao total
                                                                                                                                                   // => Evitar que se pague N sessões e se cbr mais sessões do que as contratadas
                                                            {
                                                                if (!(Justificacao.jus_quant >= signal_for_master_partida_dobrada) || Justificacao.jus_dtinicio.Value <= oInscricao.ins_inicio.Value || Justificacao.jus_dttermino >= oInscricao.ins_termino)
                                                                {
                                                                    oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                                    oInscricao.ins_npagam = oInscricao.ins_npagam ?? 0;
                                                                    oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                                                }
                                                            }
                                                        }

                                                        // Periods grow by the justification quantity,
                                                        // starting from 0 when null.
                                                        oInscricao.ins_nperiodos = (oInscricao.ins_nperiodos ?? 0);
                                                        oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Justificacao.jus_quant.Value;

                                                        // Accumulated sessions grow using the same rounding
                                                        // as the detail session count above.
                                                        if (oTax != null && oTax.tax_acumulasessoes == true && oTax.tax_quant != null && oTax.tax_quant > 0
                                                            && oInscricao.ins_tipo == null)
                                                        {
                                                            int TotalSessoesInscricao = Convert.ToInt32(Math.Round(Math.Round(Justificacao.jus_quant ?? 1, 2, MidpointRounding.AwayFromZero) * (oTax.tax_quant ?? 0), 2, MidpointRounding.AwayFromZero));
                                                            oInscricao.ins_qtacumulada = (oInscricao.ins_qtacumulada ?? 0) + Convert.ToDecimal(TotalSessoesInscricao);
                                                        }


                                                        // Outside unit U, the enrollment is marked paid once
                                                        // the last debit reaches its end date.
                                                        if (oTax.tax_unidmed.ToUpper() != Tax_UnidMed.U.ToString().ToUpper())
                                                        {
                                                            if (oInscricao.ins_dataultdeb == oInscricao.ins_termino)
                                                            {
                                                                oInscricao.ins_pago = 1;
                                                            }
                                                        }
                                                        else //Regra de Pagamento N sessões que é especial
                                                        {
                                                            // Unit U adds quantity × unit price to the amount
                                                            // paid. It then asks spo_selectNumPeriodosInscricao
                                                            // for the number of periods the enrollment spans,
                                                            // using the tax and project proration settings.
                                                            oInscricao.ins_japago = (oInscricao.ins_japago ?? 0) + ((Justificacao.jus_quant ?? 0) * (Justificacao.jus_punit ?? 0));
                                                            decimal TotalPagamentos = 0;
                                                            var ret = ctxDoc.spo_selectNumPeriodosInscricao(oInscricao.ins_termino, oInscricao.ins_id, oInscricao.ins_inicio,
                                                                oInscricao.ins_termino, null, 0, 0,
                                                                oInscricao.ins_jacancelou, oInscricao.ins_cancelarem, oInscricao.ins_datatransferencia,
                                                                oInscricao.ins_tipo, oTax.tax_tipo, oTax.tax_unidmed,
                                                                Convert.ToInt16(oTax.tax_ndias ?? 0), oTax.spocenproj.cpr_cfgpropinicio == true ? oTax.tax_propinicio == true ? true : false : false, oTax.spocenproj.cpr_cfgpropinicioforma,
                                                                oTax.spocenproj.cpr_cfgpropiniciodia1 != null ? (int?)oTax.spocenproj.cpr_cfgpropiniciodia1 : null, oTax.spocenproj.cpr_cfgpropiniciodia1p,
                                                                oTax.spocenproj.cpr_cfgpropiniciodia2 != null ? (int?)oTax.spocenproj.cpr_cfgpropiniciodia2 : null, oTax.spocenproj.cpr_cfgpropiniciodia2p,
                                                                oTax.spocenproj.cpr_cfgpropiniciodia3 != null ? (int?)oTax.spocenproj.cpr_cfgpropiniciodia3 : null, oTax.spocenproj.cpr_cfgpropiniciodia3p,
                                                                oTax.spocenproj.cpr_cfgpropiniciodia4 != null ? (int?)oTax.spocenproj.cpr_cfgpropiniciodia4 : null, oTax.spocenproj.cpr_cfgpropiniciodia4p,
                                                                oTax.spocenproj.cpr_cfgpropfim == true ? oTax.tax_propfim == true ? true : false : false, oTax.spocenproj.cpr_cfgpropfimforma,
                                                                oTax.spocenproj.cpr_cfgpropfimdia1 != null ? (int?)oTax.spocenproj.cpr_cfgpropfimdia1 : null, oTax.spocenproj.cpr_cfgpropfimdia1p,
                                                                oTax.spocenproj.cpr_cfgpropfimdia2 != null ? (int?)oTax.spocenproj.cpr_cfgpropfimdia2 : null, oTax.spocenproj.cpr_cfgpropfimdia2p,
                                                                oTax.spocenproj.cpr_cfgpropfimdia3 != null ? (int?)oTax.spocenproj.cpr_cfgpropfimdia3 : null, oTax.spocenproj.cpr_cfgpropfimdia3p,
                                                                oTax.spocenproj.cpr_cfgpropfimdia4 != null ? (int?)oTax.spocenproj.cpr_cfgpropfimdia4 : null, oTax.spocenproj.cpr_cfgpropfimdia4p,
                                                                0, oTax.tax_unidmedren, oTax.tax_quant, oTax.tax_fixos, oTax.tax_per01, oTax.tax_qtpost01, oTax.tax_fixo01 != null ? (int?)oTax.tax_fixo01 : null,
                                                                oTax.tax_per02, oTax.tax_qtpost02, oTax.tax_fixo02 != null ? (int?)oTax.tax_fixo02 : null, oTax.tax_per03, oTax.tax_qtpost03,
                                                                oTax.tax_fixo03 != null ? (int?)oTax.tax_fixo03 : null, oTax.tax_per04, oTax.tax_qtpost04, oTax.tax_fixo04 != null ? (int?)oTax.tax_fixo04 : null,
                                                                oTax.tax_per05, oTax.tax_qtpost05, oTax.tax_fixo05 != null ? (int?)oTax.tax_fixo05 : null, oTax.tax_per06, oTax.tax_qtpost06, oTax.tax_fixo06 != null ? (int?)oTax.tax_fixo06 : null,
                                                                oTax.tax_per07, oTax.tax_qtpost07, oTax.tax_fixo07 != null ? (int?)oTax.tax_fixo07 : null, oTax.tax_per08, oTax.tax_qtpost08, oTax.tax_fixo08 != null ? (int?)oTax.tax_fixo08 : null,
                                                                oTax.tax_per09, oTax.tax_qtpost09, oTax.tax_fixo09 != null ? (int?)oTax.tax_fixo09 : null, oTax.tax_per10, oTax.tax_qtpost10, oTax.tax_fixo10 != null ? (int?)oTax.tax_fixo10 : null,
                                                                oTax.tax_per11, oTax.tax_qtpost11, oTax.tax_fixo11 != null ? (int?)oTax.tax_fixo11 : null, oTax.tax_per12, oTax.tax_qtpost12, oTax.tax_fixo12 != null ? (int?)oTax.tax_fixo12 : null,
                                                                null, null).FirstOrDefault();
                                                            // A null result throws on ret.NPeriodos and is
                                                            // swallowed, leaving TotalPagamentos at 0. In that
                                                            // case the paid state is left as the rules above set
                                                            // it.
                                                            try
                                                            {
                                                                TotalPagamentos = ret.NPeriodos ?? 0;
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                            // The enrollment is marked paid when the counted
                                                            // periods reach the expected number. Otherwise, a
                                                            // last debit already sitting at the end date is
                                                            // reset: the saved date is restored and the
                                                            // enrollment is marked unpaid. Example: 10 expected
                                                            // and 10 counted marks it paid; 10 expected and 9
                                                            // counted undoes an end-date debit.
                                                            if (TotalPagamentos != 0 && TotalPagamentos <= (oInscricao.ins_nperiodos ?? 0))
                                                            {
                                                                oInscricao.ins_pago = 1;
                                                                oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                            }
                                                            else if (TotalPagamentos != 0)
                                                            {
                                                                if (oInscricao.ins_dataultdeb == oInscricao.ins_termino)
                                                                {
                                                                    oInscricao.ins_pago = 0;
                                                                    oInscricao.ins_dataultdeb = InscriçãoDataUltDeb;
                                                                }
                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            #endregion

                                            // The tax navigation is loaded by id when absent,
                                            // since the participation and points rules below read
                                            // it.
                                            if (oInscricao.spotaxas == null)
                                                oInscricao.spotaxas = ctxDoc.spotaxas.Where(T => T.tax_id == oInscricao.ins_txpid).FirstOrDefault();

                                            #region Inserir Participação de Sucesso Automática no Participante na condição que este participou no evento como recebedor
                                            // For untyped enrollments whose tax has
                                            // tax_recprincipal and whose justification ends today
                                            // or later, the individual is set to EnrollPayd. This
                                            // happens at once for units other than U; for unit U,
                                            // only when the matching debt's ACOBRAREM equals its
                                            // start. In the other cases, an individual who is
                                            // waiting or renewed becomes EnrollNoPayd.
                                            if (oInscricao.spotaxas != null && oInscricao.ins_tipo == null)
                                            {
                                                spoindividuos ind = ctxDoc.spoindividuos.Where(I => I.ind_id == oInscricao.ins_indid).FirstOrDefault();
                                                if (oInscricao.spotaxas.tax_recprincipal == true && Justificacao.jus_dttermino.Value.Date >= DateTime.Today.Date)
                                                {
                                                    if (ind != null)
                                                    {
                                                        if (oInscricao.spotaxas.tax_unidmed != Tax_UnidMed.U.ToString())
                                                        {
                                                            ind.ind_estado = (int)EnrollState.EnrollPayd;
                                                            ind.ind_dataestado = DateTime.Now;
                                                        }
                                                        else
                                                        {
                                                            var Divida = DividasList.Where(d => d.Data.ins_id == oInscricao.ins_id &&
                                                                d.Data.INICIODIVIDA == Justificacao.jus_dtinicio &&
                                                                d.Data.TERMINODIVIDA == Justificacao.jus_dttermino && d.Data.ins_tipo != "Q").FirstOrDefault();
                                                            if (Divida.Data.ACOBRAREM == Divida.Data.INICIODIVIDA)
                                                            {
                                                                ind.ind_estado = (int)EnrollState.EnrollPayd;
                                                                ind.ind_dataestado = DateTime.Now;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (ind.ind_estado == (int)EnrollState.EnrollWait || ind.ind_estado == (int)EnrollState.EnrollRenewed)
                                                    {
                                                        ind.ind_estado = (int)EnrollState.EnrollNoPayd;
                                                        ind.ind_dataestado = DateTime.Now;
                                                    }
                                                }
                                            }
                                            #endregion

                                            #region Inserts MemberPoints
                                            // Points are granted only when the tax defines some
                                            // and the detail is not cde_E13. Typed enrollments get
                                            // points on their first payment only: ins_pontos when
                                            // set, otherwise tax_pontosper, negated for type B.
                                            // Untyped enrollments get tax_pontosins on the first
                                            // period of a new enrollment and tax_pontosren on a
                                            // renewal's first period, both with movement type 20.
                                            // Any other period gets tax_pontosper with type 40.
                                            if (oInscricao.spotaxas != null && oInscricao.ins_indid != null)
                                            {
                                                if ((oInscricao.spotaxas.tax_pontosins ?? 0) != 0 || (oInscricao.spotaxas.tax_pontosren ?? 0) != 0 || (oInscricao.spotaxas.tax_pontosper ?? 0) != 0)
                                                {
                                                    if (Detalhe.cde_E13 != true)// Sem Pontos para vendas e SESSÕES DE -13
                                                    {
                                                        int TotalPontos = 0;
                                                        int TipoMovimento = 40;
                                                        string IDDetalhe = Detalhe.cde_centro + "." + ("0000" + Detalhe.cde_empid.ToString()).Substring(("0000" + Detalhe.cde_empid.ToString()).Length - 3) + "-" + Detalhe.cde_codtd + "-" + Detalhe.cde_numero.ToString();

                                                        if (oInscricao.ins_tipo != null && (oInscricao.ins_pontos ?? 0) != 0 && oInscricao.ins_npagam == 1)
                                                        {
                                                            TotalPontos = oInscricao.ins_pontos ?? 0;
                                                            TipoMovimento = 40;
                                                        }
                                                        else if (oInscricao.ins_tipo != null && (oInscricao.ins_pontos ?? 0) == 0 && oInscricao.ins_npagam == 1)
                                                        {
                                                            TotalPontos = oInscricao.spotaxas.tax_pontosper.Value;
                                                            if (oInscricao.ins_tipo.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                                                            {
                                                                TotalPontos = TotalPontos * -1; //Retirar os pontos aos "beneficiários"
                                                            }
                                                            TipoMovimento = 40;
                                                        }
                                                        else if (oInscricao.ins_tipo == null)
                                                        {
                                                            if (Justificacao.jus_dtinicio == oInscricao.ins_inicio && oInscricao.ins_renovoude == null)
                                                            {
                                                                TotalPontos = oInscricao.spotaxas.tax_pontosins ?? 0;
                                                                TipoMovimento = 20;
                                                            }
                                                            else if (Justificacao.jus_dtinicio == oInscricao.ins_inicio && oInscricao.ins_renovoude != null)
                                                            {
                                                                TotalPontos = oInscricao.spotaxas.tax_pontosren ?? 0;
                                                                TipoMovimento = 20;
                                                            }
                                                            else
                                                            {
                                                                TotalPontos = oInscricao.spotaxas.tax_pontosper ?? 0;
                                                                TipoMovimento = 40;
                                                            }
                                                        }
                                                        // Zero points write no movement. The text references
                                                        // the document in the same format as the UL
                                                        // movement.
                                                        if (TotalPontos != 0)
                                                        {
                                                            SetInsertMemberPoints(ctxDoc, UserId.ToString(), oInscricao.ins_indid.ToString(), Master.cma_dataemi, false, TipoMovimento, Internal.CobrancadeMensalidadesoudeDocumentos + " (" + IDDetalhe + ")", TotalPontos, oInscricao.ins_id, null, null, Detalhe.cde_id);
                                                        }
                                                    }
                                                }
                                            }
                                            #endregion

                                            #region Inserir Justificações

                                            // Each justification is linked to the inserted detail
                                            // and inserted with the tax unit of measure, the
                                            // detail's enrollment and the document type. Its new
                                            // id comes back in JUS_ID.
                                            Justificacao.jus_cdeid = spo_insertDocumentoDetalhe_Result.CDE_ID;
                                            Justificacao.jus_desperc = Justificacao.jus_desperc == 0 && Justificacao.jus_descod == null ? null : Justificacao.jus_desperc;

                                            ObjectParameter JUS_ID = new ObjectParameter("JUS_ID", typeof(Guid));

                                            var spo_insertDocumentoDetalheJustificacao_Result =
                                            ctxDoc.spo_insertDocumentoDetalheJustificacao
                                            (Justificacao.jus_cdeid,
                                             Justificacao.jus_dtinicio, Justificacao.jus_dttermino, Justificacao.jus_anomes,
                                             Justificacao.jus_anomesdif, Justificacao.jus_quant, Justificacao.jus_punit,
                                             Justificacao.jus_descod, Justificacao.jus_desperc, Justificacao.jus_desfamcod,
                                             Justificacao.jus_desfamperc, Justificacao.jus_desprocod, Justificacao.jus_desproperc,
                                             Justificacao.jus_valordesconto, Justificacao.jus_desqtcod, Justificacao.jus_desqtperc, Justificacao.jus_valordescquant,
                                             Justificacao.jus_valormulta, Justificacao.jus_codti, Justificacao.jus_perciva, oInscricao != null && oInscricao.spotaxas != null ? oInscricao.spotaxas.tax_unidmed : null, Detalhe.cde_insid, Detalhe.cde_codtd, JUS_ID).FirstOrDefault();
                                            Justificacao.jus_id = (Guid)spo_insertDocumentoDetalheJustificacao_Result.JUS_ID;
                                            #endregion

                                        }
                                        #endregion

                                        // Enrollments whose tax is marked tax_multa are queued for
                                        // fine regularisation after the commit; errors here are
                                        // ignored.
                                        try //EDM-100831-- > Marcar Registos Multa Como Pagos!
                                        {
                                            if (oInscricao != null && oInscricao.spotaxas != null && oInscricao.spotaxas.tax_multa == true)
                                            {
                                                LstMultasRegularizar.Add(oInscricao.ins_id);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        #region Marcar Horários como faturados na Respectiva Aplicação Satélite
                                        // When the tax's usage unit parses to AD, this
                                        // enrollment's bookings between the earliest justification
                                        // start and the latest end are marked as invoiced with
                                        // this detail's reference. A RESULT other than 1 rolls
                                        // back the issue. A tax_unidut text that is not a
                                        // Tax_UnidUt name makes Enum.Parse throw, which the outer
                                        // catch also rolls back.
                                        if (oInscricao.spotaxas != null && oInscricao.spotaxas.tax_unidut != null &&
                                            (Tax_UnidUt)Enum.Parse(typeof(Tax_UnidUt), oInscricao.spotaxas.tax_unidut) == Tax_UnidUt.AD)
                                        {
                                            DateTime? DataInicio = Detalhe.spodocumentos_justificacao.Min(p => p.jus_dtinicio);
                                            DateTime? DataFim = Detalhe.spodocumentos_justificacao.Max(p => p.jus_dttermino);

                                            if (ctxDoc.spo_MAR_updateMarcacaoRecintos(null, null, oInscricao.ins_id, 6, null, null, null, null, DataInicio, DataFim, null, null, null, null, Detalhe.cde_id, Detalhe.cde_centro, Detalhe.cde_codtd, Detalhe.cde_empid, Detalhe.cde_numero, null, UserId).ToList()[0].RESULT != 1)
                                            {
                                                transaction.Rollback();
                                                ctxDoc.Dispose();
                                                throw new WebFaultException<string>(string.Format(Internal.Aaplicacaonaoconseguiumarcaroshorarioscomofacturados, Master.cma_nome, Detalhe.cde_descricao), HttpStatusCode.ExpectationFailed);
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion

                                    #region Inserir valores do IVA
                                    // VAT lines receive the master number and are inserted one by
                                    // one, with the returned id stored on each line.
                                    foreach (var IVA in Master.spodocumentos_iva)
                                    {
                                        ObjectParameter DIVA_ID = new ObjectParameter("DIVA_ID", typeof(Guid));

                                        IVA.diva_numero = Master.cma_numero;
                                        spo_insertDocumentoIVA_Result spo_insertDocumentoIVA_Result =
                                             ctxDoc.spo_insertDocumentoIVA(IVA.diva_empid, IVA.diva_centro, IVA.diva_codtd,
                                            IVA.diva_numero, IVA.diva_ivacod, IVA.diva_codregiao, IVA.diva_codtaxa,
                                            IVA.diva_perciva, IVA.diva_incidencia, IVA.diva_valoriva, DIVA_ID).FirstOrDefault();
                                        IVA.diva_id = (Guid)spo_insertDocumentoIVA_Result.DIVA_ID;
                                    }
                                    #endregion

                                    #region Insere Meios de Pagamento
                                    // Payment lines are inserted for every type except FA. A
                                    // missing short code is read from the payment methods table,
                                    // and the returned id is parsed from the output parameter.
                                    if (!Master.cma_codtd.ToUpper().StartsWith("FA"))
                                    {
                                        foreach (var MPAG in Master.spodocumentos_mpag)
                                        {
                                            MPAG.mpag_numero = Master.cma_numero;
                                            MPAG.mpag_sigla = MPAG.mpag_sigla ?? ctxDoc.spomeiospagamento.Where(P => P.mp_id == MPAG.mpag_mpid).FirstOrDefault().mp_sigla;

                                            ObjectParameter mPAG_ID = new ObjectParameter("mPAG_ID", typeof(Guid));
                                            ctxDoc.spo_insertDocumentoMPagamento(
                                                UserId, MPAG.mpag_empid, MPAG.mpag_centro, MPAG.mpag_codtd,
                                                MPAG.mpag_numero, MPAG.mpag_mpid,
                                                MPAG.mpag_sigla, MPAG.mpag_valor,
                                                MPAG.mpag_mpnumero, MPAG.mpag_entidade,
                                                null, MPAG.mpag_data, mPAG_ID);
                                            MPAG.mpag_id = new Guid(mPAG_ID.Value.ToString());
                                        }
                                    }
                                    #endregion

                                    #region TData
                                    // The document type row is read and detached from ctxDoc, with
                                    // any detach failure ignored, then attached to the master. Its
                                    // last number, cma_cripta and emission date are written
                                    // through spo_updateTDocumento.
                                    var tDocFactura = ctxDoc.spotdocumentos.Where(t => t.tdo_empid == Master.cma_empid
                                                               && t.tdo_deleg == Master.cma_centro && t.tdo_codtd == Master.cma_codtd).FirstOrDefault();
                                    try { ctxDoc.Entry(tDocFactura).State = EntityState.Detached; } catch (Exception) { }
                                    Master.spotdocumentos = tDocFactura;
                                    ctxDoc.spo_updateTDocumento(Master.cma_empid,
                                                                                           Master.cma_centro, Master.cma_codtd,
                                                                                           tDocFactura.tdo_descricao, Master.cma_numero,
                                                                                           tDocFactura.tdo_natureza, tDocFactura.tdo_ncopias,
                                                                                           tDocFactura.tdo_destino, tDocFactura.tdo_cntclassificar,
                                                                                           tDocFactura.tdo_cntcodigo, Master.cma_cripta, Master.cma_dataemi, UserId);
                                    #endregion
                                }
                                else   //Documentos de Recibo Nunca devem ter mais do que um {1}Detalhe {1}Justificação 
                                {      //Documentos de Recibo Nunca devem ter mais do que uma {Inscrição/EquipItem}!
                                    #region Exclusivvo p/ Recibos, Tb Exclusivo À Massificação
                                    // Receipts: debts not yet stored are inserted as ordinary
                                    // enrollments with no payment method, and every detail of this
                                    // master holding the old id takes the new one.
                                    for (int iCount = 0; iCount < Master.spodocumentos_detalhe.Count; iCount++)
                                    {
                                        spodocumentos_detalhe Detalhe = Master.spodocumentos_detalhe.ToList()[iCount];
                                        var OldID = Detalhe.cde_insid;

                                        Spo_selectDividasIndividuo Divida = DividasList.Where(D => D.Data.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                        if (Divida != null)
                                        {
                                            if (Divida.Data.EXISTENABD != true)
                                            {
                                                #region Se n tem suspensão tem que se inserir!
                                                ProjectAndUserEnrollement Insc = new ProjectAndUserEnrollement();

                                                Insc.CPR_ID = Divida.Data.ins_cprid;
                                                Insc.IDUSER = UserId;
                                                Insc.IND_ID = Divida.Data.ins_indid;
                                                Insc.INS_DESCOD = Divida.Data.ins_descod;
                                                Insc.INS_DESFAMCOD = Divida.Data.ins_desfamcod;
                                                Insc.INS_DESFAMPERC = Divida.Data.ins_desfamperc;
                                                Insc.INS_DESPERC = Divida.Data.ins_desperc;
                                                Insc.INS_DESPROCOD1 = Divida.Data.ins_desprocod1;
                                                Insc.INS_DESPROCOD2 = Divida.Data.ins_desprocod2;
                                                Insc.INS_DESPROCOD3 = Divida.Data.ins_desprocod3;
                                                Insc.INS_DESPROCOD4 = Divida.Data.ins_desprocod4;
                                                Insc.INS_DESPROCOD5 = Divida.Data.ins_desprocod5;
                                                Insc.INS_DESPROCOD6 = Divida.Data.ins_desprocod6;
                                                Insc.INS_DESPRONPER1 = Divida.Data.ins_despronper1;
                                                Insc.INS_DESPRONPER2 = Divida.Data.ins_despronper2;
                                                Insc.INS_DESPRONPER3 = Divida.Data.ins_despronper3;
                                                Insc.INS_DESPRONPER4 = Divida.Data.ins_despronper4;
                                                Insc.INS_DESPRONPER5 = Divida.Data.ins_despronper5;
                                                Insc.INS_DESPRONPER6 = Divida.Data.ins_despronper6;
                                                Insc.INS_DESPROPERC1 = Divida.Data.ins_desproperc1;
                                                Insc.INS_DESPROPERC2 = Divida.Data.ins_desproperc2;
                                                Insc.INS_DESPROPERC3 = Divida.Data.ins_desproperc3;
                                                Insc.INS_DESPROPERC4 = Divida.Data.ins_desproperc4;
                                                Insc.INS_DESPROPERC5 = Divida.Data.ins_desproperc5;
                                                Insc.INS_DESPROPERC6 = Divida.Data.ins_desproperc6;
                                                Insc.INS_DESPROPON1 = Divida.Data.ins_despropon1;
                                                Insc.INS_DESPROPON2 = Divida.Data.ins_despropon2;
                                                Insc.INS_DESPROPON3 = Divida.Data.ins_despropon3;
                                                Insc.INS_DESPROPON4 = Divida.Data.ins_despropon4;
                                                Insc.INS_DESPROPON5 = Divida.Data.ins_despropon5;
                                                Insc.INS_DESPROPON6 = Divida.Data.ins_despropon6;
                                                Insc.INS_INICIO = Divida.Data.ins_inicio;
                                                Insc.INS_IVACOD = Divida.Data.ins_ivacod;
                                                Insc.INS_IVAPERC = Divida.Data.ins_ivaperc;
                                                Insc.INS_MPID = null;
                                                Insc.INS_PRECO = Divida.Data.ins_preco;
                                                Insc.INS_QUANT = Divida.Data.ins_quant;
                                                Insc.INS_RESPENTID = Divida.Data.ins_respentid;
                                                Insc.INS_RESPINDID = Divida.Data.ins_respindid;
                                                Insc.INS_TERMINO = Divida.Data.ins_termino;
                                                Insc.IND_ID = Divida.Data.ins_indid;
                                                Insc.PRO_NOME = null;
                                                Insc.TAX_ID = Divida.Data.ins_txpid;
                                                Insc.TAX_PONTOSINS = Divida.Data.tax_pontosins;
                                                Insc.PRM_ID = Divida.Data.ins_prmid;
                                                Insc.INSTIPO = Divida.Data.ins_tipo;
                                                if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //19 - Referência Multibanco
                                                {
                                                    if (Divida.Data.ins_renovoude != null)
                                                    {
                                                        Insc.INS_COBRADOR = ctxDoc.spoinscricoes.FirstOrDefault(d => d.ins_id == Divida.Data.ins_renovoude).ins_cobrador;
                                                    }
                                                }
                                                // Same failure rule as in the other branch: an empty
                                                // id rolls back and refuses the issue.
                                                Insc.InsertIndividuoInscricao(ref ctxDoc);
                                                if (Insc.InsertedEnrollementId != Guid.Empty)
                                                {
                                                    Divida.Data.ins_id = Insc.InsertedEnrollementId;
                                                    Divida.Data.EXISTENABD = true;
                                                    Detalhe.cde_insid = Divida.Data.ins_id;
                                                    for (int iCount0 = 0; iCount0 < Master.spodocumentos_detalhe.Count; iCount0++)
                                                    {
                                                        Guid? DetalheInsid = Master.spodocumentos_detalhe.ToList()[iCount0].cde_insid;
                                                        if (DetalheInsid == OldID)
                                                            Master.spodocumentos_detalhe.ToList()[iCount0].cde_insid = Insc.InsertedEnrollementId;
                                                    }
                                                }
                                                else
                                                {
                                                    transaction.Rollback();
                                                    ctxDoc.Dispose();
                                                    throw new WebFaultException<string>(Internal.AAplicacaonaoconseguiuInseriroregistodanovainscricao, HttpStatusCode.ExpectationFailed);
                                                }
                                                #endregion
                                            }
                                        }
                                    }
                                    #endregion

                                    #region Inserir detalhes
                                    // Receipt details take the master's company as well as its
                                    // number and order. They are inserted with the fields the
                                    // other branch passes as null, including cde_cdeid.
                                    int Cnt = 0;
                                    foreach (var Detalhe in Master.spodocumentos_detalhe)
                                    {
                                        Cnt++;
                                        Detalhe.cde_numero = Master.cma_numero;
                                        Detalhe.cde_empid = Master.cma_empid;
                                        Detalhe.cde_nordem = Cnt;
                                        ObjectParameter CDE_ID = new ObjectParameter("CDE_ID", typeof(Guid));

                                        Detalhe.cde_desperc = Detalhe.cde_desperc == 0 && Detalhe.cde_descod == null ? null : Detalhe.cde_desperc;

                                        spoinscricoes oInscricao = null;
                                        if (oInscricao == null || oInscricao.ins_id != Detalhe.cde_insid)
                                        {
                                            oInscricao = ctxDoc.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                        }

                                        #region Inserir detalhe do master
                                        var spo_insertDocumentoDetalhe_Result = ctxDoc.spo_insertDocumentoDetalhe(Detalhe.cde_empid, Detalhe.cde_centro, Detalhe.cde_codtd, Detalhe.cde_numero, Detalhe.cde_nordem, Detalhe.cde_insid, Detalhe.cde_descricao, Detalhe.cde_descricao2, Detalhe.cde_quant, Detalhe.cde_punit, Detalhe.cde_descod, Detalhe.cde_desperc, Detalhe.cde_desfamcod, Detalhe.cde_desfamperc, Detalhe.cde_desprocod, Detalhe.cde_desproperc, Detalhe.cde_valordesconto, Detalhe.cde_desqtcod, Detalhe.cde_desqtperc, Detalhe.cde_valordescquant, Detalhe.cde_valormulta, Detalhe.cde_codti, Detalhe.cde_perciva, Detalhe.cde_obs, false, Detalhe.cde_estempid, Detalhe.cde_estcentro, Detalhe.cde_estcodtd, Detalhe.cde_estnumero, Detalhe.cde_cdeid, Detalhe.cde_nsessoes, Detalhe.cde_E13, Detalhe.cde_reserveidrp, CDE_ID).FirstOrDefault();

                                        Detalhe.cde_id = (Guid)spo_insertDocumentoDetalhe_Result.CDE_ID;
                                        #endregion

                                        // Reset so that the justification loop below queries the
                                        // enrollment again.
                                        oInscricao = null;

                                        #region Inserir Justificações
                                        foreach (var Justificacao in Detalhe.spodocumentos_justificacao)
                                        {
                                            if (oInscricao == null || oInscricao.ins_id != Detalhe.cde_insid)
                                            {
                                                oInscricao = ctxDoc.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                            }

                                            #region Tratamento do parametro de mensalidades inscrições

                                            if (oInscricao == null)
                                            {
                                                transaction.Rollback();
                                                ctxDoc.Dispose();
                                                throw new WebFaultException<string>(Internal.AAplicacaonaoconseguiuobterosdadosdaInscricaoaactualizar, HttpStatusCode.ExpectationFailed);
                                            }
                                            // PVP is the enrollment price × quantity. For
                                            // documents of type FA or ND, a payment taking the
                                            // paid amount beyond PVP is refused; for NC, the check
                                            // is reversed and refuses when PVP exceeds the paid
                                            // amount plus this detail. Example: PVP 100, already
                                            // paid 60 and a detail of 50 give 110, which is
                                            // refused for FA.
                                            decimal PVP = (oInscricao.ins_preco ?? 0) * (oInscricao.ins_quant ?? 0);
                                            if (oInscricao.ins_doccodtd.ToUpper().StartsWith("FA") || oInscricao.ins_doccodtd.ToUpper().StartsWith("ND"))
                                            {
                                                if (PVP < (oInscricao.ins_japago ?? 0) + (Detalhe.cde_punit * Detalhe.cde_quant + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0)))
                                                {
                                                    transaction.Rollback();
                                                    ctxDoc.Dispose();
                                                    throw new WebFaultException<string>(string.Format(Internal.OValorindicadoparaliquidacaododocumento_0_esuperioraovaloremdivida, Documentos.GetDocID(oInscricao.ins_doccentro, oInscricao.ins_docempid ?? 1, oInscricao.ins_doccodtd, oInscricao.ins_docnumero.Value)), HttpStatusCode.ExpectationFailed);
                                                }
                                            }
                                            else if (oInscricao.ins_doccodtd.ToUpper().StartsWith("NC"))
                                            {
                                                if (PVP > (oInscricao.ins_japago ?? 0) + (Detalhe.cde_punit * Detalhe.cde_quant + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0)))
                                                {
                                                    transaction.Rollback();
                                                    ctxDoc.Dispose();
                                                    throw new WebFaultException<string>(string.Format(Internal.OValorindicadoparaliquidacaododocumento_0_esuperioraovaloremdivida, Documentos.GetDocID(oInscricao.ins_doccentro, oInscricao.ins_docempid ?? 1, oInscricao.ins_doccodtd, oInscricao.ins_docnumero.Value)), HttpStatusCode.ExpectationFailed);
                                                }
                                            }



                                            // Each justification adds the full detail amount (unit
                                            // price × quantity plus both discounts) to ins_japago.
                                            oInscricao.ins_japago = (oInscricao.ins_japago ?? 0) + (Detalhe.cde_punit * Detalhe.cde_quant + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0));
                                            // The enrollment is marked paid only when price ×
                                            // quantity equals the paid amount exactly, and then
                                            // the last debit moves to its end date. Example: price
                                            // 25 and quantity 4 make 100, so payments totalling
                                            // 100 mark it paid, while 99.99 sets ins_pago to 0.
                                            oInscricao.ins_pago = (oInscricao.ins_preco * oInscricao.ins_quant) == oInscricao.ins_japago ? (short)1 : (short)0;
                                            oInscricao.ins_dataultdeb = (oInscricao.ins_pago ?? -1) == 1 ? oInscricao.ins_termino : oInscricao.ins_dataultdeb;
                                            oInscricao.ins_npagam = (oInscricao.ins_npagam ?? 0) + 1;

                                            #endregion

                                            #region Inserir Justificação
                                            Justificacao.jus_cdeid = spo_insertDocumentoDetalhe_Result.CDE_ID;
                                            Justificacao.jus_desperc = Justificacao.jus_desperc == 0 && Justificacao.jus_descod == null ? null : Justificacao.jus_desperc;

                                            ObjectParameter JUS_ID = new ObjectParameter("JUS_ID", typeof(Guid));

                                            var spo_insertDocumentoDetalheJustificacao_Result =
                                            ctxDoc.spo_insertDocumentoDetalheJustificacao
                                            (Justificacao.jus_cdeid,
                                             Justificacao.jus_dtinicio, Justificacao.jus_dttermino, Justificacao.jus_anomes,
                                             Justificacao.jus_anomesdif, Justificacao.jus_quant, Justificacao.jus_punit,
                                             Justificacao.jus_descod, Justificacao.jus_desperc, Justificacao.jus_desfamcod,
                                             Justificacao.jus_desfamperc, Justificacao.jus_desprocod, Justificacao.jus_desproperc,
                                             Justificacao.jus_valordesconto, Justificacao.jus_desqtcod, Justificacao.jus_desqtperc, Justificacao.jus_valordescquant,
                                             Justificacao.jus_valormulta, Justificacao.jus_codti, Justificacao.jus_perciva, oInscricao != null && oInscricao.spotaxas != null ? oInscricao.spotaxas.tax_unidmed : null, Detalhe.cde_insid, Detalhe.cde_codtd, JUS_ID).FirstOrDefault();
                                            Justificacao.jus_id = (Guid)spo_insertDocumentoDetalheJustificacao_Result.JUS_ID;
                                            #endregion
                                        }

                                        #endregion

                                        #region Marcar Horários como faturados na Respectiva Aplicação Satélite
                                        // Same booking update as in the other branch, reading
                                        // oInscricao as the justification loop left it.
                                        if (oInscricao.spotaxas != null && oInscricao.spotaxas.tax_unidut != null &&
                                            (Tax_UnidUt)Enum.Parse(typeof(Tax_UnidUt), oInscricao.spotaxas.tax_unidut) == Tax_UnidUt.AD)
                                        {
                                            DateTime? DataInicio = Detalhe.spodocumentos_justificacao.Min(p => p.jus_dtinicio);
                                            DateTime? DataFim = Detalhe.spodocumentos_justificacao.Max(p => p.jus_dttermino);

                                            if (ctxDoc.spo_MAR_updateMarcacaoRecintos(null, null, oInscricao.ins_id, 6, null, null, null, null, DataInicio, DataFim, null, null, null, null, Detalhe.cde_id, Detalhe.cde_centro, Detalhe.cde_codtd, Detalhe.cde_empid, Detalhe.cde_numero, null, UserId).ToList()[0].RESULT != 1)
                                            {
                                                transaction.Rollback();
                                                ctxDoc.Dispose();
                                                throw new WebFaultException<string>(string.Format(Internal.Aaplicacaonaoconseguiumarcaroshorarioscomofacturados, Master.cma_nome, Detalhe.cde_descricao), HttpStatusCode.ExpectationFailed);
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion

                                    #region Insere Meios de Pagamento
                                    // Receipts insert every payment line, whatever the type code.
                                    foreach (var MPAG in Master.spodocumentos_mpag)
                                    {
                                        MPAG.mpag_numero = Master.cma_numero;
                                        MPAG.mpag_sigla = MPAG.mpag_sigla ?? ctxDoc.spomeiospagamento.Where(P => P.mp_id == MPAG.mpag_mpid).FirstOrDefault().mp_sigla;

                                        ObjectParameter mPAG_ID = new ObjectParameter("mPAG_ID", typeof(Guid));
                                        ctxDoc.spo_insertDocumentoMPagamento(
                                            UserId,
                                            MPAG.mpag_empid, MPAG.mpag_centro, MPAG.mpag_codtd,
                                            MPAG.mpag_numero, MPAG.mpag_mpid,
                                            MPAG.mpag_sigla, MPAG.mpag_valor,
                                            MPAG.mpag_mpnumero, MPAG.mpag_entidade,
                                            null, MPAG.mpag_data, mPAG_ID);
                                        MPAG.mpag_id = new Guid(mPAG_ID.Value.ToString());
                                    }
                                    #endregion

                                    #region TData
                                    // Same document-type update as in the other branch, run for
                                    // receipts.
                                    var tDoc = ctxDoc.spotdocumentos.Where(t => t.tdo_empid == Master.cma_empid
                                                               && t.tdo_deleg == Master.cma_centro && t.tdo_codtd == Master.cma_codtd).FirstOrDefault();
                                    try { ctxDoc.Entry(tDoc).State = EntityState.Detached; } catch (Exception) { }
                                    Master.spotdocumentos = tDoc;
                                    ctxDoc.spo_updateTDocumento(Master.cma_empid,
                                                                                           Master.cma_centro, Master.cma_codtd,
                                                                                           tDoc.tdo_descricao, Master.cma_numero,
                                                                                           tDoc.tdo_natureza, tDoc.tdo_ncopias,
                                                                                           tDoc.tdo_destino, tDoc.tdo_cntclassificar,
                                                                                           tDoc.tdo_cntcodigo, Master.cma_cripta, Master.cma_dataemi, UserId);
                                    #endregion
                                }

                                #endregion
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure while inserting rolls back the whole issue and disposes
                            // the context before rethrowing.
                            transaction.Rollback();
                            ctxDoc.Dispose();
                            throw;
                        }

                        // Tracked changes on ctxDoc (enrollment counters, individual states,
                        // renewal flags and suspension values) are written before the commit, so
                        // they join the same transaction.
                        ctxDoc.SaveChanges();
                        Documentos.GetDocID(LstMasters[0].cma_centro, LstMasters[0].cma_empid, LstMasters[0].cma_codtd, LstMasters[0].cma_numero);
                        // After the commit the documents are final; the fine regularisation below
                        // runs outside the transaction.
                        transaction.Commit();

                        #region Regularizar Multas Aplicadas
                        // Each queued enrollment is regularised on its own, with failures ignored,
                        // so a problem here cannot undo the issued documents. An id queued several
                        // times is processed once per occurrence.
                        foreach (var Curr in LstMultasRegularizar)
                        {
                            if (Curr != null)
                            {
                                try
                                {
                                    ctxDoc.spo_updateDividasInscricoes(Curr, null, null, null, null, null, null, true, false);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        #endregion
                    }
                }
                #endregion
                IndividualInInvoiceProcess = false;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
