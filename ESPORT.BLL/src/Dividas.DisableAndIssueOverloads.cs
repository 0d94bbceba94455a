/*
 * Sets a debit's registration row inactive inside a database transaction, forwards invoice issuing
 * to the longer overloads, and keeps a short-lived cache mark to spot a repeated issue. Both
 * DisableDebitItem overloads open their own context and transaction, mark the spoinscricoes row
 * inactive with the user and time, and commit. Any exception rolls back and gives false. The issue
 * wrappers preset their out values and pass false for the extra flags.
 * CheckCacheForDoubleInvoiceIssue sums item hashes per invoicing user and holds that sum in the
 * web runtime cache for two minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using ESPORT.Interfaces;
using ESPORT.DataModel;
using System.Data.Entity;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        /// <summary>
        /// Returns true only when the matching registration is found, saved and committed.
        /// Otherwise it returns false: a failed guard, no matching row, or an exception.
        /// </summary>
        public static bool DisableDebitItem(spo_selectIndividuoExtractoFinanceiro_Result oItem, Guid UserId)
        {
            // The kind code must be exactly one character and not S in either case. For example,
            // "N" passes, while "s", "S" and "NN" are rejected before any database work.
            if (oItem != null && oItem.CMA_CRIPTA != null && oItem.CMA_CRIPTA.ToUpper() != "S" && oItem.CMA_CRIPTA.Length == 1)
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    // int.MaxValue effectively removes the command time limit for this unit of
                    // work.
                    ctx.Database.CommandTimeout = int.MaxValue;
                    // The connection is opened first so that BeginTransaction starts on it and the
                    // later query and save run inside that transaction.
                    ctx.Database.Connection.Open();
                    using (var oDivTrans = ctx.Database.BeginTransaction())
                    {
                        try
                        {
                            // FirstOrDefault gives null when no row has this id. The transaction
                            // is then disposed without a commit and the method falls through to
                            // return false.
                            spoinscricoes inscdb = ctx.spoinscricoes.Where(I => I.ins_id == oItem.CDE_INSID).FirstOrDefault();
                            if (inscdb != null)
                            {
                                inscdb.ins_status = false;
                                inscdb.ins_opmodified = UserId;
                                inscdb.ins_dtmodified = DateTime.Now;
                                // SaveChanges runs before Commit so the status update belongs to
                                // the transaction being committed.
                                ctx.SaveChanges();
                                oDivTrans.Commit();
                                oDivTrans.Dispose();
                                return true;
                            }
                        }
                        catch
                        {
                            // A rollback can itself throw, so it is wrapped to keep the false
                            // result.
                            try { oDivTrans.Rollback(); }
                            catch { /*no op, could possibly fail if no active transaction exists*/ }
                            return false;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Reads from oItem.Data, and its S check is case-sensitive, so a lowercase "s" passes
        /// here. When the registration has an ins_hodid, the linked booking is updated first, and
        /// only then is the row deactivated.
        /// </summary>
        public static bool DisableDebitItem(Spo_selectDividasIndividuo oItem, Guid UserId)
        {
            if (oItem != null && oItem.Data.ins_tipo != null && oItem.Data.ins_tipo != "S" && oItem.Data.ins_tipo.Length == 1)
            {
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    ctx.Database.CommandTimeout = int.MaxValue;
                    ctx.Database.Connection.Open();
                    using (var oDivTrans = ctx.Database.BeginTransaction())
                    {
                        try
                        {
                            spoinscricoes inscdb = ctx.spoinscricoes.Where(I => I.ins_id == oItem.Data.ins_id).FirstOrDefault();
                            if (inscdb != null)
                            {
                                if (inscdb.ins_hodid != null)
                                {
                                    // First throws when the procedure returns no rows. A RESULT
                                    // other than 1 also throws. Either way the catch rolls back,
                                    // so the registration stays active and false is returned.
                                    if (ctx.spo_MAR_updateMarcacaoRecintos(null, inscdb.ins_hodid, null, 1, null, false, null, null, null, null, "Anulação do abatimento", null, null, null, null, null, null, null, null, false, UserId).First().RESULT != 1)
                                        throw new Exception();
                                }
                                inscdb.ins_status = false;
                                inscdb.ins_opmodified = UserId;
                                inscdb.ins_dtmodified = DateTime.Now;
                                ctx.SaveChanges();
                                oDivTrans.Commit();
                                oDivTrans.Dispose();
                                return true;
                            }
                        }
                        catch
                        {
                            try { oDivTrans.Rollback(); }
                            catch { /*no op, could possibly fail if no active transaction exists*/ }
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Presets the out values because the longer overload takes them by ref. It passes false
        /// for both trailing flags and drops the tax debt list it gets back.
        /// </summary>
        public static void doInvoiceIssue(Guid userInvoice, bool IndividualInInvoiceProcess, List<PaymentData> PaymentWaysList, string change, string changeValue, List<Spo_selectDividasIndividuo> DividasList, string BillingCenter, spo_selectIndividuo_Result IndCurrent, List<spomeiospagamento> PossiblePW, Configuration oConf200, Seller Vendor, Guid UserId, string ESportGlobalConnectionString, out bool CarregouUL, out List<spodocumentos_master> LstMasters, ref ESDataModel ctx)
        {
            List<Spo_selectDividasIndividuo> TaxDividaslst;
            CarregouUL = false;
            LstMasters = null;
            doInvoiceIssue(userInvoice,IndividualInInvoiceProcess, PaymentWaysList, change, changeValue, DividasList, BillingCenter, IndCurrent, PossiblePW, oConf200, Vendor, UserId, ESportGlobalConnectionString, ref CarregouUL, ref LstMasters, ref ctx,false,out TaxDividaslst,false);
        }

        /// <summary>
        /// Issues an organisation's invoices without stopping at deductions; the messages, the
        /// exception and the two results come back through out.
        /// </summary>
        public static void doEntityInvoiceIssue(Guid userInvoice, bool EntityInInvoiceProcess, out string MessageType, out string WindowTitle, out string MessageTitle, out string MessageToPresent, out string MessageDetails, out Exception RegisteredException, List<PaymentData> PaymentWaysList, string change, string changeValue, List<Spo_selectDividasEntidade> DividasList, string BillingCenter, spo_selectEntidade_Result CurrentEntity, List<spomeiospagamento> PossiblePW, Configuration oConf200, Seller Vendor, Guid UserId, string ESportGlobalConnectionString, out bool CarregouUL, out List<spodocumentos_master> LstMasters, ref ESDataModel ctx)
        {
            // Clears every out value before it is passed by ref. The issueSuccess result and the
            // returned tax list are not passed back to the caller.
            MessageType = WindowTitle = MessageTitle = MessageToPresent = MessageDetails = null;
            RegisteredException = null;
            CarregouUL = false;
            LstMasters = null;
            bool issueSuccess = false;
            doEntityInvoiceIssue(userInvoice, EntityInInvoiceProcess, ref MessageType, ref WindowTitle, ref MessageTitle, ref MessageToPresent, ref MessageDetails, ref RegisteredException, PaymentWaysList, change, changeValue, DividasList, BillingCenter, CurrentEntity, PossiblePW, oConf200, Vendor, UserId, ESportGlobalConnectionString, ref CarregouUL, ref LstMasters, ref ctx, false, ref issueSuccess, out List<Spo_selectDividasEntidade> TaxDividaslst);
        }

        /// <summary>
        /// Returns true when the same invoicing user already stored the same summed hash within two
        /// minutes. Otherwise it stores the new sum and returns false. For item hashes 5 and 7, the
        /// sum is 12, and a repeat call within two minutes (in either order) finds 12 and returns
        /// true.
        /// </summary>
        internal static bool CheckCacheForDoubleInvoiceIssue(Guid userInvoice, List<Spo_selectDividasIndividuo> DividasList)
        {
            bool HaveCache = false;
            //check for doubleinvoices werid erros;
            int hash = 0;
            foreach (Spo_selectDividasIndividuo oDivida in DividasList)
            {
                int c = oDivida.GetLongHashCode();
                hash = hash + c;
            }
            try
            {
                System.Web.Caching.Cache _cache = System.Web.HttpRuntime.Cache;
                // The cached value is a boxed int, so Equals compares the number, not the
                // reference.
                if (_cache[userInvoice.ToString()] != null && _cache[userInvoice.ToString()].Equals(hash))
                {
                    HaveCache = true;
                }
                else
                {
                    int TimeOut = 2;
                    // Insert replaces any older entry under this user key. The expiry is absolute,
                    // so a matching repeat does not extend the window.
                    _cache.Insert(userInvoice.ToString(), hash, null, DateTime.Now.AddMinutes(TimeOut), System.Web.Caching.Cache.NoSlidingExpiration);
                }
            }
            catch
            {
                //no op
            }
            // Any cache failure is swallowed, leaving false, so the issue is then treated as not
            // repeated.
            return HaveCache;
        }
    }
}
