/*
 * Adds a voucher to a shopping cart master and removes it again. AddVoucher creates the voucher
 * through the Vouchers class and reads the individual debts tied to the returned registration id.
 * It then adds one cart line priced from those debts and saves. DeleteVoucher finds the issued
 * voucher by external id or by id and deletes it through UserVouchers, then removes every cart
 * line holding that voucher's sale registration id. Both methods save through the shared db
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        private void AddVoucher(portalcarrinhocompras_master master, ShoppingCartVoucherInputParameters item, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, Shared.Utils.Interfaces.ILogger logger)
        {
            int qt = 1;
            Guid? insId;
            {
                // The switch has only a default branch, so every request type takes the same path.
                switch (request.Type)
                {
                    default:
                        var Vou = new global::ESPORT.BLLv3.Vouchers.Vouchers().CreateVoucher(item.VouId, new VoucherInputParameters()
                        {
                            ExternalId = item.ExternalId,
                            IndId = master.Users?.IndId,
                            Action = Actions.Insert,
                            AppType = request.AppType,
                            Language = request.Language
                        }, userID, FirstUser, LstEpo);
                        // The registration id, tax and cost-centre project all come from the first
                        // created voucher; an empty or null result leaves insId null.
                        insId = Vou?.FirstOrDefault()?.InsId;
                        var Tax = db.spotaxas.Find(Vou?.FirstOrDefault()?.TaxId);
                        var cenProj = db.spocenproj.Find(Vou?.FirstOrDefault()?.CprId);
                        // First debt lookup uses today as the limit date.
                        var Div = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, DateTime.Today, (string)null, (Guid?)null, insId, true);
                        // A level-1 debt is treated as a total: its BillValue is overwritten with
                        // the sum of the level-2 values, so children of 10 and 15 give 25.
                        if (Div.Any(c => c.HierarchyLevel == 1))
                        {
                            Div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = Div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                        }
                        // The priced debt is the level-1 entry if one exists, otherwise the first
                        // level-2 entry; when it is missing or zero, debts are fetched again with
                        // a later limit date.
                        if ((Div.FirstOrDefault(c => c.HierarchyLevel == (Div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0) == 0)
                        {
                            try
                            {
                                using (Taxes Taxes = new Taxes())
                                {
                                    // Ordering by date and taking index 1 picks the second payment
                                    // period; with fewer than two periods the index throws, the
                                    // empty catch swallows it, and the first lookup's debts are
                                    // kept.
                                    var dataLimite = Taxes.GetPaymentPeriods(DateTime.Today, Tax, request.Language)
                                        .OrderBy(c => c.Date)
                                        .ToList()[1].Date;
                                    Div = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, dataLimite, (string)null, (Guid?)null, insId, true);
                                    if (Div.Any(c => c.HierarchyLevel == 1))
                                    {
                                        Div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = Div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                                    }
                                }
                            }
                            catch { }
                        }
                        var issuedVoucher = db.spovouchers_issued.FirstOrDefault(v => v.voi_insidvenda == insId);
                        if(issuedVoucher != null)
                        {
                            // A Guid is 16 bytes, so its Base64 form is 24 characters ending in
                            // "=="; keeping the first 22 drops the padding.
                            issuedVoucher.voi_idexterno = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Substring(0, 22);
                        }

                        // Value and description come from the same debt choice as above, with the
                        // tax description as a fallback text; the end date is today plus the
                        // voucher's days to expire, or today when that is absent.
                        master.portalcarrinhocompras.Add(new global::ESPORT.DataModel.portalcarrinhocompras()
                        {
                            cc_insid = insId,
                            cc_cenid = cenProj.cpr_cenid,
                            cc_vouid = item.VouId,
                            cc_qt = qt,
                            cc_dtinicio = DateTime.Today,
                            cc_dttermino = DateTime.Today.AddDays(Vou?.FirstOrDefault()?.DaysToExpire ?? 0),
                            cc_pagarate = DateTime.Today,
                            cc_dtinsert = DateTime.Now,
                            cc_dtmodified = DateTime.Now,
                            cc_valor = Div.FirstOrDefault(c => c.HierarchyLevel == (Div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0,
                            cc_debtdesc = Div.FirstOrDefault(c => c.HierarchyLevel == (Div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? Tax?.tax_descricao
                        });
                        master.ccm_newenroll = true;
                        db.SaveChanges();
                        break;
                }
            }
        }

        private void DeleteVoucher(portalcarrinhocompras_master mast, ShoppingCartVoucherInputParameters item, Guid userID, Guid FirstUser)
        {
            // The issued voucher is looked up by VoiId only when no external id is given.
            var vi = string.IsNullOrEmpty(item.VoiExternalId) ? db.spovouchers_issued.FirstOrDefault(voi => voi.voi_id == item.VoiId) : db.spovouchers_issued.FirstOrDefault(v => v.voi_idexterno == item.VoiExternalId);
            var cart = mast.portalcarrinhocompras.Where(c => c.cc_insid == vi?.voi_insidvenda).ToList();
            if (cart == null || cart.Count == 0)
            {
                // With no matching cart line, a localized 404 fault is raised before anything is
                // deleted.
                throw new System.ServiceModel.Web.WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language, null), System.Net.HttpStatusCode.NotFound);
            }
            // The voucher is deleted through UserVouchers before its cart lines are removed.
            var TaOperationsVoucher = new global::ESPORT.BLLv3.Users.UserVouchers().DeleteVoucher(item.VoiId, new UserVouchersInputParameters()
            {
                ExternalId = item.VoiExternalId,
                Action = Actions.Delete,
                Language = item.Language
            }, FirstUser).FirstOrDefault();
            // Each removal is saved on its own.
            foreach (var c in cart)
            {
                mast.portalcarrinhocompras.Remove(c);
                db.SaveChanges();
            }
        }
    }
}
