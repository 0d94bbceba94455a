/*
 * Issues one or more settlement documents for the debts selected on screen and records how they
 * are paid. First it checks the payment lines against the selected total, turning any change due
 * into a negative change line. It then builds the documents with
 * CreateDocumentStructureFromDebtsList, spreads a cloned copy of the payments across them, and
 * cross-checks VAT, discount, penalty and total figures within one cent. Finally, inside a single
 * transaction on a fresh context, it numbers, inserts and signs each document and updates the
 * linked inscriptions, members, points, bookings and series. Every failure fills the ref message
 * fields or RegisteredException and returns; issueSuccess becomes true only after the commit.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using SqlConnection = Npgsql.NpgsqlConnection; using SqlCommand = Npgsql.NpgsqlCommand;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        #region doEntityInvoiceIssue

        /// <summary>
        /// Entry point for issuing a document from the debt list. Outcomes come back through the
        /// ref parameters, not a return value. MessageType, WindowTitle, MessageTitle,
        /// MessageToPresent and MessageDetails describe a rejection, and RegisteredException holds
        /// an unexpected error. issueSuccess is set only after the commit, and LstMasters receives
        /// the built documents. The ctx parameter is only used to check that the change payment
        /// type exists; all writes go through a separate context created later. PaymentWaysList may
        /// gain a change entry, and DividasList entries get new ids and flags as inscriptions are
        /// created.
        /// </summary>
        public static void doEntityInvoiceIssue(System.Guid userInvoice, bool EntityInInvoiceProcess, ref string MessageType, ref string WindowTitle, ref string MessageTitle, ref string MessageToPresent, ref string MessageDetails, ref Exception RegisteredException,
                                                List<PaymentData> PaymentWaysList, string change, string changeValue,
                                                List<Spo_selectDividasEntidade> DividasList, string BillingCenter, spo_selectEntidade_Result CurrentEntity,
                                                List<spomeiospagamento> PossiblePW, Configuration oConf200, Seller Vendor, Guid UserId, string ESportGlobalConnectionString,
                                                ref bool CarregouUL, ref List<spodocumentos_master> LstMasters, ref ESDataModel ctx,
                                                bool PararAbatimentos, ref bool issueSuccess,
                                                out List<Spo_selectDividasEntidade> oLstCorrecoesAbatimentos)
        {
            // Multiplier used to flip the sign of justification discounts that share the sign of
            // their unit price, so stored discounts run opposite to the price. For example, a unit
            // price of 10 with a discount of 1 is stored with a discount of -1.
            int SinalRegistoMovimento = -1;
            // Threshold used in the continuity rule for C-unit taxes. A justification covering at
            // least one whole period (jus_quant of 1 or more) may advance the last debited date.
            int SinalQuantidade = 1;
            // The out parameter must be assigned on every path, including the early returns below.
            // It is therefore set to null before any check can leave the method.
            oLstCorrecoesAbatimentos = null;

            // Guard against re-entry. When the flag already says an issue is in progress, the
            // method leaves at once without setting any message or exception, so the caller sees
            // nothing happen.
            if (!EntityInInvoiceProcess)
            {
                EntityInInvoiceProcess = true;
            }
            else
            {
                return;
            }

            // Any exception not handled inside is caught at the end and stored in
            // RegisteredException. The method never throws to its caller, including the rethrow
            // from the document-structure step below.
            try
            {
                #region ***** Validação da emissão - Confirmar se o montante dos MP é suficiente *****

                // The change text holds the shortfall label when the payments do not reach the
                // total. The value text is a number followed by the currency symbol. Issuing is
                // refused unless that shortfall reads exactly "0" plus the symbol, so a text such
                // as "0,00" plus the symbol does not count as zero.
                if (change.Contains(Internal.FALTA) && changeValue != 0 + Internal.CurrencySymbol)
                {
                    // "USER" marks rejections the operator can fix by changing amounts or the
                    // selection. "SYSTEM" marks configuration or consistency failures.
                    MessageType = "USER";
                    WindowTitle = Internal.MontanteInsuficiente;
                    MessageTitle = Internal.MontanteInsuficiente;
                    MessageToPresent = Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao;

                    return;
                }

                #endregion ***** Validação da emissão - Confirmar se o montante dos MP é suficiente *****

                #region Calcular O Valor a Acertar

                // T_ILIQUIDO collects what the customer actually pays, net of change. altCambio_VL
                // holds the change amount parsed from the screen text.
                decimal T_ILIQUIDO = 0;
                decimal altCambio_VL = 0;

                // Sums only payment lines that have a non-zero value and a description, and skips
                // any existing change line. This keeps a change entry left over from a previous
                // attempt from being counted as money received.
                foreach (PaymentData PW in PaymentWaysList)
                {
                    if (PW.P_Value != 0 && !string.IsNullOrWhiteSpace(PW.P_Description) && PW.P_ID != (int)PaymentType.TROCO)
                    {
                        T_ILIQUIDO += PW.P_Value;
                    }
                }

                if (change.Contains(Internal.TROCO_))
                {
                    // Takes the text before the currency symbol and converts it with the current
                    // culture. For example, "7,50" followed by the symbol becomes 7.50 under a
                    // culture that uses a comma as the decimal separator. The conversion throws if
                    // the symbol is missing, and the outer catch stores that exception.
                    altCambio_VL = Convert.ToDecimal(changeValue.Substring(0, changeValue.IndexOf(Internal.CurrencySymbol)));
                }

                #endregion Calcular O Valor a Acertar

                #region Troco

                // Change is recorded as a payment line of the change type, so that type must be
                // configured in the payment methods table read through ctx. Without it the issue
                // stops with a configuration message.
                if (altCambio_VL != 0)
                {
                    if (ctx.spomeiospagamento.Where(m => m.mp_id == (int)PaymentType.TROCO).FirstOrDefault() == null)
                    {
                        MessageType = "SYSTEM";
                        WindowTitle = Internal.Emitir;
                        MessageTitle = Internal.NaoepossivelemitiroDocumento + "!";
                        MessageToPresent = Internal.OsMeiosDePagamentopossiveisnaoestaocorrectamenteconfigurados_poisnaoexisteconfiguradaaopcao_TROCO_;

                        return;
                    }

                    // Reuses an existing change line if one is present, so repeated attempts do
                    // not add a second change line. Otherwise a new line is appended with index
                    // equal to the current count, today's date and a zero value.
                    var altCambio_autoCreatedPaymentWay = PaymentWaysList.Where(T => T.P_ID == (int)PaymentType.TROCO).FirstOrDefault();
                    if (altCambio_autoCreatedPaymentWay == null)
                    {
                        altCambio_autoCreatedPaymentWay = new PaymentData();
                        altCambio_autoCreatedPaymentWay.P_ID = (int)PaymentType.TROCO;
                        altCambio_autoCreatedPaymentWay.P_Index = PaymentWaysList.Count;
                        altCambio_autoCreatedPaymentWay.P_Value = 0;
                        altCambio_autoCreatedPaymentWay.P_Date = DateTime.Today;
                        // When the only payment line has P_ID 22, its P_Number is copied onto the
                        // new change line. The shown code does not otherwise use P_ID 22.
                        if (PaymentWaysList != null && PaymentWaysList.Count == 1 && PaymentWaysList.FirstOrDefault().P_ID == 22)
                        {
                            altCambio_autoCreatedPaymentWay.P_Number = PaymentWaysList.First().P_Number;
                        }
                        PaymentWaysList.Add(altCambio_autoCreatedPaymentWay);
                    }

                    // The change line carries the change as a negative amount. Later allocation
                    // then nets it against the surplus left by the other payment lines on the last
                    // document.
                    altCambio_autoCreatedPaymentWay.P_Value = altCambio_VL * -1;
                }

                // Converts the amount tendered into the amount actually settled. For example,
                // 50.00 paid in cash against a total of 42.50, with change of 7.50, leaves
                // T_ILIQUIDO at 42.50.
                T_ILIQUIDO -= altCambio_VL;

                #endregion Troco

                #region ***** Validação da emissão - Verificar se existem Items selecionados *****

                //Validar selecção mínima
                //Sequência lógica: primeiro verificar o Iliquido e IVAs
                //                => posteriormente seguir para a verificação dos MP
                decimal TotalApagar = 0;
                // TemDados means at least one level-2 debt line is marked for billing. Level-2
                // lines are the billable debt rows; the whole total computation below only looks
                // at them.
                bool TemDados = false;

                TemDados = DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL);

                // Builds the list of payer ids: distinct individual ids followed by distinct
                // entity ids. The loop below computes the total for each payer separately and adds
                // them together.
                var indtxpidList = DividasList.Where(d => d.Data.ins_indid != null)
                                              .Select(d => d.Data.ins_indid).Distinct().ToList();
                indtxpidList.AddRange(DividasList.Where(d => d.Data.ins_entid != null)
                                              .Select(d => d.Data.ins_entid).Distinct().ToList());

                foreach (var IndEntID in indtxpidList)
                {
                    // First part of the total, for lines whose BillValue matches quantity times
                    // discounted unit price within one cent (quantity defaults to 1 when null). Q
                    // and R units are left for the later loop. Lines are grouped by individual,
                    // tax, inscription and type, and each group sum is rounded to 2 places away
                    // from zero. For example, quantity 3 at 3.335 gives 10.005, which rounds to
                    // 10.01.
                    TotalApagar +=
                        (from a in (from D in DividasList.ToList()
                                    where D.HierarchyLevel == 2 && D.BILL
                                    && (Math.Abs(D.BillValue - (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * D.Data.UNITARIOCOMDESCONTO.Value) <= 0.01M)
                                    && (!Tax_UnidMed.Q.ToString().Equals(D.Data.tax_unidmed))
                                    && (!Tax_UnidMed.R.ToString().Equals(D.Data.tax_unidmed))
                                    && (
                                        ((D.Data.ins_indid != null) && (D.Data.ins_indid == IndEntID))
                                        || ((D.Data.ins_entid != null) && (D.Data.ins_entid == IndEntID))
                                       )
                                    select D
                                   )
                         group a by new { a.Data.ins_indid, a.Data.ins_txpid, a.Data.ins_id, a.Data.ins_tipo } into dest
                         select new
                         {
                             // Uses the computed product rather than BillValue. Small differences
                             // within the tolerance therefore come from the price, and rounding
                             // happens once per group rather than once per line.
                             TOTALAPURADO = dest.Sum(D => (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * (decimal)D.Data.UNITARIOCOMDESCONTO.Value)
                         }
                        ).Sum(a => System.Math.Round(a.TOTALAPURADO, 2, MidpointRounding.AwayFromZero));

                    #region Arredondar 5 cêntimos

                    // Second part, for lines where the operator's BillValue differs from the
                    // computed product by more than one cent, such as a partial payment of 9.00 on
                    // a 10.00 debt. These lines contribute their BillValue as entered, grouped the
                    // same way.
                    TotalApagar +=
                      (from a in (from D in DividasList.ToList()
                                  where D.HierarchyLevel == 2 && D.BILL
                                  && (Math.Abs(D.BillValue - (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * D.Data.UNITARIOCOMDESCONTO.Value) > 0.01M)
                                  && (!Tax_UnidMed.Q.ToString().Equals(D.Data.tax_unidmed))
                                  && (!Tax_UnidMed.R.ToString().Equals(D.Data.tax_unidmed))
                                  && (
                                            ((D.Data.ins_indid != null) && (D.Data.ins_indid == IndEntID))
                                            || ((D.Data.ins_entid != null) && (D.Data.ins_entid == IndEntID))
                                     )
                                  select D
                                 )
                       group a by new { a.Data.ins_indid, a.Data.ins_txpid, a.Data.ins_id, a.Data.ins_tipo } into dest
                       select new
                       {
                           TOTALAPURADO = dest.Sum(D => D.BillValue)
                       }
                      ).Sum(a => a.TOTALAPURADO);

                    // Rounding after each payer keeps the running total at 2 decimal places. Each
                    // payer's share is rounded away from zero at the midpoint before the next
                    // payer is added.
                    TotalApagar = System.Math.Round(TotalApagar, 2, MidpointRounding.AwayFromZero);

                    #endregion Arredondar 5 cêntimos
                }

                // Q and R unit lines are totalled per inscription id instead of per payer, using
                // the same two rules: computed product when within one cent, otherwise BillValue.
                // A null ins_id on such a line would make the Value conversion throw.
                foreach (var IDInsc in DividasList.Where(a => a.HierarchyLevel == 2 && a.BILL
                                                                && ((Tax_UnidMed.Q.ToString().Equals(a.Data.tax_unidmed))
                                                                    || Tax_UnidMed.R.ToString().Equals(a.Data.tax_unidmed)))
                                                  .Select(a => a.Data.ins_id).Distinct().Select(a => a.Value))
                {
                    // No per-group rounding here: the lines of one inscription are summed directly
                    // and the whole total is rounded once afterwards.
                    TotalApagar += DividasList.Where(a => a.HierarchyLevel == 2 && a.BILL
                                                        && Math.Abs(a.BillValue - (decimal)(a.Data.QUANTIDADEDIVIDA ?? 1d) * a.Data.UNITARIOCOMDESCONTO.Value) <= 0.01M
                                                        && a.Data.ins_id == IDInsc)
                                              .ToList()
                                              .Sum(D => (decimal)(D.Data.QUANTIDADEDIVIDA ?? 1) * D.Data.UNITARIOCOMDESCONTO.Value);

                    #region Arredondar 5 cêntimos

                    TotalApagar += DividasList.Where(a => a.HierarchyLevel == 2 && a.BILL
                                                        && Math.Abs(a.BillValue - (decimal)(a.Data.QUANTIDADEDIVIDA ?? 1d) * a.Data.UNITARIOCOMDESCONTO.Value) > 0.01M
                                                        && a.Data.ins_id == IDInsc)
                                              .ToList()
                                              .GroupBy(a => new { a.Data.ins_indid, a.Data.ins_txpid, a.Data.ins_id, a.Data.ins_tipo })
                                              .Select(dest => new
                                              {
                                                  TOTALAPURADO = dest.Sum(D => D.BillValue)
                                              })
                                              .Sum(a => a.TOTALAPURADO);

                    TotalApagar = System.Math.Round(TotalApagar, 2, MidpointRounding.AwayFromZero);

                    #endregion Arredondar 5 cêntimos
                }

                // Final rounding of the total shown to the user. It is later compared with
                // T_ILIQUIDO and with the sum of the built documents.
                TotalApagar = System.Math.Round(TotalApagar, 2, MidpointRounding.AwayFromZero);

                // This check comes after the totals are computed but before any document is built.
                // Selecting nothing returns with a user message and leaves LstMasters unchanged.
                if (!TemDados)
                {
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento + "!";
                    MessageToPresent = Internal.Naoforamindicadositemsparacobranca + "!";

                    return;
                }

                // A negative total, for example credits outweighing charges, is allowed only if at
                // least one selected line has a positive value. A selection made up only of
                // credits or zero lines is refused.
                if (TotalApagar < 0)
                {
                    //retirar os negativos, caso existam items facturáveis.
                    if (DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL && D.BillValue > 0))
                    {
                    }
                    else
                    {
                        MessageType = "USER";
                        WindowTitle = Internal.Emitir;
                        MessageTitle = Internal.NaoepossivelemitiroDocumento;
                        MessageToPresent = Internal.OvalordoDocumentonaopodesernegativo;
                        MessageDetails = null;

                        return;
                    }
                }

                // Não foi seleccionada nenhuma dívida sensível!!!
                if (DividasList.Any(D => D.HierarchyLevel == 2 && D.BILL && D.BillValue != 0))
                {
                }
                else
                {
                    // Reached when no selected level-2 line has a non-zero BillValue. Issuing a
                    // document built only from zero-value parcels is refused.
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.Naofoiseleccionadanenhumaparcelacomvalor;
                    MessageDetails = Internal.Naoepossivelemitirdocumentossemquenenhumadasparcelasqueoconstituemtenhavalor;

                    return;
                }

                // Payments and total must agree to the cent. A difference of up to 0.01 is
                // tolerated. No payment at all is accepted when the total is negative, since
                // nothing is collected in that case.
                if (T_ILIQUIDO != TotalApagar)
                {
                    // The single bar is a non-short-circuit OR; both sides are plain comparisons,
                    // so the result is the same as with a double bar.
                    if ((T_ILIQUIDO == 0 && TotalApagar < 0) |
                        (Math.Abs(T_ILIQUIDO - TotalApagar) <= 0.01M))
                    {
                    }
                    else
                    {
                        MessageType = "USER";
                        WindowTitle = Internal.MontanteInsuficiente;
                        MessageTitle = Internal.MontanteInsuficiente + "!";
                        MessageToPresent = Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao;
                    }
                }

                // Payments are allocated from clones, so the amounts used up while filling
                // documents do not change the caller's PaymentWaysList. The clones are consumed in
                // list order.
                List<PaymentData> PaymentWaysListType = new List<PaymentData>();

                foreach (PaymentData payment in PaymentWaysList)
                {
                    PaymentWaysListType.Add(payment.Clone());
                }

                try
                {
                    // Builds the document masters, with their details, justifications and VAT
                    // rows, from the selected debts. "VD" is passed as the document code and
                    // PararAbatimentos controls the credit-offset limit. Any offset corrections
                    // come back in oLstCorrecoesAbatimentos.
                    LstMasters = CreateDocumentStructureFromDebtsList(DividasList,
                                                                        BillingCenter,
                                                                        "VD",
                                                                        userInvoice,
                                                                        CurrentEntity,
                                                                        PararAbatimentos,
                                                                        out oLstCorrecoesAbatimentos);
                }
                catch (Exception exp)
                {
                    // The builder signals blocked companies by throwing an exception with a known
                    // message. Only that exact message becomes a user rejection; any other
                    // exception goes to the outer catch.
                    if (exp.Message == Internal.FaturacaoDeItemsAssociadosAEmpresasBloqueadas)
                    {
                        MessageType = "USER";
                        WindowTitle = Internal.Emitir;
                        MessageTitle = Internal.NaoepossivelemitiroDocumento;
                        MessageToPresent = Internal.Algunsdositemsindicadosparacobrancaestaoassociadosaempresasbloqueadas___;
                        MessageDetails = null;

                        return;
                    }
                    else
                    {
                        throw exp;
                    }
                }

                // When offsets must be stopped and the builder reported corrections, the charge
                // cannot be completed under the offset limitation. The issue is refused before any
                // payment is allocated.
                if (PararAbatimentos && oLstCorrecoesAbatimentos != null)
                {
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.AcobrancanaopodeserconcretizadadevidoaslimitacoesimpostaspeloDespachoN8632_2014doMinisteriodasFinancas;
                    MessageDetails = null;

                    return;
                }

                // Splitting the selection by company can leave one document with a negative net
                // (net plus discount, rounded) or a negative total. Such a document is refused and
                // the operator is asked to untick the offsets that cause it.
                if (LstMasters.Any(M => Math.Round((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0), 2, MidpointRounding.AwayFromZero) < 0 || (M.cma_total ?? 0) < 0))
                {
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.Algunsdosvaloresassinaladossaofacturadosemnomedeoutraempresa + "<br />" + Internal.Aseparacaodosvaloresacobrarporempresaresultarianaemissaodeumdocumentodeliquidacaodevalornegativosituacaoquenaoepermitida + "<br /><br />" + Internal.Pararealizaracobrancadeveradesmarcarosabatimentosqueoriginamestasituacao;
                    MessageDetails = null;

                    return;
                }

                #region Ajustar o valor dos MPs num ultimo momento - remover os valores anteriores, se já existirem + remoção dos que acabaram por ir a zero

                // Fills each document with payment lines until their sum reaches the document net
                // plus its rounded discount. For example, with documents needing 30 and 20 and
                // payments of 25 cash and 30 card: the first gets cash 25 and card 5, and the
                // second gets card 20.
                foreach (spodocumentos_master Master in LstMasters)
                {
                    // The amount due is net plus discount, and discounts are stored as negative
                    // values. When cma_iliquido is null, the lifted comparison is false and no
                    // payment is allocated to that document.
                    while (Master.spodocumentos_mpag == null || Master.spodocumentos_mpag.Sum(M => M.mpag_valor) < Master.cma_iliquido + Math.Round((Master.cma_desconto ?? 0), 2, MidpointRounding.AwayFromZero))
                    {
                        // Takes the first clone that still has a positive value. Change lines are
                        // negative, so they are never used here. If none is left while a document
                        // is still short, the money entered does not cover the documents.
                        PaymentData PW = PaymentWaysListType.Where(P => P.P_Value > 0).FirstOrDefault();
                        if (PW == null)
                        {
                            MessageType = "USER";
                            WindowTitle = Internal.MontanteInsuficiente;
                            MessageTitle = Internal.MontanteInsuficiente + "!";
                            MessageToPresent = Internal.OvalordosMeiosdePagamentoindicadosnaoesuficienteparaliquidarosItemsindicados + ". <br />" + Internal.Porfavorverifiqueseindicoucorrectamenteosmontantesrecebidosouseseleccionouitemsamaisparaliquidacao;

                            return;
                        }

                        // A document keeps one payment line per payment type. A second allocation
                        // from the same type adds to the existing line instead of creating a new
                        // one.
                        spodocumentos_mpag MP = Master.spodocumentos_mpag.Where(p => p.mpag_mpid == PW.P_ID).FirstOrDefault();

                        if (MP == null)
                        {
                            // New payment line copying the document's company, centre and type,
                            // plus the payment's id, number, date and bank entity. The short code
                            // comes from PossiblePW and stays null if the type is not listed
                            // there; it is looked up again before insertion.
                            MP = new spodocumentos_mpag();
                            MP.mpag_empid = Master.cma_empid;
                            MP.mpag_centro = Master.cma_centro;
                            MP.mpag_codtd = Master.cma_codtd;
                            MP.mpag_dtinsert = DateTime.Now;
                            MP.mpag_dtmodified = DateTime.Now;
                            MP.mpag_id = System.Guid.NewGuid();
                            MP.mpag_mpid = PW.P_ID;
                            MP.mpag_mpnumero = PW.P_Number;
                            MP.mpag_data = PW.P_Date;
                            MP.mpag_entidade = PW.P_Entidade;
                            MP.mpag_valor = 0;
                            MP.mpag_sigla = PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault() != null ? PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault().mp_sigla : null;

                            Master.spodocumentos_mpag.Add(MP);

                            //Corrigir valores do Documento - maior que liquidação
                            var restaPagar = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0)) - Master.spodocumentos_mpag.Sum(M => M.mpag_valor);
                            if (restaPagar <= PW.P_Value)
                            {
                                restaPagar = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0)) - Master.spodocumentos_mpag.Sum(M => M.mpag_valor);
                                decimal valorLiquidacao = restaPagar ?? 0;
                                MP.mpag_valor += valorLiquidacao;
                                PW.P_Value -= valorLiquidacao;
                            }
                            else
                            {
                                MP.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                        }
                        else
                        {
                            // Same allocation rule for a payment line the document already has.
                            // The loop condition then checks again whether the document is
                            // covered.
                            var restaPagar = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0)) - Master.spodocumentos_mpag.Sum(M => M.mpag_valor);

                            if (restaPagar <= PW.P_Value)
                            {
                                restaPagar = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0)) - Master.spodocumentos_mpag.Sum(M => M.mpag_valor);
                                decimal valorLiquidacao = restaPagar ?? 0;
                                MP.mpag_valor += valorLiquidacao;
                                PW.P_Value -= valorLiquidacao;
                            }
                            else
                            {
                                MP.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                        }
                    }

                    // Only the last document takes leftovers: whatever remains on any clone,
                    // positive surplus or the negative change line. In this way change is netted
                    // within that document's payments.
                    if (LstMasters.IndexOf(Master) == LstMasters.Count - 1)
                    {
                        var restaPagar = ((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0)) - Master.spodocumentos_mpag.Sum(M => M.mpag_valor);
                        // Leftovers are skipped when the last document is exactly covered and the
                        // remaining clone values add up to zero or less. For example, 5 left on a
                        // card and a change line of -5 net to 0 and are skipped.
                        if ((restaPagar ?? 0) == 0 && PaymentWaysListType.Sum(P => P.P_Value) <= 0)
                        {
                            continue;
                        }

                        //Left overs from payments
                        while (PaymentWaysListType.Any(P => P.P_Value != 0))
                        {
                            // Moves each remaining non-zero clone, including the negative change
                            // line, into the last document, adding it to the line of the same type
                            // or to a new one. Each clone is set to zero, so the loop ends.
                            PaymentData PW = PaymentWaysListType.Where(P => P.P_Value != 0).FirstOrDefault();

                            var MP = Master.spodocumentos_mpag.Where(p => p.mpag_mpid == PW.P_ID).FirstOrDefault();

                            if (MP == null)
                            {
                                MP = new spodocumentos_mpag();
                                MP.mpag_empid = Master.cma_empid;
                                MP.mpag_centro = Master.cma_centro;
                                MP.mpag_codtd = Master.cma_codtd;
                                MP.mpag_dtinsert = DateTime.Now;
                                MP.mpag_dtmodified = DateTime.Now;
                                MP.mpag_id = System.Guid.NewGuid();
                                MP.mpag_mpid = PW.P_ID;
                                MP.mpag_mpnumero = PW.P_Number;
                                MP.mpag_data = PW.P_Date;
                                MP.mpag_entidade = PW.P_Entidade;
                                MP.mpag_valor = 0;
                                MP.mpag_sigla = PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault() != null ? PossiblePW.Where(P => P.mp_id == PW.P_ID).FirstOrDefault().mp_sigla : null;

                                Master.spodocumentos_mpag.Add(MP);
                                MP.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                            else
                            {
                                MP.mpag_valor += PW.P_Value;
                                PW.P_Value = 0;
                            }
                        }
                    }
                }

                #endregion Ajustar o valor dos MPs num ultimo momento - remover os valores anteriores, se já existirem + remoção dos que acabaram por ir a zero

                // Running totals over all documents of net and discount. They are compared at the
                // end with the on-screen total, TotalApagar.
                decimal T_Iliquido_TMP = 0;
                decimal T_Desconto_TMP = 0;

                foreach (spodocumentos_master Master in LstMasters)
                {
                    #region Necessário para o caso em que, por ex.: 0.02 de diferença no IVA do Documento

                    T_Iliquido_TMP += Master.cma_iliquido ?? 0;
                    T_Desconto_TMP += Master.cma_desconto ?? 0;

                    // VAT amounts of the document's VAT rows, bucketed by the tax code. A code is
                    // tested for ISE, RED, INT, NOR and OUT in that order and the first match
                    // wins; a code matching none is not counted.
                    decimal IVAIS = 0, IVARED = 0, IVAINT = 0, IVANOR = 0, IVAOUT = 0;

                    foreach (spodocumentos_iva IVA in Master.spodocumentos_iva)
                    {
                        if (IVA.diva_codtaxa.ToUpper().Contains("ISE"))
                        {
                            IVAIS += IVA.diva_valoriva ?? 0;
                        }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("RED"))
                        {
                            IVARED += IVA.diva_valoriva ?? 0;
                        }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("INT"))
                        {
                            IVAINT += IVA.diva_valoriva ?? 0;
                        }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("NOR"))
                        {
                            IVANOR += IVA.diva_valoriva ?? 0;
                        }
                        else if (IVA.diva_codtaxa.ToUpper().Contains("OUT"))
                        {
                            IVAOUT += IVA.diva_valoriva ?? 0;
                        }
                    }

                    //Confirmar se os valores de IVA no documento são iguais ao que está a ser gravado na tabela de detalhe do IVA
                    if (Master.cma_ivaisento == IVAIS &&
                        Master.cma_ivareduzido == IVARED &&
                        Master.cma_ivaintermedio == IVAINT &&
                        Master.cma_ivanormal == IVANOR &&
                        Master.cma_ivaoutros == IVAOUT)
                    { }
                    else
                    {
                        // Each bucket must equal the document's matching VAT header field exactly,
                        // with no tolerance. A null header field does not equal the zero total of
                        // an empty bucket.
                        MessageType = "SYSTEM";
                        WindowTitle = Internal.OcorreuumErrodeSistema;
                        MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                        MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdastaxasdeIVAapuradasparaodocumentoeosregistosainserirnatabeladeIVA;
                        MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                        return;
                    }

                    // Sums the allocated payment lines of the document. Null values count as zero.
                    decimal iSum = 0;
                    foreach (spodocumentos_mpag MP in Master.spodocumentos_mpag)
                    {
                        iSum += MP.mpag_valor ?? 0;
                    }

                    if (Math.Round(iSum, 2) != Math.Round((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0), 2))
                    {
                        // v is payments minus net plus discount, each rounded to 2 places. A gap
                        // beyond one cent is a system error. A gap of exactly one cent is absorbed
                        // into the discount, and only when the document already has a discount.
                        decimal v = Math.Round(iSum, 2) - Math.Round((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0), 2);

                        if (v < -0.01M || v > 0.01M)
                        {
                            MessageType = "SYSTEM";
                            WindowTitle = Internal.OcorreuumErrodeSistema;
                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                            MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosMeiosdePagamentoindicadoseovalordoDocumento;
                            MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                            return;
                        }
                        else if ((Master.cma_desconto ?? 0) != 0)
                        {
                            // The cent is added to the document discount, to the last detail line
                            // with a discount and to that line's last justification with a
                            // discount, so the three levels stay equal. For example, a discount of
                            // -2.00 with v of -0.01 becomes -2.01.
                            Master.cma_desconto += v;
                            Master.spodocumentos_detalhe.Where(c => (c.cde_valordesconto ?? 0) != 0).ToList().Last().cde_valordesconto += v;
                            Master.spodocumentos_detalhe.Where(c => (c.cde_valordesconto ?? 0) != 0).ToList().Last().spodocumentos_justificacao.Where(j => (j.jus_valordesconto ?? 0) != 0).ToList().Last().jus_valordesconto += v;
                            // The running discount total receives the same cent, so the final
                            // comparison with TotalApagar sees the adjusted figure.
                            T_Desconto_TMP += v;
                        }
                    }

                    #endregion Necessário para o caso em que, por ex.: 0.02 de diferença no IVA do Documento

                    #region Calcular os Totais para Validação

                    // Recomputes the document net from its detail lines. Each line adds price
                    // times quantity plus discount, quantity discount and penalty, rounded to 2
                    // places.
                    decimal T_Iliquido = 0;

                    foreach (spodocumentos_detalhe Detalhe in Master.spodocumentos_detalhe)
                    {
                        //Calcular Linhas Detalhe
                        T_Iliquido += System.Math.Round(Detalhe.cde_punit.Value * Detalhe.cde_quant.Value + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0) + (Detalhe.cde_valormulta ?? 0), 2, MidpointRounding.AwayFromZero);

                        //Calcular Totais Justificação
                        decimal jSum = 0;
                        // Per detail, the justification totals for price, discount, quantity
                        // discount and penalty. Each is compared with the detail's own field
                        // below.
                        decimal T_DESCONTOS = 0;
                        decimal T_DESCONTOSQUANT = 0;
                        decimal T_MULTAS = 0;
                        foreach (spodocumentos_justificacao Justificacao in Detalhe.spodocumentos_justificacao)
                        {
                            // Looks up the type of the debt behind this detail. A missing debt
                            // makes FirstOrDefault return null, the property access throws and the
                            // empty catch leaves the type empty. Both branches below compute the
                            // same product with the quantity rounded to 4 places.
                            string UnidMed = "";
                            try { UnidMed = DividasList.Where(A => A.Data.ins_id == Detalhe.cde_insid).FirstOrDefault().Data.ins_tipo; }
                            catch (Exception) { }
                            if (!string.IsNullOrWhiteSpace(UnidMed) && (UnidMed == "S" || UnidMed == "B"))
                            {
                                jSum += Justificacao.jus_punit.Value * (Math.Round(Justificacao.jus_quant.Value, 4));
                            }
                            else
                            {
                                jSum += Justificacao.jus_punit.Value * (Math.Round(Justificacao.jus_quant.Value, 4));
                            }

                            // Discounts with the same sign as the unit price are flipped, so
                            // positive prices carry negative discounts and negative prices
                            // positive ones. This changes the justification itself, which is later
                            // inserted with the new sign.
                            if ((Justificacao.jus_valordesconto ?? 0M) > 0M && (Justificacao.jus_punit ?? 0) > 0)
                            {
                                Justificacao.jus_valordesconto *= SinalRegistoMovimento;
                            }
                            else if ((Justificacao.jus_valordesconto ?? 0M) < 0M && (Justificacao.jus_punit ?? 0) < 0)
                            {
                                Justificacao.jus_valordesconto *= SinalRegistoMovimento;
                            }

                            T_DESCONTOS += (Justificacao.jus_valordesconto ?? 0M);

                            // Same sign rule for the quantity discount. Penalties are summed as
                            // they are, without any sign change.
                            if ((Justificacao.jus_valordescquant ?? 0M) > 0M && (Justificacao.jus_punit ?? 0) > 0)
                            {
                                Justificacao.jus_valordescquant *= SinalRegistoMovimento;
                            }
                            else if ((Justificacao.jus_valordescquant ?? 0M) < 0M && (Justificacao.jus_punit ?? 0) < 0)
                            {
                                Justificacao.jus_valordescquant *= SinalRegistoMovimento;
                            }

                            T_DESCONTOSQUANT += (Justificacao.jus_valordescquant ?? 0M);
                            T_MULTAS += Justificacao.jus_valormulta ?? 0;
                        }

                        //Confirmar se o preço de venda de cada Detalhe é igual ao que está a ser gravado na tabela de Justificação
                        if (Math.Round(Math.Abs(jSum), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(Detalhe.cde_punit.Value * Detalhe.cde_quant.Value), 2, MidpointRounding.AwayFromZero))
                        {
                            // Justification and detail prices are compared as absolute values
                            // rounded to 2 places, since the sign flip above can leave them with
                            // opposite signs. Differences up to one cent are accepted without any
                            // correction.
                            decimal v = Math.Round(Math.Abs(jSum), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(Detalhe.cde_punit.Value * Detalhe.cde_quant.Value), 2, MidpointRounding.AwayFromZero);

                            if (v < -0.01M || v > 0.01M)
                            {
                                MessageType = "SYSTEM";
                                WindowTitle = Internal.OcorreuumErrodeSistema;
                                MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalorIliquidododocumento;
                                MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                return;
                            }
                        }

                        //Confirmar se o Total dos Descontos de cada Detalhe é igual ao que está a ser gravado na tabela de Justificação
                        if (Math.Round(Math.Abs(T_DESCONTOS), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(Detalhe.cde_valordesconto ?? 0), 2, MidpointRounding.AwayFromZero))
                        {
                            // Discount check between the justifications and the detail, with the
                            // same absolute-value comparison and one-cent tolerance.
                            decimal v = Math.Round(Math.Abs(T_DESCONTOS), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(Detalhe.cde_valordesconto ?? 0), 2, MidpointRounding.AwayFromZero);

                            if (v < -0.01M || v > 0.01M)
                            {
                                MessageType = "SYSTEM";
                                WindowTitle = Internal.OcorreuumErrodeSistema;
                                MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordosDescontosdodocumento;
                                MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                return;
                            }
                        }

                        //Confirmar se o Total dos Descontos de Prompto Pagamento de cada Detalhe é igual ao que está a ser gravado na tabela de Justificação
                        if (Math.Round(Math.Abs(T_DESCONTOSQUANT), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(Detalhe.cde_valordescquant ?? 0), 2, MidpointRounding.AwayFromZero))
                        {
                            // Quantity discount check, with the same absolute-value comparison and
                            // one-cent tolerance.
                            decimal v = Math.Round(Math.Abs(T_DESCONTOSQUANT), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(Detalhe.cde_valordescquant ?? 0), 2, MidpointRounding.AwayFromZero);

                            if (v < -0.01M || v > 0.01M)
                            {
                                MessageType = "SYSTEM";
                                WindowTitle = Internal.OcorreuumErrodeSistema;
                                MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordosDescontosdeProntoPagamentododocumento;
                                MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                return;
                            }
                        }

                        //Confirmar se o Total das Multas de cada Detalhe é igual ao que está a ser gravado na tabela de Justificação
                        if (Math.Round(Math.Abs(T_MULTAS), 2, MidpointRounding.AwayFromZero) != Math.Round(Math.Abs(Detalhe.cde_valormulta ?? 0), 2, MidpointRounding.AwayFromZero))
                        {
                            // Penalty check, with the same absolute-value comparison and one-cent
                            // tolerance.
                            decimal v = Math.Round(Math.Abs(T_MULTAS), 2, MidpointRounding.AwayFromZero) - Math.Round(Math.Abs(Detalhe.cde_valormulta ?? 0), 2, MidpointRounding.AwayFromZero);

                            if (v < -0.01M || v > 0.01M)
                            {
                                MessageType = "SYSTEM";
                                WindowTitle = Internal.OcorreuumErrodeSistema;
                                MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalordasMultasdodocumento;
                                MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                return;
                            }
                        }
                    }

                    //Confirmar se o valor alocado aos Detalhes do Documento é igual ao que está a ser gravado na tabela de Detalhe e no próprio Documento
                    if (Math.Round(T_Iliquido, 2, MidpointRounding.AwayFromZero) != Math.Round((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0), 2, MidpointRounding.AwayFromZero))
                    {
                        // The sum of the detail lines must match net plus discount of the document
                        // within one cent. The cent adjustment made to the discount above is
                        // already part of this comparison.
                        decimal v = Math.Round(T_Iliquido, 2, MidpointRounding.AwayFromZero) - Math.Round((Master.cma_iliquido ?? 0) + (Master.cma_desconto ?? 0), 2, MidpointRounding.AwayFromZero);

                        if (v < -0.01M || v > 0.01M)
                        {
                            MessageType = "SYSTEM";
                            WindowTitle = Internal.OcorreuumErrodeSistema;
                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                            MessageToPresent = Internal.ForamdetectadasdiferencasentreosvaloresdosDetalheseovalortotaldodocumento;
                            MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                            return;
                        }
                    }

                    #endregion Calcular os Totais para Validação
                }

                //Confirmar se o total de operações seleccionadas para serem pagas - TotalApagar - é igual ao total de operações efectuadas no código - T_Iliquido_TMP
                if (Math.Round(T_Iliquido_TMP + T_Desconto_TMP, 2, MidpointRounding.AwayFromZero) != TotalApagar)
                {
                    // When the on-screen total is negative, documents totalling zero are accepted:
                    // the credits are not turned into a negative document. Otherwise the documents
                    // must match the on-screen total within one cent.
                    if ((TotalApagar < 0 && Math.Round(T_Iliquido_TMP + T_Desconto_TMP, 2, MidpointRounding.AwayFromZero) == 0))
                    {
                    }
                    else
                    {
                        var v = Math.Round(T_Iliquido_TMP + T_Desconto_TMP, 2, MidpointRounding.AwayFromZero) - TotalApagar;

                        if (v < -0.01M || v > 0.01M)
                        {
                            MessageType = "SYSTEM";
                            WindowTitle = Internal.OcorreuumErrodeSistema;
                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                            MessageToPresent = Internal.Foidetectadaumadiferencaentreovalorapagarapresentadonoecraeovalortotaldosdocumentosaemitir;
                            MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                            return;
                        }
                    }
                }

                // Repeats the negative-document check after the discount adjustments. This time
                // the sum is not rounded, so any negative net or total is refused.
                if (LstMasters.Any(M => (M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0) < 0 || (M.cma_total ?? 0) < 0))
                {
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.Algunsdosvaloresassinaladossaofacturadosemnomedeoutraempresa + "<br />" + Internal.Aseparacaodosvaloresacobrarporempresaresultarianaemissaodeumdocumentodeliquidacaodevalornegativosituacaoquenaoepermitida + "<br /><br />" + Internal.Pararealizaracobrancadeveradesmarcarosabatimentosqueoriginamestasituacao;
                    MessageDetails = null;

                    return;
                }

                //Verificar se existem documentos no LstMasters com valores negativos no IVA
                if (LstMasters.Any(M => M.spodocumentos_iva.Sum(I => I.diva_valoriva ?? 0) < 0))
                {
                    // A document whose VAT rows add up to a negative amount is refused. The
                    // message asks the operator not to use the offsets that cause it.
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.AcobrancaarealizarresultarianaemissaodeumdocumentocomIVAnegativosituacaoquenaoevalidacontabilisticamente + "<br /><br />" + Internal.Paraaliquidacaodestesvaloresassinaladosnaopodeutilizareste_s_abatimento_s_;
                    MessageDetails = null;

                    return;
                }

                //Verificar se existem documentos no LstMasters com valores 0 no IVA
                if (LstMasters.Any(M => ((M.cma_iliquido ?? 0) + (M.cma_desconto ?? 0)) == 0 && M.spodocumentos_iva.Sum(I => I.diva_valoriva ?? 0) != 0))
                {
                    // A document with zero net plus discount may only be issued if its VAT also
                    // totals zero.
                    MessageType = "USER";
                    WindowTitle = Internal.Emitir;
                    MessageTitle = Internal.NaoepossivelemitiroDocumento;
                    MessageToPresent = Internal.Acobrancaarealizarresultarianaemissaodeumdocumentodevalor0comIVAareceber_pagar;
                    MessageDetails = Internal.Apenaspoderaemitirdocumentosdevalor0seovalordoIVAdosmesmosfortambem0;

                    return;
                }

                #endregion ***** Validação da emissão - Verificar se existem Items selecionados *****

                #region ***** Gravação dos Documentos *****

                // All writes use this new context and its own transaction, not the ctx passed in.
                // The using block disposes it even on the early returns.
                ESDataModel context = null;

                using (context = EFLoader.LoadInstance())
                {
                    // The timeout is raised to the largest value so long document runs are not cut
                    // short.
                    context.Database.CommandTimeout = Int32.MaxValue;
                    // Opening can throw if the connection is already open; that exception is
                    // ignored. The connection has to be open for BeginTransaction on the next
                    // line.
                    try { context.Database.Connection.Open(); }
                    catch (Exception) { }
                    // Stored procedure calls and the final SaveChanges run on this connection, so
                    // a Rollback undoes every insert made for all documents in this run.
                    var transaction = context.Database.Connection.BeginTransaction();
                    // Inscriptions whose tax has penalties. Their debts are recalculated only
                    // after the commit.
                    List<System.Guid?> Multiplas = new List<System.Guid?>();

                    // The suspension type with id -1, used when a debt of type S is recorded
                    // below. If that row does not exist, the access to tsus_id throws and the
                    // catch rolls back.
                    spotsuspensoes TSuspAuto = context.spotsuspensoes.FirstOrDefault(t => t.tsus_id == -1);

                    try
                    {
                        #region Redefinir as descricoes dos Detalhes do Documento
                        // Rewrites detail descriptions from the debt list before any detail is
                        // inserted, so the rows saved carry the rebuilt text.
                        ConstruirDescricoesNosDetalhesDosDocumentos(context, ref LstMasters, DividasList);
                        #endregion Redefinir as descricoes dos Detalhes do Documento

                        // Documents are processed one at a time. Each gets the next series number,
                        // is inserted and signed, and then has its details, VAT rows and payments
                        // inserted and its series updated.
                        foreach (spodocumentos_master Master in LstMasters)
                        {
                            // Obter o próximo número da série do documento
                            var DocCfg = context.spo_selectDocumentoProximo(Master.cma_empid, Master.cma_centro, Master.cma_codtd, oConf200.Value).FirstOrDefault();

                            // A missing series configuration, or one without a next number, stops
                            // the issue for this document and all later ones.
                            if (DocCfg == null || !DocCfg.TDO_NPROXIMO.HasValue)
                            {
                                MessageType = "SYSTEM";
                                WindowTitle = Internal.OcorreuumErrodeSistema;
                                MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                MessageToPresent = Internal.Naoseencontradefinidaaconfiguracaoparaaserie_P_Centro_TipodeDocumento_P_doDocumentoaemitir;
                                MessageDetails = Internal.PorfavorverifiqueaconfiguracaoparaosdiferentesTiposdeDocumento + ".";

                                return;
                            }

                            // The next number read from the series. The series row is advanced at
                            // the end of the loop body, so the next document reads the following
                            // number.
                            Master.cma_numero = DocCfg.TDO_NPROXIMO.Value;
                            Master.cma_vendedor = Vendor.UserId;

                            // Inserts the master. The assignments inside the argument list also
                            // set the certificate number and cripta to empty text and the key
                            // version to 1 on Master itself, before the signing call.
                            var resultado = context.spo_insertDocumentoMaster(Master.cma_empid,
                                                                          Master.cma_centro,
                                                                          Master.cma_codtd,
                                                                          Master.cma_numero,
                                                                          Master.cma_motivo,
                                                                          Master.cma_via,
                                                                          Master.cma_indid,
                                                                          Master.cma_entid,
                                                                          Master.cma_nome,
                                                                          Master.cma_pais,
                                                                          Master.cma_nif,
                                                                          Master.cma_morada,
                                                                          Master.cma_codpostal,
                                                                          Master.cma_visnum,
                                                                          Master.cma_visstr,
                                                                          Master.cma_iliquido,
                                                                          Master.cma_desconto,
                                                                          Master.cma_ivacodregiao,
                                                                          Master.cma_ivaisento,
                                                                          Master.cma_ivareduzido,
                                                                          Master.cma_ivaintermedio,
                                                                          Master.cma_ivanormal,
                                                                          Master.cma_ivaoutros,
                                                                          Master.cma_softwarecertificatenumber = "",
                                                                          Master.cma_cripta = "",
                                                                          Master.cma_keyversion = 1,
                                                                          Master.cma_obs,
                                                                          null,
                                                                          DocCfg.TDO_ULTEMITIDO,
                                                                          Master.cma_vendedor,
                                                                          oConf200.Value,
                                                                          userInvoice).FirstOrDefault();

                            // The emission date comes from the database result. It is used for
                            // signing, unit movements, points and the series update.
                            Master.cma_dataemi = resultado.CMA_DATAEMI;

                            #region ***** Assinatura *****

                            // Signing runs after the master row exists and its emission date is
                            // known. It runs before the series update, which passes
                            // Master.cma_cripta.
                            Documentos.SignIssuedDocument(ref context,
                                                            DocCfg,
                                                            Master
                                                         );

                            #endregion ***** Assinatura *****

                            // Codes starting with RE take the receipt branch further down. Every
                            // other code goes through inscription creation, sessions, VAT rows and
                            // member updates here.
                            if (!Master.cma_codtd.ToUpper().StartsWith("RE"))
                            {
                                #region Se não for factura recibo inserir as novas inscrições e atualizar as existentes

                                // Indexing goes through ToList on every pass because the
                                // navigation collection has no indexer. The list holds the same
                                // detail objects, so changes made to them are kept.
                                for (int j = 0; j < Master.spodocumentos_detalhe.Count; j++)
                                {
                                    spodocumentos_detalhe Detalhe = Master.spodocumentos_detalhe.ToList()[j];
                                    // Keeps the temporary inscription id so every reference to it
                                    // can be repointed once the real row is created.
                                    Guid? OldID = Detalhe.cde_insid;

                                    var Divida = DividasList.Where(D => D.Data.ins_id == Detalhe.cde_insid).FirstOrDefault();

                                    if (Divida != null)
                                    {
                                        // Only debts not yet stored as inscriptions are created
                                        // here. Existing ones go straight to detail insertion.
                                        if (Divida.Data.EXISTENABD != true)
                                        {
                                            // Debts of type S are recorded as a suspension offset
                                            // against the matching normal inscription, instead of
                                            // creating an inscription of their own.
                                            if ("S".Equals(Divida.Data.ins_tipo, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                #region Processar Suspensões não automáticas

                                                sposuspensoes TmpSusp = null;

                                                // Looks for an active suspension of the -1 type with
                                                // the same start and end dates, by individual when
                                                // the debt has one, otherwise by entity.
                                                if (Divida.Data.ins_indid != null)
                                                {
                                                    TmpSusp = context.sposuspensoes.FirstOrDefault(s => s.sus_status == true
                                                                                                    && s.sus_tsusid == TSuspAuto.tsus_id
                                                                                                    && s.sus_indid == Divida.Data.ins_indid
                                                                                                    && s.sus_dadata == Divida.Data.INICIODIVIDA
                                                                                                    && s.sus_adata == Divida.Data.TERMINODIVIDA);
                                                }
                                                else
                                                {
                                                    TmpSusp = context.sposuspensoes.FirstOrDefault(s => s.sus_status == true
                                                                                                    && s.sus_tsusid == TSuspAuto.tsus_id
                                                                                                    && s.sus_entid == Divida.Data.ins_entid
                                                                                                    && s.sus_dadata == Divida.Data.INICIODIVIDA
                                                                                                    && s.sus_adata == Divida.Data.TERMINODIVIDA);
                                                }

                                                if (TmpSusp == null)
                                                {
                                                    //A NÃO HÁ SUSPENSÕES!!! Criar uma para substituir
                                                    TmpSusp = new sposuspensoes();
                                                    // A new suspension covers one period starting in the
                                                    // debt's start month, formatted yyyyMM. Its value
                                                    // starts at zero and is increased below.
                                                    TmpSusp.sus_id = Guid.NewGuid();
                                                    TmpSusp.sus_entid = Divida.Data.ins_entid;
                                                    TmpSusp.sus_indid = Divida.Data.ins_indid;
                                                    TmpSusp.sus_dadata = Divida.Data.INICIODIVIDA;
                                                    TmpSusp.sus_adata = Divida.Data.TERMINODIVIDA;
                                                    TmpSusp.sus_anomes = Divida.Data.INICIODIVIDA.Value.ToString("yyyyMM");
                                                    TmpSusp.sus_nperiodos = 1;
                                                    TmpSusp.sus_obs = null;
                                                    TmpSusp.sus_status = true;
                                                    TmpSusp.sus_todas = false;
                                                    TmpSusp.sus_tsusid = TSuspAuto.tsus_id;
                                                    TmpSusp.sus_valorsusp = 0;
                                                    TmpSusp.sus_dtinsert = DateTime.Now;
                                                    TmpSusp.sus_dtmodified = DateTime.Now;
                                                    TmpSusp.sus_opinsert = userInvoice;
                                                    TmpSusp.sus_opmodified = userInvoice;

                                                    //Objecto a gravar
                                                    context.sposuspensoes.Add(TmpSusp);
                                                    // Saved immediately so the suspension row exists
                                                    // before the stored procedure below refers to its
                                                    // id.
                                                    context.SaveChanges();
                                                }
                                                else
                                                {
                                                    TmpSusp.sus_dtmodified = DateTime.Now;
                                                    TmpSusp.sus_opmodified = userInvoice;
                                                }

                                                // Adds the debt amount to the suspension, whether it
                                                // was just created or already existed.
                                                TmpSusp.sus_valorsusp += Divida.Data.VALOREMDIVIDA;

                                                //Actualizar a Informação da Divida
                                                Divida.Data.ins_tsusid = TSuspAuto.tsus_id;

                                                // The normal inscription being suspended: a stored
                                                // level-2 debt for the same payer and tax, with a
                                                // null type and the same start and end dates. Its id
                                                // is passed twice to the offset procedure. When no
                                                // such debt exists, the access to it throws and the
                                                // catch rolls back.
                                                var DividaSuspendida =
                                                (
                                                    from d in DividasList
                                                    where d.Data.ins_indid == Divida.Data.ins_indid
                                                    && d.Data.ins_entid == Divida.Data.ins_entid
                                                    && d.Data.ins_txpid == Divida.Data.ins_txpid
                                                    && d.Data.ins_tipo == null
                                                    && d.Data.INICIODIVIDA == Divida.Data.INICIODIVIDA
                                                    && d.Data.TERMINODIVIDA == Divida.Data.TERMINODIVIDA
                                                    && d.Data.EXISTENABD == true
                                                    && d.HierarchyLevel == 2
                                                    select d
                                                ).FirstOrDefault();

                                                Guid? TmpCobrador = null;
                                                short? ins_sddemissao = null;
                                                spoinscricoes TmpInsc = context.spoinscricoes.FirstOrDefault(d => d.ins_id == DividaSuspendida.Data.ins_id);

                                                // The collector is copied only for debts with
                                                // ins_mpid 19, marked as collection. The
                                                // ins_sddemissao value comes from the stored
                                                // inscription when it is found.
                                                if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //Cobrança
                                                {
                                                    TmpCobrador = TmpInsc.ins_cobrador;
                                                }
                                                if (TmpInsc != null) ins_sddemissao = TmpInsc.ins_sddemissao;

                                                // Output parameter through which the procedure
                                                // returns the id of the new offset inscription.
                                                System.Data.Entity.Core.Objects.ObjectParameter outINS_ID = new System.Data.Entity.Core.Objects.ObjectParameter("INS_ID", typeof(Guid));

                                                // Inserts the offset inscription with type S, the
                                                // debt's discounts and VAT, the suspension id and
                                                // the suspended inscription id. The three zeros, the
                                                // null and false are passed as literals.
                                                var result = context.spo_insertDocumentoAbatimento(userInvoice,
                                                                                               Divida.Data.ins_indid,
                                                                                               Divida.Data.ins_entid,
                                                                                               Divida.Data.ins_cprid,
                                                                                               null,
                                                                                               Divida.Data.ins_txpid,
                                                                                               Divida.Data.tax_pontosins,
                                                                                               Divida.Data.ins_prmid,
                                                                                               "S",
                                                                                               Divida.Data.ins_inicio,
                                                                                               Divida.Data.ins_termino,
                                                                                               Divida.Data.ins_preco,
                                                                                               Divida.Data.ins_quant,
                                                                                               Divida.Data.ins_respindid,
                                                                                               Divida.Data.ins_descod,
                                                                                               Divida.Data.ins_desperc,
                                                                                               Divida.Data.ins_desfamcod,
                                                                                               Divida.Data.ins_desfamperc,
                                                                                               Divida.Data.ins_desprocod1,
                                                                                               Divida.Data.ins_desproperc1,
                                                                                               Divida.Data.ins_despronper1,
                                                                                               Divida.Data.ins_despropon1,
                                                                                               Divida.Data.ins_desprocod2,
                                                                                               Divida.Data.ins_desproperc2,
                                                                                               Divida.Data.ins_despronper2,
                                                                                               Divida.Data.ins_despropon2,
                                                                                               Divida.Data.ins_desprocod3,
                                                                                               Divida.Data.ins_desproperc3,
                                                                                               Divida.Data.ins_despronper3,
                                                                                               Divida.Data.ins_despropon3,
                                                                                               Divida.Data.ins_desprocod4,
                                                                                               Divida.Data.ins_desproperc4,
                                                                                               Divida.Data.ins_despronper4,
                                                                                               Divida.Data.ins_despropon4,
                                                                                               Divida.Data.ins_desprocod5,
                                                                                               Divida.Data.ins_desproperc5,
                                                                                               Divida.Data.ins_despronper5,
                                                                                               Divida.Data.ins_despropon5,
                                                                                               Divida.Data.ins_desprocod6,
                                                                                               Divida.Data.ins_desproperc6,
                                                                                               Divida.Data.ins_despronper6,
                                                                                               Divida.Data.ins_despropon6,
                                                                                               Divida.Data.ins_ivacod,
                                                                                               Divida.Data.ins_ivaperc,
                                                                                               Divida.Data.ins_mpid,
                                                                                               ins_sddemissao,
                                                                                               TmpCobrador,
                                                                                               Divida.Data.tax_protemp,
                                                                                               Divida.Data.ins_respentid,
                                                                                               Divida.Data.ins_dataultdeb,
                                                                                               Divida.Data.ins_ptindid,
                                                                                               Divida.Data.ins_tsusid,
                                                                                               TmpSusp.sus_id,
                                                                                               DividaSuspendida.Data.ins_id,
                                                                                               0,
                                                                                               0,
                                                                                               0,
                                                                                               null,
                                                                                               false,
                                                                                               DividaSuspendida.Data.ins_id,
                                                                                               outINS_ID
                                                                                              ).FirstOrDefault();

                                                if (outINS_ID != null)
                                                {
                                                    // From here the debt carries the real inscription id
                                                    // and counts as stored, so later lookups by ins_id
                                                    // in DividasList find it under its new id.
                                                    Divida.Data.ins_id = (Guid)outINS_ID.Value;
                                                    Divida.Data.EXISTENABD = true;

                                                    // Every detail that pointed to the temporary id is
                                                    // moved to the new inscription, so the details are
                                                    // inserted with a valid reference.
                                                    foreach (var _Detalhe in Master.spodocumentos_detalhe.Where(D => D.cde_insid == OldID))
                                                        _Detalhe.cde_insid = Divida.Data.ins_id;

                                                    // Debts that renew the temporary inscription now
                                                    // point to the real id, so their own creation later
                                                    // links correctly.
                                                    DividasList.Where(I => I.Data.ins_renovoude == OldID).ToList().ForEach(I => I.Data.ins_renovoude = Divida.Data.ins_id);
                                                }

                                                #endregion Processar Suspensões não automáticas
                                            }
                                            else
                                            {
                                                // Any other new debt becomes a regular inscription,
                                                // copying the debt's tax, dates, price, quantity,
                                                // discounts, VAT, payment type and renewal link. The
                                                // counters start at zero.
                                                ProjectAndUserEnrollement Insc = new ProjectAndUserEnrollement();
                                                Insc.CPR_ID = Divida.Data.ins_cprid;
                                                Insc.IDUSER = userInvoice;
                                                Insc.ENT_ID = Divida.Data.ins_entid;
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

                                                // For collection debts that renew an earlier
                                                // inscription, the collector is taken from that
                                                // earlier inscription. The earlier inscription must
                                                // exist; otherwise the access throws and the catch
                                                // rolls back.
                                                if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //Cobrança
                                                {
                                                    if (Divida.Data.ins_renovoude != null)
                                                    {
                                                        Insc.INS_COBRADOR =
                                                        context.spoinscricoes.FirstOrDefault(d => d.ins_id == Divida.Data.ins_renovoude).ins_cobrador;
                                                    }
                                                }

                                                // InsertEntidadeInscricao works on the shared
                                                // context, so the new inscription is part of the
                                                // transaction. Guid.Empty after the call means the
                                                // insert failed.
                                                Insc.InsertEntidadeInscricao(ref context);
                                                if (Insc.InsertedEnrollementId != System.Guid.Empty)
                                                {
                                                    Divida.Data.ins_id = Insc.InsertedEnrollementId;
                                                    Divida.Data.EXISTENABD = true;

                                                    Detalhe.cde_insid = Divida.Data.ins_id;

                                                    // Repoints every detail that used the temporary id,
                                                    // not only the current one.
                                                    for (int i = 0; i < Master.spodocumentos_detalhe.Count; i++)
                                                    {
                                                        if (Master.spodocumentos_detalhe.ToList()[i].cde_insid == OldID)
                                                        {
                                                            Master.spodocumentos_detalhe.ToList()[i].cde_insid = Insc.InsertedEnrollementId;
                                                        }
                                                    }

                                                    DividasList.Where(I => I.Data.ins_renovoude == OldID).ToList().ForEach(I => I.Data.ins_renovoude = Insc.InsertedEnrollementId);
                                                }
                                                else
                                                {
                                                    MessageType = "SYSTEM";
                                                    WindowTitle = Internal.OcorreuumErrodeSistema;
                                                    MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                                    MessageToPresent = Internal.AAplicacaonaoconseguiuInseriroregistodanovainscricao;

                                                    // Rolling back and disposing here also undoes the
                                                    // documents already inserted in this run.
                                                    transaction.Rollback();
                                                    context.Dispose();

                                                    return;
                                                }

                                                // The inscription being renewed is marked as
                                                // renewed, with modification date and user. The
                                                // change is written by SaveChanges before commit.
                                                if (Divida.Data.ins_renovoude != null)
                                                {
                                                    spoinscricoes RenovadaEstaInscricao = context.spoinscricoes.Where(I => I.ins_id == Divida.Data.ins_renovoude).FirstOrDefault();
                                                    if (RenovadaEstaInscricao != null)
                                                    {
                                                        RenovadaEstaInscricao.ins_jarenovou = 1;
                                                        RenovadaEstaInscricao.ins_dtmodified = DateTime.Now;
                                                        RenovadaEstaInscricao.ins_opmodified = userInvoice;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                #endregion Se não for factura recibo inserir as novas inscrições e atualizar as existentes

                                // Line numbers start at 1 and follow the order of the detail
                                // collection. The detail also takes the document number assigned
                                // above.
                                int cde_Linha = 0;
                                // inserir detalhes
                                foreach (var Detalhe in Master.spodocumentos_detalhe)
                                {
                                    cde_Linha += 1;
                                    Detalhe.cde_numero = Master.cma_numero;
                                    Detalhe.cde_nordem = cde_Linha;
                                    System.Data.Entity.Core.Objects.ObjectParameter outCDE_ID = new System.Data.Entity.Core.Objects.ObjectParameter("CDE_ID", typeof(System.Guid));

                                    // A 0 percent discount with no discount code is stored as null
                                    // instead of 0.
                                    Detalhe.cde_desperc = Detalhe.cde_desperc == 0 && Detalhe.cde_descod == null ? (decimal?)null : Detalhe.cde_desperc;

                                    spoinscricoes oInscricao = null;
                                    spotaxas Taxa = null;

                                    // Reloads the inscription behind the detail, which now holds
                                    // the real id. Taxa is its tax, read through the navigation
                                    // property.
                                    if (oInscricao == null || oInscricao.ins_id != (Detalhe.cde_insid ?? Guid.Empty))
                                    {
                                        oInscricao = context.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                    }

                                    Taxa = oInscricao.spotaxas;

                                    // Session counts are adjusted only for details not flagged
                                    // E13.
                                    if (oInscricao != null && Detalhe.cde_E13 != true)
                                    {
                                        // Normal inscriptions with a tax that accumulates sessions
                                        // add rounded quantity times the tax's sessions per period
                                        // for each justification. For example, 1.5 periods at 8
                                        // sessions add 12.
                                        if (Taxa != null && Taxa.tax_acumulasessoes == true && Taxa.tax_quant != null && Taxa.tax_quant > 0 && oInscricao.ins_tipo == null)
                                        {
                                            foreach (spodocumentos_justificacao Justificacao in Detalhe.spodocumentos_justificacao)
                                            {
                                                var jusQuant = Math.Round(Justificacao.jus_quant ?? 1, 2, MidpointRounding.AwayFromZero);
                                                // The product is rounded to 2 places and then
                                                // converted to an integer. Convert.ToInt32 on a
                                                // decimal rounds to the nearest whole number with
                                                // ties to even, so 2.5 becomes 2.
                                                var TotalSessoes =
                                                Convert.ToInt32(Math.Round(jusQuant * (Taxa.tax_quant ?? 0), 2, MidpointRounding.AwayFromZero));

                                                Detalhe.cde_nsessoes = (Detalhe.cde_nsessoes ?? 0) + Convert.ToInt32(TotalSessoes);
                                            }
                                        }
                                        else if (Taxa != null && Taxa.tax_acumulasessoes == true && Taxa.tax_quant != null && Taxa.tax_quant > 0 && oInscricao.ins_tipo != null && oInscricao.ins_tipo.ToUpper() == "S")
                                        {
                                            // For S inscriptions the sessions of each justified
                                            // period are subtracted instead of added. The count
                                            // comes from the database function
                                            // spof_selectSessoesPeriodo.
                                            foreach (spodocumentos_justificacao Justificacao in Detalhe.spodocumentos_justificacao)
                                            {
                                                object nSessoesRemover = null;

                                                // This query uses its own Npgsql connection from
                                                // ESportGlobalConnectionString, separate from the
                                                // transaction above, and closes it when the using
                                                // block ends.
                                                using (SqlConnection connection = new SqlConnection(ESportGlobalConnectionString))
                                                using (SqlCommand command = new SqlCommand("select dbo.spof_selectSessoesPeriodo(@PerInicio,@PerTermino,@TaxTipo,@TaxUnidMed,@NDias,@NSessoesPeriodo)", connection))
                                                {
                                                    command.CommandType = System.Data.CommandType.Text;

                                                    command.Parameters.AddWithValue("@PerInicio", Justificacao.jus_dtinicio);
                                                    command.Parameters.AddWithValue("@PerTermino", Justificacao.jus_dttermino);
                                                    command.Parameters.AddWithValue("@TaxTipo", Taxa.tax_tipo);
                                                    command.Parameters.AddWithValue("@TaxUnidMed", Taxa.tax_unidmed);
                                                    command.Parameters.AddWithValue("@NDias", Taxa.tax_ndias ?? 0);
                                                    command.Parameters.AddWithValue("@NSessoesPeriodo", Taxa.tax_quant);

                                                    command.Connection.Open();
                                                    nSessoesRemover = command.ExecuteScalar();
                                                }

                                                // Convert.ToInt32 turns a database null result into
                                                // 0, so nothing is subtracted in that case.
                                                Detalhe.cde_nsessoes = (Detalhe.cde_nsessoes ?? 0) - Convert.ToInt32(nSessoesRemover);
                                            }
                                        }
                                    }

                                    var DetalheResult = context.spo_insertDocumentoDetalhe(Detalhe.cde_empid,
                                                                                      Detalhe.cde_centro,
                                                                                      Detalhe.cde_codtd,
                                                                                      Detalhe.cde_numero,
                                                                                      Detalhe.cde_nordem,
                                                                                      Detalhe.cde_insid,
                                                                                      Detalhe.cde_descricao,
                                                                                      Detalhe.cde_descricao2,
                                                                                      Detalhe.cde_quant,
                                                                                      Detalhe.cde_punit,
                                                                                      Detalhe.cde_descod,
                                                                                      Detalhe.cde_desperc,
                                                                                      Detalhe.cde_desfamcod,
                                                                                      Detalhe.cde_desfamperc,
                                                                                      Detalhe.cde_desprocod,
                                                                                      Detalhe.cde_desproperc,
                                                                                      Detalhe.cde_valordesconto,
                                                                                      Detalhe.cde_desqtcod,
                                                                                      Detalhe.cde_desqtperc,
                                                                                      Detalhe.cde_valordescquant,
                                                                                      Detalhe.cde_valormulta,
                                                                                      Detalhe.cde_codti,
                                                                                      Detalhe.cde_perciva,
                                                                                      Detalhe.cde_obs,
                                                                                      null, //cde_rececao
                                                                                      null, //cde_estempid
                                                                                      null, //cde_estcentro
                                                                                      null, //cde_estcodtd
                                                                                      null, //cde_estnumero
                                                                                      null, //cde_cdeid
                                                                                      Detalhe.cde_nsessoes,
                                                                                      Detalhe.cde_E13,
                                                                                      null, //cde_reserveidrp
                                                                                      outCDE_ID).FirstOrDefault();
                                    // The detail id returned by the procedure links the
                                    // justifications, unit movements, points and booking updates
                                    // that follow.
                                    Detalhe.cde_id = DetalheResult.CDE_ID.Value;

                                    foreach (var Justificacao in Detalhe.spodocumentos_justificacao)
                                    {
                                        // Any justification whose inscription cannot be found
                                        // rolls back the whole run.
                                        if (oInscricao == null)
                                        {
                                            MessageType = "SYSTEM";
                                            WindowTitle = Internal.OcorreuumErrodeSistema;
                                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                            MessageToPresent = Internal.AAplicacaonaoconseguiuobterosdadosdaInscricaoaactualizar;
                                            MessageDetails = Internal.PorfavorverifiquequeoregistodeInscricaocontinuaaexistirerepitaoprocesso + ".";

                                            transaction.Rollback();
                                            context.Dispose();

                                            return;
                                        }

                                        // Despite the name, this holds the upper-case tax type.
                                        // The branches below combine it with the tax unit and the
                                        // inscription type.
                                        var UnidMed = Taxa.tax_tipo.ToUpper();
                                        if (UnidMed == Tax_Tipo.A.ToString().ToUpper() &&
                                            Taxa.tax_unidmed.ToUpper() == Tax_UnidMed.M.ToString().ToUpper()
                                            && oInscricao.ins_tipo == null)
                                        {
                                            // Builds the document reference as centre, dot,
                                            // company id padded to 3 digits, dash, type, dash,
                                            // number. For example, company 7 in centre LX, type
                                            // FR, number 15 gives LX.007-FR-15.
                                            string m_DocID = Detalhe.cde_centro + "." + ("0000" + Detalhe.cde_empid.ToString()).Substring(("0000" + Detalhe.cde_empid.ToString()).Length - 3) + "-" + Detalhe.cde_codtd + "-" + Detalhe.cde_numero;

                                            // For type-A taxes with unit M on normal inscriptions,
                                            // each justification records a movement for the unit
                                            // price with origin 40. The result is listed to force
                                            // execution, and CarregouUL tells the caller a
                                            // movement was loaded.
                                            context.spo_insertULMovimento(oInscricao.ins_indid,
                                                                        oInscricao.ins_entid,
                                                                        Master.cma_dataemi,
                                                                        false,
                                                                        40,
                                                                        Internal.CobrancadeMensalidadesoudeDocumentos + " (" + m_DocID + ")",
                                                                        Justificacao.jus_punit ?? 0,
                                                                        oInscricao.ins_id,
                                                                        null,
                                                                        null,
                                                                        Detalhe.cde_id,
                                                                        userInvoice,
                                                                        false,
                                                                        true,
                                                                        null).ToList();
                                            CarregouUL = true;
                                        }
                                        else if (UnidMed == Tax_Tipo.A.ToString().ToUpper() &&
                                            Taxa.tax_unidmed.ToUpper() == Tax_UnidMed.W.ToString().ToUpper())
                                        {
                                            // For type-A taxes with unit W, each justification
                                            // adds the tax quantity to the accumulated amount,
                                            // counts one payment and adds the detail quantity to
                                            // the periods, starting from 0 when null.
                                            oInscricao.ins_qtacumulada = oInscricao.ins_qtacumulada + Taxa.tax_quant;
                                            oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                            if (oInscricao.ins_nperiodos == null)
                                            { oInscricao.ins_nperiodos = 0; }
                                            oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Detalhe.cde_quant;
                                        }
                                        //Caso seja uma mensalidade, a actualizar caso seja pago por inteiro e não excepcionalmente
                                        else if (UnidMed == Tax_Tipo.P.ToString().ToUpper() && oInscricao.ins_tipo == null)
                                        {
                                            // Normal P-type inscriptions may be paid only once. An
                                            // already paid one is refused unless it is fully
                                            // discounted (100 percent discount or family discount)
                                            // or has a zero price.
                                            if (oInscricao.ins_pago == 1)
                                            {
                                                if (!(oInscricao.ins_desperc == 100 || oInscricao.ins_desfamperc == 100 || (oInscricao.ins_preco ?? 0) == 0))
                                                {
                                                    MessageType = "SYSTEM";
                                                    WindowTitle = Internal.OcorreuumErrodeSistema;
                                                    MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                                    MessageToPresent = string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao) + ".";
                                                    MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                                    transaction.Rollback();
                                                    context.Dispose();

                                                    return;
                                                }
                                            }

                                            // Paying marks the inscription paid up to its end
                                            // date, counts the payment and periods, and adds
                                            // accumulated sessions when the tax keeps them.
                                            oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                            oInscricao.ins_pago = 1;
                                            oInscricao.ins_npagam = oInscricao.ins_npagam + 1;
                                            if (oInscricao.ins_nperiodos == null) { oInscricao.ins_nperiodos = 0; }
                                            oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Detalhe.cde_quant;
                                            if (Taxa != null && Taxa.tax_acumulasessoes == true && Taxa.tax_quant != null && Taxa.tax_quant > 0)
                                            {
                                                oInscricao.ins_qtacumulada = oInscricao.ins_qtacumulada + Taxa.tax_quant;
                                            }
                                        }
                                        else if (oInscricao.ins_tipo != null &&
                                            (oInscricao.ins_tipo.ToUpper() == "B"
                                                || oInscricao.ins_tipo.ToUpper() == "C"
                                                || oInscricao.ins_tipo.ToUpper() == "S"))
                                        {
                                            // Special inscriptions of type B, C or S follow the
                                            // same already-paid rule before amounts are added.
                                            if (oInscricao.ins_pago == 1)
                                            {
                                                if (!(oInscricao.ins_desperc == 100 || oInscricao.ins_desfamperc == 100 || (oInscricao.ins_preco ?? 0) == 0))
                                                {
                                                    MessageType = "SYSTEM";
                                                    WindowTitle = Internal.OcorreuumErrodeSistema;
                                                    MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                                    MessageToPresent = string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao) + ".";
                                                    MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                                    transaction.Rollback();
                                                    context.Dispose();

                                                    return;
                                                }
                                            }

                                            // Paid amount grows by unit price times quantity plus
                                            // discount, quantity discount and penalty, using the
                                            // sign-adjusted discounts. The quantity defaults to 1
                                            // when null.
                                            oInscricao.ins_japago = (oInscricao.ins_japago ?? 0) + ((Justificacao.jus_punit ?? 0) * (Justificacao.jus_quant ?? 1) + (Justificacao.jus_valordesconto ?? 0) + (Justificacao.jus_valordescquant ?? 0) + (Justificacao.jus_valormulta ?? 0));
                                            oInscricao.ins_npagam = (oInscricao.ins_npagam ?? 0) + 1;
                                            if (oInscricao.ins_nperiodos == null)
                                            { oInscricao.ins_nperiodos = 0; }
                                            oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Justificacao.jus_quant;

                                            // Type C advances the last debited date to the end of
                                            // the justification. It becomes fully paid once the
                                            // periods paid reach the inscription quantity.
                                            if (oInscricao.ins_tipo.ToUpper() == "C") //Condicional
                                            {
                                                oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                if ((oInscricao.ins_nperiodos ?? 0) >= (oInscricao.ins_quant ?? 0))
                                                {
                                                    oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                    oInscricao.ins_pago = 1;
                                                }
                                            }
                                            else if (oInscricao.ins_tipo.ToUpper() == "S")
                                            {
                                                // Type S advances the last debited date. It is
                                                // marked paid when the amount paid is at most its
                                                // price, which also covers negative amounts.
                                                oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                if ((oInscricao.ins_japago ?? 0) <= (oInscricao.ins_preco ?? 0))
                                                {
                                                    oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                    oInscricao.ins_pago = 1;
                                                }
                                            }
                                            else
                                            {
                                                // For type B under a project of type S, the last
                                                // debited date always follows the justification.
                                                if ("S".Equals(oInscricao.spocenproj.spoprojectos.pro_tipo, StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                }
                                                else
                                                {
                                                    //comparação usada para verificar se estão pagos
                                                    if ((int)Math.Truncate((oInscricao.ins_nperiodos ?? 0) - (Justificacao.jus_quant ?? 0)) != (int)Math.Truncate(oInscricao.ins_nperiodos ?? 0))
                                                    {
                                                        // Otherwise the date advances only when this payment
                                                        // crosses a whole-period boundary. For example,
                                                        // periods going from 1.5 to 2.0 change the whole
                                                        // part from 1 to 2, but going from 1.0 to 1.5 does
                                                        // not.
                                                        oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                    }
                                                }
                                                //comparação usada para saber o último pagamento
                                                if ((oInscricao.ins_nperiodos ?? 0) >= (oInscricao.ins_quant ?? 0)
                                                    || (oInscricao.ins_japago ?? 0) <= Math.Round((oInscricao.ins_quant ?? 1) * (oInscricao.ins_preco ?? 0), 4, MidpointRounding.AwayFromZero))
                                                {
                                                    // Type B is closed when periods reach the quantity,
                                                    // or when the amount paid is at most quantity times
                                                    // price rounded to 4 places.
                                                    oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                    oInscricao.ins_pago = 1;
                                                }
                                            }

                                            //Validação para pagamentos de componentes
                                            if (oInscricao.ins_tipo.ToUpper() == "S"
                                                && oInscricao.ins_npagam == 1
                                                && Taxa != null
                                                && Taxa.tax_acumulasessoes == true
                                                && Taxa.tax_quant != null
                                                && Taxa.tax_quant > 0)
                                            {
                                                // On the first payment of an S inscription under a
                                                // session-accumulating tax, the sessions of the
                                                // period are taken from the component inscription it
                                                // points to, ins_susinsid, if that inscription
                                                // exists.
                                                object nSessoesRemover = null;

                                                using (SqlConnection connection = new SqlConnection(ESportGlobalConnectionString))
                                                using (SqlCommand command = new SqlCommand("select dbo.spof_selectSessoesPeriodo(@PerInicio,@PerTermino,@TaxTipo,@TaxUnidMed,@NDias,@NSessoesPeriodo)", connection))
                                                {
                                                    command.CommandType = System.Data.CommandType.Text;

                                                    command.Parameters.AddWithValue("@PerInicio", Justificacao.jus_dtinicio);
                                                    command.Parameters.AddWithValue("@PerTermino", Justificacao.jus_dttermino);
                                                    command.Parameters.AddWithValue("@TaxTipo", Taxa.tax_tipo);
                                                    command.Parameters.AddWithValue("@TaxUnidMed", Taxa.tax_unidmed);
                                                    command.Parameters.AddWithValue("@NDias", Taxa.tax_ndias ?? 0);
                                                    command.Parameters.AddWithValue("@NSessoesPeriodo", Taxa.tax_quant);

                                                    command.Connection.Open();
                                                    nSessoesRemover = command.ExecuteScalar();
                                                }

                                                var InscricaoComponente = context.spoinscricoes.Where(I => I.ins_id == oInscricao.ins_susinsid).FirstOrDefault();

                                                if (InscricaoComponente != null)
                                                    InscricaoComponente.ins_qtacumulada = (InscricaoComponente.ins_qtacumulada ?? 0) - Convert.ToDecimal(nSessoesRemover);
                                            }
                                        }
                                        //Caso seja um Curso, a actualizar as datas de pagamento da actividade e do valor já pago
                                        else if (Detalhe.cde_E13 != true)
                                        {
                                            // Normal inscriptions without E13 must be paid in
                                            // order. The justification must start the day after
                                            // the last debited date, or at the inscription start
                                            // when the last debited date is still before the
                                            // start. For example, last debited 31 January requires
                                            // a start of 1 February.
                                            if (!(oInscricao.ins_dataultdeb.Value.AddDays(1) == Justificacao.jus_dtinicio
                                                  || oInscricao.ins_dataultdeb.Value.AddDays(1) < oInscricao.ins_inicio.Value && Justificacao.jus_dtinicio == oInscricao.ins_inicio))
                                            {
                                                // Taxes with units C, Q or R may leave that
                                                // sequence. Any other unit rolls back with a period
                                                // mismatch message.
                                                if (Taxa.tax_unidmed.ToUpper() != Tax_UnidMed.C.ToString().ToUpper()
                                                    && !Tax_UnidMed.Q.ToString().Equals(Taxa.tax_unidmed, StringComparison.OrdinalIgnoreCase)
                                                    && !Tax_UnidMed.R.ToString().Equals(Taxa.tax_unidmed, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    MessageType = "SYSTEM";
                                                    WindowTitle = Internal.OcorreuumErrodeSistema;
                                                    MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                                    MessageToPresent = string.Format(Internal.OPeriodoacobrarparaaInscricaode_NOME_em_TAXA_naocorrespondeaoperiododecobrancaindicadonodocumento, Master.cma_nome, Detalhe.cde_descricao) + ".";
                                                    MessageDetails = Internal.PorfavorconfirmequeassinaloucorrectamenteosperiodosacobrarecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                                    transaction.Rollback();
                                                    context.Dispose();

                                                    EntityInInvoiceProcess = false;

                                                    return;
                                                }
                                            }

                                            // Keeps the previous last debited date so it can be
                                            // restored for C-unit taxes when the period count
                                            // shows the inscription is not finished.
                                            var Tmp_cde_DataUltDeb = oInscricao.ins_dataultdeb;

                                            // For units other than C each justification advances
                                            // the last debited date and counts one payment.
                                            if (Taxa.tax_unidmed.ToUpper() != Tax_UnidMed.C.ToString().ToUpper())
                                            {
                                                oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                oInscricao.ins_npagam = (oInscricao.ins_npagam ?? 0) + 1;
                                            }
                                            else
                                            {
                                                // For C units the date moves only for a contiguous
                                                // payment, compared against the start date when no
                                                // debit date exists yet. It must also cover at least
                                                // one whole period, or begin at or before the
                                                // inscription start, or end at or after its end.
                                                if (Justificacao.jus_dtinicio.Value == oInscricao.ins_dataultdeb.GetValueOrDefault(oInscricao.ins_inicio.Value).AddDays(1))
                                                {
                                                    if (Justificacao.jus_quant >= SinalQuantidade
                                                        || Justificacao.jus_dtinicio.Value <= oInscricao.ins_inicio.Value
                                                        || Justificacao.jus_dttermino >= oInscricao.ins_termino)
                                                    {
                                                        oInscricao.ins_dataultdeb = Justificacao.jus_dttermino;
                                                        oInscricao.ins_npagam = (oInscricao.ins_npagam ?? 0) + 1;
                                                    }
                                                }
                                            }
                                            // Periods paid grow by the justification quantity,
                                            // starting from 0 when null.
                                            oInscricao.ins_nperiodos = oInscricao.ins_nperiodos ?? 0;
                                            oInscricao.ins_nperiodos = oInscricao.ins_nperiodos + Justificacao.jus_quant.Value;

                                            if (Taxa != null && Taxa.tax_acumulasessoes == true && Taxa.tax_quant != null && Taxa.tax_quant > 0 && oInscricao.ins_tipo == null)
                                            {
                                                // Session accumulation for normal inscriptions uses
                                                // the same rounding as the detail session count
                                                // above.
                                                var Quant_Refinada = Math.Round(Justificacao.jus_quant ?? 1, 2, MidpointRounding.AwayFromZero);
                                                int TotalSessoes =
                                                Convert.ToInt32(Math.Round(Quant_Refinada * (Taxa.tax_quant ?? 0), 2, MidpointRounding.AwayFromZero));

                                                oInscricao.ins_qtacumulada = (oInscricao.ins_qtacumulada ?? 0) + Convert.ToDecimal(TotalSessoes);
                                            }

                                            if (Taxa.tax_unidmed.ToUpper() != Tax_UnidMed.C.ToString().ToUpper())
                                            {
                                                // For units other than C, the inscription is paid
                                                // once the last debited date reaches its end date.
                                                if (oInscricao.ins_dataultdeb == oInscricao.ins_termino)
                                                {
                                                    oInscricao.ins_pago = 1;
                                                }
                                            }
                                            else
                                            {
                                                // For C units the paid amount grows by quantity
                                                // times unit price. The number of periods is then
                                                // read from spo_selectNumPeriodosInscricao, using
                                                // the tax's proportional start and end settings and
                                                // its twelve period columns.
                                                oInscricao.ins_japago = oInscricao.ins_japago ?? 0;
                                                oInscricao.ins_japago = oInscricao.ins_japago + ((Justificacao.jus_quant ?? 0M) * (Justificacao.jus_punit ?? 0M));

                                                decimal TmpNPeriodos = 0;

                                                var PeriodosPagos = context.spo_selectNumPeriodosInscricao(
                                                                                                    oInscricao.ins_termino, //Data da última dívida paga
                                                                                                    oInscricao.ins_id, //ID da Inscrição
                                                                                                    oInscricao.ins_inicio, //INICIODIVIDA
                                                                                                    oInscricao.ins_termino, //TERMINODIVIDA
                                                                                                    null,
                                                                                                    0,
                                                                                                    0,
                                                                                                    oInscricao.ins_jacancelou,
                                                                                                    oInscricao.ins_cancelarem,
                                                                                                    oInscricao.ins_datatransferencia,
                                                                                                    oInscricao.ins_tipo,
                                                                                                    Taxa.tax_tipo,
                                                                                                    Taxa.tax_unidmed,
                                                                                                    Convert.ToInt16((Taxa.tax_ndias ?? 0)),
                                                                                                    (Taxa.spocenproj.cpr_cfgpropinicio ?? false) ? (Taxa.tax_propinicio ?? false) : false,
                                                                                                    Taxa.spocenproj.cpr_cfgpropinicioforma,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropiniciodia1,
                                                                                                    Taxa.spocenproj.cpr_cfgpropiniciodia1p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropiniciodia2,
                                                                                                    Taxa.spocenproj.cpr_cfgpropiniciodia2p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropiniciodia3,
                                                                                                    Taxa.spocenproj.cpr_cfgpropiniciodia3p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropiniciodia4,
                                                                                                    Taxa.spocenproj.cpr_cfgpropiniciodia4p,
                                                                                                    (Taxa.spocenproj.cpr_cfgpropfim ?? false) ? (Taxa.tax_propfim ?? false) : false,
                                                                                                    Taxa.spocenproj.cpr_cfgpropfimforma,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropfimdia1,
                                                                                                    Taxa.spocenproj.cpr_cfgpropfimdia1p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropfimdia2,
                                                                                                    Taxa.spocenproj.cpr_cfgpropfimdia2p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropfimdia3,
                                                                                                    Taxa.spocenproj.cpr_cfgpropfimdia3p,
                                                                                                    (int?)Taxa.spocenproj.cpr_cfgpropfimdia4,
                                                                                                    Taxa.spocenproj.cpr_cfgpropfimdia4p,
                                                                                                    0,
                                                                                                    Taxa.tax_unidmedren,
                                                                                                    Taxa.tax_quant,
                                                                                                    Taxa.tax_fixos,
                                                                                                    Taxa.tax_per01,
                                                                                                    Taxa.tax_qtpost01,
                                                                                                    (int?)Taxa.tax_fixo01,
                                                                                                    Taxa.tax_per02,
                                                                                                    Taxa.tax_qtpost02,
                                                                                                    (int?)Taxa.tax_fixo02,
                                                                                                    Taxa.tax_per03,
                                                                                                    Taxa.tax_qtpost03,
                                                                                                    (int?)Taxa.tax_fixo03,
                                                                                                    Taxa.tax_per04,
                                                                                                    Taxa.tax_qtpost04,
                                                                                                    (int?)Taxa.tax_fixo04,
                                                                                                    Taxa.tax_per05,
                                                                                                    Taxa.tax_qtpost05,
                                                                                                    (int?)Taxa.tax_fixo05,
                                                                                                    Taxa.tax_per06,
                                                                                                    Taxa.tax_qtpost06,
                                                                                                    (int?)Taxa.tax_fixo06,
                                                                                                    Taxa.tax_per07,
                                                                                                    Taxa.tax_qtpost07,
                                                                                                    (int?)Taxa.tax_fixo07,
                                                                                                    Taxa.tax_per08,
                                                                                                    Taxa.tax_qtpost08,
                                                                                                    (int?)Taxa.tax_fixo08,
                                                                                                    Taxa.tax_per09,
                                                                                                    Taxa.tax_qtpost09,
                                                                                                    (int?)Taxa.tax_fixo09,
                                                                                                    Taxa.tax_per10,
                                                                                                    Taxa.tax_qtpost10,
                                                                                                    (int?)Taxa.tax_fixo10,
                                                                                                    Taxa.tax_per11,
                                                                                                    Taxa.tax_qtpost11,
                                                                                                    (int?)Taxa.tax_fixo11,
                                                                                                    Taxa.tax_per12,
                                                                                                    Taxa.tax_qtpost12,
                                                                                                    (int?)Taxa.tax_fixo12,
                                                                                                    null,
                                                                                                    null
                                                                                                ).FirstOrDefault();

                                                // A null procedure result makes the property access
                                                // throw. The empty catch leaves the count at 0, and
                                                // then neither branch below changes the inscription.
                                                try
                                                {
                                                    TmpNPeriodos = PeriodosPagos.NPeriodos ?? 0;
                                                }
                                                catch (Exception) { }

                                                // Periods paid at or above the computed total close
                                                // the inscription at its end date.
                                                if (TmpNPeriodos != 0 && TmpNPeriodos <= oInscricao.ins_nperiodos)
                                                {
                                                    oInscricao.ins_pago = 1;
                                                    oInscricao.ins_dataultdeb = oInscricao.ins_termino;
                                                }
                                                //Último pagamento do normal, voltar à data correcta
                                                else if (TmpNPeriodos != 0)
                                                {
                                                    // Not yet complete but already dated to the end: the
                                                    // paid flag is cleared and the last debited date
                                                    // saved before this payment is restored.
                                                    if (oInscricao.ins_dataultdeb == oInscricao.ins_termino)
                                                    {
                                                        oInscricao.ins_pago = 0;
                                                        oInscricao.ins_dataultdeb = Tmp_cde_DataUltDeb;
                                                    }
                                                }
                                            }
                                        }

                                        #region Actualizar datas de Movimento de Utilizadores e Sócios Desportivos

                                        // The tax is loaded on demand when the inscription has
                                        // none, before the member state and points steps.
                                        if (oInscricao.spotaxas == null)
                                            oInscricao.spotaxas = context.spotaxas.Where(T => T.tax_id == oInscricao.ins_txpid).FirstOrDefault();

                                        // Member state and points are updated only for normal
                                        // inscriptions with a tax.
                                        if (oInscricao.spotaxas != null && oInscricao.ins_tipo == null)
                                        {
                                            spoindividuos Individuo = context.spoindividuos.Where(I => I.ind_id == oInscricao.ins_indid).FirstOrDefault();
                                            spoentidades Entidade = context.spoentidades.Where(I => I.ent_id == oInscricao.ins_entid).FirstOrDefault();

                                            //Prioridade da modalidade principal dos utilizadores
                                            if (oInscricao.spotaxas.tax_recprincipal == true
                                                && Justificacao.jus_dttermino.Value.Date >= DateTime.Today.Date)
                                            {
                                                // For a main-activity tax whose justification ends
                                                // today or later, the individual, or else the
                                                // entity, becomes active (paid state). Under C units
                                                // this happens only when the debt's ACOBRAREM equals
                                                // its start date.
                                                if (Individuo != null)
                                                {
                                                    if (oInscricao.spotaxas.tax_unidmed != Tax_UnidMed.C.ToString())
                                                    {
                                                        //Utilizador com o Estado alterado para Ativo
                                                        Individuo.ind_estado = (int)EnrollState.EnrollPayd;
                                                        Individuo.ind_dataestado = DateTime.Now;
                                                    }
                                                    else
                                                    {
                                                        // Looks up the debt for this inscription and period,
                                                        // skipping type Q. It must exist, because its fields
                                                        // are read without a null check.
                                                        var Div_de_OInscricao = DividasList.Where(d => d.Data.ins_id == oInscricao.ins_id
                                                                                              && d.Data.ins_tipo != "Q"
                                                                                              && d.Data.INICIODIVIDA == Justificacao.jus_dtinicio
                                                                                              && d.Data.TERMINODIVIDA == Justificacao.jus_dttermino
                                                                                      ).FirstOrDefault();

                                                        if (Div_de_OInscricao.Data.ACOBRAREM == Div_de_OInscricao.Data.INICIODIVIDA)
                                                        {
                                                            //Utilizador com o Estado alterado para Ativo
                                                            Individuo.ind_estado = (int)EnrollState.EnrollPayd;
                                                            Individuo.ind_dataestado = DateTime.Now;
                                                        }
                                                    }
                                                }
                                                else if (Entidade != null)
                                                {
                                                    if (oInscricao.spotaxas.tax_unidmed != Tax_UnidMed.C.ToString())
                                                    {
                                                        //Sócio com o Estado alterado para Ativo
                                                        Entidade.ent_estid = (int)EnrollState.EnrollPayd;
                                                        Entidade.ent_dataestado = DateTime.Now;
                                                    }
                                                    else
                                                    {
                                                        var Div_de_OInscricao2 = DividasList.Where(d => d.Data.ins_id == oInscricao.ins_id
                                                                                                 && d.Data.ins_tipo != "Q"
                                                                                                 && d.Data.INICIODIVIDA == Justificacao.jus_dtinicio
                                                                                                 && d.Data.TERMINODIVIDA == Justificacao.jus_dttermino
                                                                                         ).FirstOrDefault();

                                                        if (Div_de_OInscricao2.Data.ACOBRAREM == Div_de_OInscricao2.Data.INICIODIVIDA)
                                                        {
                                                            //Sócio com o Estado alterado para Ativo
                                                            Entidade.ent_estid = (int)EnrollState.EnrollPayd;
                                                            Entidade.ent_dataestado = DateTime.Now;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (Individuo != null
                                                     && (Individuo.ind_estado == (int)EnrollState.EnrollWait || Individuo.ind_estado == (int)EnrollState.EnrollRenewed))
                                            {
                                                // Other payments move an individual or entity that
                                                // is waiting or renewed into the unpaid state. The
                                                // individual is checked first.
                                                Individuo.ind_estado = (int)EnrollState.EnrollNoPayd;
                                                Individuo.ind_dataestado = DateTime.Now;
                                            }
                                            else if (Entidade != null
                                                     && (Entidade.ent_estid == (int)EnrollState.EnrollWait || Entidade.ent_estid == (int)EnrollState.EnrollRenewed))
                                            {
                                                Entidade.ent_estid = (int)EnrollState.EnrollNoPayd;
                                                Entidade.ent_dataestado = DateTime.Now;
                                            }
                                        }

                                        #endregion Actualizar datas de Movimento de Utilizadores e Sócios Desportivos

                                        #region Mensalidades e Jóias de Inscrição

                                        // Points are awarded only to individuals on taxes that
                                        // have registration, renewal or per-period points, and
                                        // only for details not flagged E13.
                                        if (oInscricao.spotaxas != null && oInscricao.ins_indid != null
                                            && ((oInscricao.spotaxas.tax_pontosins ?? 0) != 0 || (oInscricao.spotaxas.tax_pontosren ?? 0) != 0 || (oInscricao.spotaxas.tax_pontosper ?? 0) != 0)
                                            && Detalhe.cde_E13 != true)
                                        {
                                            int cde_PontosRecom = 0;
                                            int cde_PontosRecom_OrigemTipo = 40;

                                            string m_Descricao = Detalhe.cde_centro + "." + ("0000" + Detalhe.cde_empid.ToString()).Substring(("0000" + Detalhe.cde_empid.ToString()).Length - 3) + "-" + Detalhe.cde_codtd + "-" + Detalhe.cde_numero;

                                            // For special inscriptions, points are awarded on the
                                            // first payment only: the inscription's own points
                                            // when set, otherwise the tax per-period points. For
                                            // type B those points are negated.
                                            if (oInscricao.ins_tipo != null && (oInscricao.ins_pontos ?? 0) != 0 && oInscricao.ins_npagam == 1)
                                            {
                                                cde_PontosRecom = oInscricao.ins_pontos ?? 0;
                                                cde_PontosRecom_OrigemTipo = 40;
                                            }
                                            else if (oInscricao.ins_tipo != null && (oInscricao.ins_pontos ?? 0) == 0 && oInscricao.ins_npagam == 1)
                                            {
                                                cde_PontosRecom = oInscricao.spotaxas.tax_pontosper.Value;
                                                //Processar a inversão de sinais
                                                if (oInscricao.ins_tipo.Equals("B", StringComparison.InvariantCultureIgnoreCase)
                                                || oInscricao.ins_tipo.Equals("B", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    cde_PontosRecom *= -1;
                                                }

                                                cde_PontosRecom_OrigemTipo = 40;
                                            }
                                            else if (oInscricao.ins_tipo == null) //Normal
                                            {
                                                // For a normal inscription, the first period earns
                                                // registration points when it is new, or renewal
                                                // points when it renews another. Later periods earn
                                                // per-period points. The origin codes are 20 for the
                                                // first case and 40 otherwise.
                                                if (Justificacao.jus_dtinicio == oInscricao.ins_inicio && oInscricao.ins_renovoude == null)
                                                {
                                                    //Primeira mensalidade
                                                    cde_PontosRecom = oInscricao.spotaxas.tax_pontosins ?? 0;
                                                    cde_PontosRecom_OrigemTipo = 20;
                                                }
                                                else if (Justificacao.jus_dtinicio == oInscricao.ins_inicio && oInscricao.ins_renovoude != null)
                                                {
                                                    //Primeira mensalidade
                                                    cde_PontosRecom = oInscricao.spotaxas.tax_pontosren ?? 0;
                                                    cde_PontosRecom_OrigemTipo = 20;
                                                }
                                                else
                                                {
                                                    //Restantes mensalidades
                                                    cde_PontosRecom = oInscricao.spotaxas.tax_pontosper ?? 0;
                                                    cde_PontosRecom_OrigemTipo = 40;
                                                }
                                            }

                                            // Zero points write nothing. Otherwise the points are
                                            // recorded against the individual with the document
                                            // reference built above and the detail id.
                                            if (cde_PontosRecom != 0)
                                            {
                                                SetInsertMemberPoints(context,
                                                                      userInvoice.ToString(),
                                                                      oInscricao.ins_indid.ToString(),
                                                                      Master.cma_dataemi,
                                                                      false,
                                                                      cde_PontosRecom_OrigemTipo,
                                                                      Internal.CobrancadeMensalidadesoudeDocumentos + " (" + m_Descricao + ")",
                                                                      cde_PontosRecom,
                                                                      oInscricao.ins_id,
                                                                      null,
                                                                      null,
                                                                      Detalhe.cde_id);
                                            }
                                        }

                                        #endregion Mensalidades e Jóias de Inscrição

                                        //***** Descontos *****
                                        Justificacao.jus_cdeid = DetalheResult.CDE_ID;
                                        // The justification is linked to its detail, and a 0
                                        // percent discount without a code is stored as null, as
                                        // for the detail.
                                        Justificacao.jus_desperc = Justificacao.jus_desperc == 0 && Justificacao.jus_descod == null ? (decimal?)null : Justificacao.jus_desperc;

                                        var outJUS_ID = new System.Data.Entity.Core.Objects.ObjectParameter("JUS_ID", typeof(Guid));

                                        // Inserts the justification with its sign-adjusted
                                        // discounts and the tax unit, and stores the id returned
                                        // by the procedure.
                                        Justificacao.jus_id = context.spo_insertDocumentoDetalheJustificacao(
                                                                                                  Justificacao.jus_cdeid,
                                                                                                  Justificacao.jus_dtinicio,
                                                                                                  Justificacao.jus_dttermino,
                                                                                                  Justificacao.jus_anomes,
                                                                                                  Justificacao.jus_anomesdif,
                                                                                                  Justificacao.jus_quant,
                                                                                                  Justificacao.jus_punit,
                                                                                                  Justificacao.jus_descod,
                                                                                                  Justificacao.jus_desperc,
                                                                                                  Justificacao.jus_desfamcod,
                                                                                                  Justificacao.jus_desfamperc,
                                                                                                  Justificacao.jus_desprocod,
                                                                                                  Justificacao.jus_desproperc,
                                                                                                  Justificacao.jus_valordesconto,
                                                                                                  Justificacao.jus_desqtcod,
                                                                                                  Justificacao.jus_desqtperc,
                                                                                                  Justificacao.jus_valordescquant,
                                                                                                  Justificacao.jus_valormulta,
                                                                                                  Justificacao.jus_codti,
                                                                                                  Justificacao.jus_perciva,
                                                                                                  oInscricao != null && oInscricao.spotaxas != null ? oInscricao.spotaxas.tax_unidmed : null,
                                                                                                  Detalhe.cde_insid,
                                                                                                  Detalhe.cde_codtd,
                                                                                                  outJUS_ID
                                                                                                 ).FirstOrDefault().JUS_ID.Value;
                                    }

                                    // Caso a inscrição tenha taxas de multas, recalcular as dívidas após a gravação
                                    try
                                    {
                                        // Inscriptions on penalty taxes are queued for debt
                                        // recalculation after commit. Any error in this check is
                                        // ignored.
                                        if (oInscricao != null && oInscricao.spotaxas != null)
                                            if (oInscricao.spotaxas.tax_multa == true)
                                            {
                                                Multiplas.Add(oInscricao.ins_id);
                                            }
                                    }
                                    catch (Exception) { }

                                    // For taxes whose tax_unidut parses to R, the bookings of the
                                    // inscription between the earliest justification start and the
                                    // latest end are marked as consumed by this detail. A return
                                    // value other than 1 rolls back.
                                    if (oInscricao != null && oInscricao.spotaxas != null && oInscricao.spotaxas.tax_unidut != null && (Tax_UnidUt)Enum.Parse(typeof(Tax_UnidUt), oInscricao.spotaxas.tax_unidut) == Tax_UnidUt.R)
                                    {
                                        var inicio = Detalhe.spodocumentos_justificacao.Min(p => p.jus_dtinicio);
                                        var termino = Detalhe.spodocumentos_justificacao.Max(p => p.jus_dttermino);

                                        var result = context.spo_MAR_updateMarcacaoRecintos(null, //marc_id_auto
                                                                             null, //marc_id_FK_auto
                                                                             oInscricao.ins_id, //marc_insid
                                                                             6, //marc_idacao - consumir
                                                                             null, //marc_bloqueio
                                                                             null, //marc_estorno
                                                                             null, //marc_tutorid
                                                                             null, //marc_tutorentid
                                                                             inicio, //marc_dataini
                                                                             termino, //marc_datafim
                                                                             null, //marc_hi
                                                                             null, //marc_hf
                                                                             null, //marc_seqmarcid
                                                                             null, //marc_tipomarcacao
                                                                             Detalhe.cde_id, //marc_cdeid
                                                                             Detalhe.cde_centro, //cde_centro
                                                                             Detalhe.cde_codtd, //cde_codtd
                                                                             Detalhe.cde_empid, //cde_empid
                                                                             Detalhe.cde_numero, //cde_numero
                                                                             null, //jusrecampump
                                                                             UserId).ToList()[0].RESULT;
                                        if (result != 1)
                                        {
                                            MessageType = "SYSTEM";
                                            WindowTitle = Internal.OcorreuumErrodeSistema;
                                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                            MessageToPresent = string.Format(Internal.Aaplicacaonaoconseguiumarcaroshorarioscomofacturados, Master.cma_nome, Detalhe.cde_descricao) + ".";
                                            MessageDetails = "";

                                            transaction.Rollback();
                                            context.Dispose();

                                            return;
                                        }
                                    }
                                }

                                #region IVA

                                // VAT rows receive the document number and are inserted one by
                                // one. Their values are the ones checked earlier against the
                                // header fields.
                                foreach (spodocumentos_iva IVA in Master.spodocumentos_iva)
                                {
                                    IVA.diva_numero = Master.cma_numero;

                                    var outDIVA_ID = new System.Data.Entity.Core.Objects.ObjectParameter("DIVA_ID", typeof(Guid));

                                    var result = context.spo_insertDocumentoIVA(
                                                                            IVA.diva_empid,
                                                                            IVA.diva_centro,
                                                                            IVA.diva_codtd,
                                                                            IVA.diva_numero,
                                                                            IVA.diva_ivacod,
                                                                            IVA.diva_codregiao,
                                                                            IVA.diva_codtaxa,
                                                                            IVA.diva_perciva,
                                                                            IVA.diva_incidencia,
                                                                            IVA.diva_valoriva,
                                                                            outDIVA_ID
                                                                           ).FirstOrDefault();

                                    IVA.diva_id = result.DIVA_ID.Value;
                                }

                                #endregion IVA
                            }
                            else
                            {
                                #region Recibos - inserir as novas inscrições

                                // Receipts create missing inscriptions the same way as the other
                                // branch, but without a payment type and without suspension
                                // handling.
                                for (int j = 0; j < Master.spodocumentos_detalhe.Count; j++)
                                {
                                    spodocumentos_detalhe Detalhe = Master.spodocumentos_detalhe.ToList()[j];
                                    Guid? OldID = Detalhe.cde_insid;

                                    var Divida = DividasList.Where(D => D.Data.ins_id == Detalhe.cde_insid).FirstOrDefault();

                                    if (Divida != null && Divida.Data.EXISTENABD != true)
                                    {
                                        ProjectAndUserEnrollement Insc = new ProjectAndUserEnrollement();
                                        Insc.CPR_ID = Divida.Data.ins_cprid;
                                        Insc.IDUSER = userInvoice;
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
                                        Insc.PRO_NOME = null;
                                        Insc.TAX_ID = Divida.Data.ins_txpid;
                                        Insc.TAX_PONTOSINS = Divida.Data.tax_pontosins;
                                        Insc.PRM_ID = Divida.Data.ins_prmid;
                                        Insc.INSTIPO = Divida.Data.ins_tipo;

                                        if (Divida.Data.ins_mpid != null && Divida.Data.ins_mpid == 19) //Cobrança
                                        {
                                            if (Divida.Data.ins_renovoude != null)
                                            {
                                                Insc.INS_COBRADOR =
                                                context.spoinscricoes.FirstOrDefault(d => d.ins_id == Divida.Data.ins_renovoude).ins_cobrador;
                                            }
                                        }

                                        // A failed insert rolls back every document of this run.
                                        Insc.InsertEntidadeInscricao(ref context);
                                        if (Insc.InsertedEnrollementId != System.Guid.Empty)
                                        {
                                            Divida.Data.ins_id = Insc.InsertedEnrollementId;
                                            Divida.Data.EXISTENABD = true;

                                            Detalhe.cde_insid = Divida.Data.ins_id;

                                            for (int i = 0; i < Master.spodocumentos_detalhe.Count; i++)
                                            {
                                                if (Master.spodocumentos_detalhe.ToList()[i].cde_insid == OldID)
                                                {
                                                    Master.spodocumentos_detalhe.ToList()[i].cde_insid = Insc.InsertedEnrollementId;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            MessageType = "SYSTEM";
                                            WindowTitle = Internal.OcorreuumErrodeSistema;
                                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                            MessageToPresent = Internal.AAplicacaonaoconseguiuInseriroregistodanovainscricao;

                                            transaction.Rollback();
                                            context.Dispose();

                                            return;
                                        }
                                    }
                                }

                                #endregion Recibos - inserir as novas inscrições

                                // Receipt details are numbered from 1. They keep their
                                // source-document references (cde_est fields, cde_cdeid,
                                // cde_reserveidrp) and are inserted with cde_rececao set to false.
                                int cde_Linha = 0;
                                // inserir detalhes
                                foreach (var Detalhe in Master.spodocumentos_detalhe)
                                {
                                    cde_Linha += 1;
                                    Detalhe.cde_numero = Master.cma_numero;
                                    Detalhe.cde_nordem = cde_Linha;
                                    System.Data.Entity.Core.Objects.ObjectParameter outCDE_ID = new System.Data.Entity.Core.Objects.ObjectParameter("CDE_ID", typeof(System.Guid));

                                    Detalhe.cde_desperc = Detalhe.cde_desperc == 0 && Detalhe.cde_descod == null ? (decimal?)null : Detalhe.cde_desperc;

                                    spoinscricoes oInscricao = context.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();

                                    var DetalheResult = context.spo_insertDocumentoDetalhe(Detalhe.cde_empid,
                                                                                      Detalhe.cde_centro,
                                                                                      Detalhe.cde_codtd,
                                                                                      Detalhe.cde_numero,
                                                                                      Detalhe.cde_nordem,
                                                                                      Detalhe.cde_insid,
                                                                                      Detalhe.cde_descricao,
                                                                                      Detalhe.cde_descricao2,
                                                                                      Detalhe.cde_quant,
                                                                                      Detalhe.cde_punit,
                                                                                      Detalhe.cde_descod,
                                                                                      Detalhe.cde_desperc,
                                                                                      Detalhe.cde_desfamcod,
                                                                                      Detalhe.cde_desfamperc,
                                                                                      Detalhe.cde_desprocod,
                                                                                      Detalhe.cde_desproperc,
                                                                                      Detalhe.cde_valordesconto,
                                                                                      Detalhe.cde_desqtcod,
                                                                                      Detalhe.cde_desqtperc,
                                                                                      Detalhe.cde_valordescquant,
                                                                                      Detalhe.cde_valormulta,
                                                                                      Detalhe.cde_codti,
                                                                                      Detalhe.cde_perciva,
                                                                                      Detalhe.cde_obs,
                                                                                      false, //cde_rececao
                                                                                      Detalhe.cde_estempid,
                                                                                      Detalhe.cde_estcentro,
                                                                                      Detalhe.cde_estcodtd,
                                                                                      Detalhe.cde_estnumero,
                                                                                      Detalhe.cde_cdeid,
                                                                                      Detalhe.cde_nsessoes,
                                                                                      Detalhe.cde_E13,
                                                                                      Detalhe.cde_reserveidrp,
                                                                                      outCDE_ID).FirstOrDefault();
                                    Detalhe.cde_id = DetalheResult.CDE_ID.Value;

                                    // Cleared so the first justification reloads the inscription
                                    // by the detail's current id.
                                    oInscricao = null;

                                    foreach (var Justificacao in Detalhe.spodocumentos_justificacao)
                                    {
                                        if (oInscricao == null || oInscricao.ins_id != Detalhe.cde_insid)
                                        {
                                            oInscricao = context.spoinscricoes.Where(i => i.ins_id == Detalhe.cde_insid).FirstOrDefault();
                                        }

                                        if (oInscricao == null)
                                        {
                                            MessageType = "SYSTEM";
                                            WindowTitle = Internal.OcorreuumErrodeSistema;
                                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                            MessageToPresent = Internal.AAplicacaonaoconseguiuobterosdadosdaInscricaoaactualizar;
                                            MessageDetails = Internal.PorfavorverifiquequeoregistodeInscricaocontinuaaexistirerepitaoprocesso + ".";

                                            transaction.Rollback();
                                            context.Dispose();

                                            return;
                                        }

                                        //Confirmar que o valor a liquidar não ultrapassa o valor em dívida do documento
                                        decimal ValorInscricao = (oInscricao.ins_preco ?? 0) * (oInscricao.ins_quant ?? 0);
                                        // The detail value is price times quantity plus discounts.
                                        // The same detail total is applied once for each
                                        // justification of the detail.
                                        bool ValorValido = true;
                                        // A discount field that is null counts as zero in
                                        // ValorDetalhe.
                                        var ValorDetalhe = Detalhe.cde_punit * Detalhe.cde_quant + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0);

                                        // For FA and ND documents, paid amount plus this value may
                                        // not exceed price times quantity. For example, 60 already
                                        // paid plus 50 on a 100 invoice gives 110 and is refused.
                                        if (oInscricao.ins_doccodtd.ToUpper().StartsWith("FA") || oInscricao.ins_doccodtd.ToUpper().StartsWith("ND"))
                                        {
                                            if (ValorInscricao < (oInscricao.ins_japago ?? 0) + ValorDetalhe)
                                            {
                                                ValorValido = false;
                                            }
                                        }
                                        else if (oInscricao.ins_doccodtd.ToUpper().StartsWith("NC"))
                                        {
                                            // NC documents carry negative values, so the limit is
                                            // reversed. For example, -60 plus -50 against -100
                                            // gives -110 and is refused.
                                            if (ValorInscricao > (oInscricao.ins_japago ?? 0) + ValorDetalhe)
                                            {
                                                ValorValido = false;
                                            }
                                        }

                                        if (!ValorValido)
                                        {
                                            MessageType = "SYSTEM";
                                            WindowTitle = Internal.OcorreuumErrodeSistema;
                                            MessageTitle = Internal.Naofoipossivelemitirodocumento + "!";
                                            // The message names the source document by centre,
                                            // company (1 when null), type and number.
                                            MessageToPresent = string.Format(Internal.OValorindicadoparaliquidacaododocumento_0_esuperioraovaloremdivida,
                                                                             Documentos.GetDocID(oInscricao.ins_doccentro, oInscricao.ins_docempid ?? 1, oInscricao.ins_doccodtd, oInscricao.ins_docnumero.Value));
                                            MessageDetails = Internal.PorfavorverifiquesenaoforamrealizadasliquidacoesdodocumentoentretantoecasooproblemapersistacontacteoseuAdministradordeSistemas + ".";

                                            transaction.Rollback();
                                            context.Dispose();

                                            return;
                                        }

                                        // After a valid payment the paid amount grows. The
                                        // inscription counts as paid only when price times
                                        // quantity equals the amount paid exactly, and then its
                                        // last debited date becomes the end date.
                                        oInscricao.ins_japago = (oInscricao.ins_japago ?? 0) + ValorDetalhe;
                                        oInscricao.ins_pago = (short)(oInscricao.ins_preco * oInscricao.ins_quant == oInscricao.ins_japago ? 1 : 0);
                                        oInscricao.ins_dataultdeb = oInscricao.ins_pago == 1 ? oInscricao.ins_termino : oInscricao.ins_dataultdeb;
                                        oInscricao.ins_npagam = (oInscricao.ins_npagam ?? 0) + 1;

                                        //***** Descontos *****
                                        Justificacao.jus_cdeid = DetalheResult.CDE_ID;
                                        Justificacao.jus_desperc = Justificacao.jus_desperc == 0 && Justificacao.jus_descod == null ? (decimal?)null : Justificacao.jus_desperc;

                                        var outJUS_ID = new System.Data.Entity.Core.Objects.ObjectParameter("JUS_ID", typeof(Guid));

                                        Justificacao.jus_id = context.spo_insertDocumentoDetalheJustificacao(
                                                                                                  Justificacao.jus_cdeid,
                                                                                                  Justificacao.jus_dtinicio,
                                                                                                  Justificacao.jus_dttermino,
                                                                                                  Justificacao.jus_anomes,
                                                                                                  Justificacao.jus_anomesdif,
                                                                                                  Justificacao.jus_quant,
                                                                                                  Justificacao.jus_punit,
                                                                                                  Justificacao.jus_descod,
                                                                                                  Justificacao.jus_desperc,
                                                                                                  Justificacao.jus_desfamcod,
                                                                                                  Justificacao.jus_desfamperc,
                                                                                                  Justificacao.jus_desprocod,
                                                                                                  Justificacao.jus_desproperc,
                                                                                                  Justificacao.jus_valordesconto,
                                                                                                  Justificacao.jus_desqtcod,
                                                                                                  Justificacao.jus_desqtperc,
                                                                                                  Justificacao.jus_valordescquant,
                                                                                                  Justificacao.jus_valormulta,
                                                                                                  Justificacao.jus_codti,
                                                                                                  Justificacao.jus_perciva,
                                                                                                  oInscricao != null && oInscricao.spotaxas != null ? oInscricao.spotaxas.tax_unidmed : null,
                                                                                                  Detalhe.cde_insid,
                                                                                                  Detalhe.cde_codtd,
                                                                                                  outJUS_ID
                                                                                                 ).FirstOrDefault().JUS_ID.Value;
                                    }
                                }
                            }

                            #region MeioPagamentos

                            // Payment lines for both branches take the document number. A missing
                            // short code is looked up from the payment methods table, and that
                            // type must exist there.
                            foreach (spodocumentos_mpag MP in Master.spodocumentos_mpag)
                            {
                                MP.mpag_numero = Master.cma_numero;

                                if (MP.mpag_sigla == null)
                                {
                                    MP.mpag_sigla = context.spomeiospagamento
                                                       .Where(P => P.mp_id == MP.mpag_mpid)
                                                       .FirstOrDefault()
                                                       .mp_sigla;
                                }

                                // The procedure returns the new payment line id through this
                                // output parameter, which replaces the locally generated id.
                                var outMPAG_ID = new System.Data.Entity.Core.Objects.ObjectParameter("mPAG_ID", typeof(Guid));
                                context.spo_insertDocumentoMPagamento(userInvoice, MP.mpag_empid, MP.mpag_centro, MP.mpag_codtd, MP.mpag_numero, MP.mpag_mpid, MP.mpag_sigla, MP.mpag_valor, MP.mpag_mpnumero, MP.mpag_entidade, default(int?), MP.mpag_data, outMPAG_ID);
                                MP.mpag_id = new Guid(outMPAG_ID.Value.ToString());
                            }

                            #endregion MeioPagamentos

                            #region Actualizar na Tabela de Séries a última nota de cliente usada

                            // Reads the series row for this company, centre and type so its
                            // descriptive fields can be passed back unchanged when the last number
                            // is updated.
                            spotdocumentos tmpSerie = context.spotdocumentos
                                                             .Where(t => t.tdo_empid == Master.cma_empid
                                                                      && t.tdo_deleg == Master.cma_centro
                                                                      && t.tdo_codtd == Master.cma_codtd)
                                                             .FirstOrDefault();

                            try
                            {
                                // Detaching keeps the series row out of the change tracking that
                                // SaveChanges flushes. Errors, such as a missing row, are ignored.
                                context.Entry(tmpSerie).State = EntityState.Detached;
                            }
                            catch (Exception) { }
                            Master.spotdocumentos = tmpSerie;
                            // Records the number just used, the cripta value and the emission date
                            // on the series, so the next document in the loop reads the following
                            // number.
                            context.spo_updateTDocumento(Master.cma_empid,
                                                     Master.cma_centro,
                                                     Master.cma_codtd,
                                                     tmpSerie.tdo_descricao,
                                                     Master.cma_numero,
                                                     tmpSerie.tdo_natureza,
                                                     tmpSerie.tdo_ncopias,
                                                     tmpSerie.tdo_destino,
                                                     tmpSerie.tdo_cntclassificar,
                                                     tmpSerie.tdo_cntcodigo,
                                                     Master.cma_cripta,
                                                     Master.cma_dataemi,
                                                     userInvoice);

                            #endregion Actualizar na Tabela de Séries a última nota de cliente usada
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any exception during persistence rolls back every document of this run.
                        // It is stored for the caller, and issueSuccess stays false.
                        transaction.Rollback();
                        context.Dispose();

                        RegisteredException = exp;

                        return;
                    }

                    // Flushes tracked changes to inscriptions, suspensions, members and components
                    // before commit, so they are committed together with the procedure inserts.
                    context.SaveChanges();
                    transaction.Commit();
                    // Success is reported only after the commit, so a failure before this point
                    // leaves issueSuccess unchanged.
                    issueSuccess = true;

                    //Actualizar as dívidas das inscrições com multas
                    foreach (var item in Multiplas)
                    {
                        if (item.HasValue)
                        {
                            try
                            {
                                // Debt recalculation for penalty inscriptions runs after the
                                // commit. A failure here is ignored and does not undo the issued
                                // documents.
                                context.spo_updateDividasInscricoes(item, null, null, null, null, null, null, true, false);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                #endregion ***** Gravação dos Documentos *****

                // Clears the in-progress flag on the normal path. Early returns and exceptions
                // skip this line.
                EntityInInvoiceProcess = false;
            }
            catch (Exception exp)
            {
                // Errors from validation, the rethrown builder exception and anything else outside
                // the persistence catch end up here, with no message fields set.
                RegisteredException = exp;
            }
        }

        #endregion doEntityInvoiceIssue
    }
}
