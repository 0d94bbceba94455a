/*
 * Moves a guest's shopping cart into the logged-in user's cart and then removes items that the
 * user's current state does not allow. It finds the guest and user cart masters, merges or re-owns
 * the guest items, and applies a fixed series of removal passes. Each pass drops items from both
 * the tracked collection and the context, deleting the linked enrollment or voucher through the
 * shared Enrollments helpers. Flags set along the way choose the lines of a localized HTML
 * message; null is returned when none of the checked flags is set.
 */
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Returns null unless some removal flag is set; otherwise returns the localized message
        /// text in culture l. A blank sessionId, or no guest cart for it, means nothing is changed
        /// and null is returned.
        /// </summary>
        public string HandleUserLogin(string userId, string sessionId, string l)
        {
            // Each removed-by flag records one reason for dropping items and picks one message
            // line at the end; several can be true at once.
            var removedByPendingPayment = false;
            var removedByAgeGroup = false;
            var removedByAlreadyExistingEnrollment = false;
            var removedByDifferentEnrollmentPeriod = false;
            var removedByDifferentClientGroup = false;
            var removedByDifferentFederation = false;
            var removedByTaxCategoriesNotOnVoucher = false;
            var removedByTaxGroupsNotOnVoucher = false;
            var removedByBirthdateNotOnVoucher = false;
            // These two hold whether the user already had an active cart with package items in
            // pending or expired state; they are read before the guest items are merged.
            var hasPendingPayment = false;
            var hasExpiredPayment = false;

            string ret;

            // The guest cart is keyed by session id, so without one there is nothing to merge.
            if (!String.IsNullOrWhiteSpace(sessionId))
            {
                hasPendingPayment = db.portalcarrinhocompras_master.Any(c => c.ccm_userid == userId && c.ccm_status == true &&
                    c.portalcarrinhocompras.Any(p => p.cc_pacid != null) &&
                    c.ccm_estado == (short)ShoppingCartStatus.Pending);

                hasExpiredPayment = db.portalcarrinhocompras_master.Any(c => c.ccm_userid == userId && c.ccm_status == true &&
                    c.portalcarrinhocompras.Any(p => p.cc_pacid != null) &&
                    c.ccm_estado == (short)ShoppingCartStatus.Expired);

                // The individual record linked to the user is used both as the new owner of the
                // guest enrollments and for the client group and IBAN checks below.
                var ind = db.Users.FirstOrDefault(c => c.Id == userId).spoindividuos;
                var indid = ind.ind_id;

                var masterGuest = GetMaster(db, sessionId, ShoppingCartTypes.Guest, false);
                var masterUser = GetMaster(db, userId, ShoppingCartTypes.User, false);

                if (masterGuest != null)
                {
                    foreach (var item in masterGuest.portalcarrinhocompras)
                    {
                        // For a package item, the tax row whose ptax_tipo matches the item's
                        // cc_tipo gives the package discount; if it has a discount id that differs
                        // from the enrollment's, the id and its percentage are copied onto the
                        // enrollment.
                        if (item.cc_pacid != null && item.portalpacotes.portalpacotes_taxas.FirstOrDefault(p => p.ptax_tipo == item.cc_tipo).ptax_desid != null && item.spoinscricoes.ins_descod != item.portalpacotes.portalpacotes_taxas.FirstOrDefault(p => p.ptax_tipo == item.cc_tipo).ptax_desid)
                        {
                            item.spoinscricoes.ins_descod = item.portalpacotes.portalpacotes_taxas.FirstOrDefault(p => p.ptax_tipo == item.cc_tipo).ptax_desid;
                            item.spoinscricoes.ins_desperc = item.portalpacotes.portalpacotes_taxas.FirstOrDefault(p => p.ptax_tipo == item.cc_tipo).spodescontos?.des_percdesc;
                        }
                        // Every guest enrollment is reassigned to the logged-in individual.
                        item.spoinscricoes.ins_indid = indid;
                    }

                    // When the user already has a cart, the guest items are added to it and saved,
                    // and only then is the guest cart deleted.
                    if (masterUser != null)
                    {
                        foreach (var j in masterGuest.portalcarrinhocompras)
                        {
                            masterUser.portalcarrinhocompras.Add(j);
                        }
                        db.SaveChanges();

                        db.portalcarrinhocompras.RemoveRange(masterGuest.portalcarrinhocompras);
                        db.portalcarrinhocompras_master.Remove(masterGuest);
                        db.SaveChanges();
                    }
                    else
                    {
                        // With no user cart, the guest master itself becomes the user cart by
                        // dropping its session id and setting the user id.
                        masterUser = masterGuest;
                        masterUser.ccm_sessionid = null;
                        masterUser.ccm_userid = userId;
                        db.SaveChanges();
                    }

                    // When the user already has a pending or expired paid cart, every item whose
                    // enrollment carries a discount code is dropped and its enrollment deleted.
                    if ((hasPendingPayment || hasExpiredPayment) &&
                        masterUser.portalcarrinhocompras.Any(p => p.spoinscricoes.ins_descod != null))
                    {
                        removedByPendingPayment = true;

                        var pendingPaymentIds = masterUser.portalcarrinhocompras.Where(p => p.spoinscricoes.ins_descod != null).ToList();

                        foreach (var i in pendingPaymentIds)
                        {
                            ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, i.cc_insid.Value);
                            db.portalcarrinhocompras.Remove(i);
                            masterUser.portalcarrinhocompras.Remove(i);
                        }
                    }

                    // Voucher items are checked one by one against the individual's running
                    // voucher enrollments.
                    if (masterUser.portalcarrinhocompras.Any(p => p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(c => c.ptax_tipo == Tax_Tipo.eVoucher.ToString())))
                    {
                        // The first individual whose sposaft has saft_id 2 is looked up once; its
                        // id is passed to DeleteVoucher for every voucher removed in this loop.
                        var firstUser = db.spoindividuos.FirstOrDefault(p => p.sposaft.saft_id == 2);

                        foreach (var item in masterUser.portalcarrinhocompras.Where(p => p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(c => c.ptax_tipo == Tax_Tipo.eVoucher.ToString())).ToList())
                        {
                            var removeByAge = false;
                            var removeByMonthOfBirthday = false;
                            var removeByMonthAfterBirthday = false;

                            // lstNotFit holds the voucher details with a positive vod_ageperc. If
                            // that list is empty, the voucher has no such rule and the checks below
                            // keep the item.
                            var lstNotFit = item.spovouchers.spovouchers_details.Where(c => c.vod_ageperc != null && c.vod_ageperc > 0).ToList() ?? new List<spovouchers_details>();
                            // Existing enrollments of this individual that are active, have
                            // started, and are still running: cancelled ones until their
                            // cancellation date, others until their end date. They must be
                            // eVoucher taxes that are neither insurance nor mandatory, must have
                            // no cart row or a cart row outside this cart, and are skipped when
                            // the start equals the cancellation date and the last debit is before
                            // the start.
                            var lstIns = db.spoinscricoes.Where(c => c.ins_indid == indid &&
                                c.ins_status == true && c.ins_inicio <= DateTime.Today &&
                                ((c.ins_jacancelou == true && c.ins_cancelarem >= DateTime.Today) ||
                                    ((c.ins_jacancelou == false || c.ins_jacancelou == null) && c.ins_termino >= DateTime.Today)) &&
                                (c.portalcarrinhocompras.Count == 0 || c.portalcarrinhocompras.Any(p => p.cc_ccmid != masterUser.ccm_id)) &&
                                !(c.ins_cancelarem.HasValue && c.ins_inicio == c.ins_cancelarem && c.ins_dataultdeb < c.ins_inicio) &&
                                c.spotaxas.tax_tipo != null && c.spotaxas.tax_tipo == Tax_Tipo.eVoucher.ToString() && (c.spotaxas.tax_seguro == null || c.spotaxas.tax_seguro == false) &&
                                (c.spotaxas.tax_obrigatoria == null || c.spotaxas.tax_obrigatoria == false)).ToList();

                            // Each of the three checks asks whether no existing enrollment matches
                            // any vod_ageperc value, compared in turn with tax_idade,
                            // tax_mesaniversario and tax_mesapaniversario. With details valued 10
                            // and 20 and an empty lstIns, All over an empty list is true, so all
                            // three checks pass and the item is removed.
                            if (lstNotFit.Any() && lstNotFit.All(x => lstIns.All(p => p.spotaxas.tax_idade != x.vod_ageperc)))
                            {
                                removeByAge = true;
                                removedByBirthdateNotOnVoucher = true;
                            }

                            if (lstNotFit.Any() && lstNotFit.All(x => lstIns.All(p => p.spotaxas.tax_mesaniversario != x.vod_ageperc)))
                            {
                                removeByMonthOfBirthday = true;
                                removedByTaxCategoriesNotOnVoucher = true;
                            }

                            if (lstNotFit.Any() && lstNotFit.All(x => lstIns.All(p => p.spotaxas.tax_mesapaniversario != x.vod_ageperc)))
                            {
                                removeByMonthAfterBirthday = true;
                                removedByTaxGroupsNotOnVoucher = true;
                            }

                            if (removeByAge || removeByMonthOfBirthday || removeByMonthAfterBirthday)
                            {
                                // Passes the first issued voucher of the enrollment, which may be
                                // null, before the item leaves both the cart collection and the
                                // context.
                                ESPORT.BLL.Enrollments.DeleteVoucher(db, item.cc_insid.Value, item.spoinscricoes.spovouchers_issued.FirstOrDefault(), false, firstUser.ind_id);
                                masterUser.portalcarrinhocompras.Remove(item);
                                db.portalcarrinhocompras.Remove(item);
                            }
                        }
                    }

                    // The client group test does not depend on the item, so when the individual's
                    // group is not eVoucher, any voucher item triggers this pass.
                    if (masterUser.portalcarrinhocompras.Any(p => p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(c => c.ptax_tipo == Tax_Tipo.eVoucher.ToString()) &&
                        ind.sposaft.saft_id != (int)Client_Group.eVoucher))
                    {
                        removedByDifferentClientGroup = true;

                        // Removal is by package id, so all items of a package that holds a voucher
                        // tax go, including items of that package without one.
                        var pacIds = masterUser.portalcarrinhocompras.Where(p => p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(c => c.ptax_tipo == Tax_Tipo.eVoucher.ToString()) &&
                            ind.sposaft.saft_id != (int)Client_Group.eVoucher).Select(p => p.cc_pacid).Distinct().ToList();

                        foreach (var pacId in pacIds)
                        {
                            foreach (var item in masterUser.portalcarrinhocompras.Where(p => p.cc_pacid == pacId).ToList())
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, item.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(item);
                                masterUser.portalcarrinhocompras.Remove(item);
                            }
                        }
                    }

                    // Items whose enrollment belongs to another individual are kept only when this
                    // user has an IBAN (ind_nib) filled in.
                    if (masterUser.portalcarrinhocompras.Any(c => c.cc_insid != null && c.spoinscricoes.ins_indid != ind.ind_id) && string.IsNullOrEmpty(ind.ind_nib))
                    {
                        removedByDifferentFederation = true;

                        // As above, the whole package of each such item is dropped, not just the
                        // mismatched item.
                        foreach (var i in masterUser.portalcarrinhocompras.Where(c => c.cc_insid != null && c.spoinscricoes.ins_indid != ind.ind_id).Select(c => c.cc_pacid)
                            .Distinct().ToList())
                        {
                            foreach (var item in masterUser.portalcarrinhocompras.Where(c => c.cc_pacid == i).ToList())
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, item.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(item);
                                masterUser.portalcarrinhocompras.Remove(item);
                            }
                        }
                    }
                    
                    // Only one voucher item is kept per tax id (ins_ptaxid): the one with the
                    // highest cc_id. Items with cc_id 40 and 52 on the same tax leave 52. No
                    // message flag is set by this pass.
                    if (masterUser.portalcarrinhocompras.Any(p => p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(p2 => p2.ptax_tipo == Tax_Tipo.eVoucher.ToString())))
                    {
                        foreach (var i in (from p in masterUser.portalcarrinhocompras.ToList()
                                           where p.portalpacotes != null && p.portalpacotes.portalpacotes_taxas.Any(p2 => p2.ptax_tipo == Tax_Tipo.eVoucher.ToString())
                                           select p.spoinscricoes.ins_ptaxid).Distinct().ToList())
                        {
                            var maxCcId = masterUser.portalcarrinhocompras.Where(p => p.spoinscricoes.ins_ptaxid == i).Max(c => c.cc_id);

                            var dropPrevious = masterUser.portalcarrinhocompras.Where(p => p.spoinscricoes.ins_ptaxid == i && p.cc_id != maxCcId).ToList();

                            foreach (var j in dropPrevious)
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, j.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(j);
                                masterUser.portalcarrinhocompras.Remove(j);
                            }
                        }
                    }

                    // The flag is set when any item has an enrollment that is not cancelled and
                    // ends today or later, before any item in this pass is dropped.
                    if (masterUser.portalcarrinhocompras.Any(p => p.spoinscricoes.ins_termino >= DateTime.Today && (p.spoinscricoes.ins_jacancelou == false || p.spoinscricoes.ins_jacancelou == null)))
                    {
                        removedByDifferentEnrollmentPeriod = true;

                        // Grouping is by package group (pac_grupo); each group comes from an item
                        // still in the cart, so the Max below always has input.
                        var notValidForDatesIds = masterUser.portalcarrinhocompras.Where(p => p.portalpacotes != null && p.spoinscricoes.ins_termino >= DateTime.Today && (p.spoinscricoes.ins_jacancelou == false || p.spoinscricoes.ins_jacancelou == null))
                            .Select(p => p.portalpacotes.pac_grupo).Distinct().ToList();

                        foreach (var i in notValidForDatesIds)
                        {
                            var maxCcId = masterUser.portalcarrinhocompras.Where(p => p.portalpacotes != null && p.portalpacotes.pac_grupo == i).Max(c => c.cc_id);
                            var pacId = masterUser.portalcarrinhocompras.FirstOrDefault(p => p.portalpacotes != null && p.portalpacotes.pac_grupo == i).cc_pacid.Value;

                            // Within a group, every item except the highest cc_id is dropped.
                            // Group items with cc_id 7, 9 and 12 keep 12 only.
                            var dropPrevious = masterUser.portalcarrinhocompras.Where(p => p.portalpacotes != null && p.portalpacotes.pac_grupo == i && p.cc_id != maxCcId).ToList();

                            foreach (var j in dropPrevious)
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, j.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(j);
                                masterUser.portalcarrinhocompras.Remove(j);
                            }
                        }
                        db.SaveChanges();
                    }

                    if (masterUser.portalcarrinhocompras.Any())
                    {
                        // The start and end bound the range of end dates of items still running;
                        // if either result is null, today is used instead.
                        var start = masterUser.portalcarrinhocompras?.Where(p => p.spoinscricoes.ins_termino >= DateTime.Today)?.Min(c => c.spoinscricoes.ins_termino) ?? DateTime.Today;
                        var end = masterUser.portalcarrinhocompras?.Where(p => p.spoinscricoes.ins_termino >= DateTime.Today)?.Max(c => c.spoinscricoes.ins_termino) ?? DateTime.Today;

                        // Existing enrollments linked to a cart count below only when that cart
                        // master is active and its ccm_estado is not this value.
                        var estado = 0;
                        // Voucher enrollments of the individual whose active span overlaps start
                        // to end. A cancelled one counts only if its cancellation date is on or
                        // after start and later than its own start.
                        var lstIns = db.spoinscricoes.Where(c => c.ins_indid == indid && c.ins_status == true &&
                                    ((c.ins_jacancelou == true && c.ins_cancelarem >= start && c.ins_cancelarem > c.ins_inicio) ||
                                        ((c.ins_jacancelou == false || c.ins_jacancelou == null) && c.ins_termino >= start)) && c.ins_inicio <= end && 
                                    (!c.portalcarrinhocompras.Any() || c.portalcarrinhocompras.Any(p => p.portalcarrinhocompras_master.ccm_status == true && p.portalcarrinhocompras_master.ccm_estado != estado)) &&
                                    c.spotaxas.tax_tipo != null && c.spotaxas.tax_tipo == Tax_Tipo.eVoucher.ToString()).ToList();

                        // An overlapping enrollment tied to a birthday month and to an age or
                        // category makes the cart drop every item whose voucher has a category
                        // percentage detail.
                        if (lstIns.Any(c => (c.spotaxas.tax_mesaniversario != null || c.spotaxas.tax_mesapaniversario != null) && (c.spotaxas.tax_idade != null || c.spotaxas.tax_categ != null)))
                        {
                            removedByAlreadyExistingEnrollment = masterUser.portalcarrinhocompras.Any(p => p.spovouchers.spovouchers_details.Any(c => c.vod_categperc != null));

                            foreach (var i in masterUser.portalcarrinhocompras.Where(p => p.spovouchers.spovouchers_details.Any(c => c.vod_categperc != null)).ToList())
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, i.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(i);
                                masterUser.portalcarrinhocompras.Remove(i);
                            }
                        }
                        // An overlapping enrollment with no birthday month but with an age or
                        // category makes the cart drop every item whose voucher has an age
                        // percentage detail.
                        if (lstIns.Any(c => (c.spotaxas.tax_mesaniversario == null && c.spotaxas.tax_mesapaniversario == null) && (c.spotaxas.tax_idade != null || c.spotaxas.tax_categ != null)))
                        {
                            // This assignment replaces the flag's earlier value, so it ends up
                            // true only if this step finds matching items.
                            removedByDifferentEnrollmentPeriod = masterUser.portalcarrinhocompras.Any(p => p.spovouchers.spovouchers_details.Any(c => c.vod_ageperc != null));

                            foreach (var i in masterUser.portalcarrinhocompras.Where(p => p.spovouchers.spovouchers_details.Any(c => c.vod_ageperc != null)).ToList())
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, i.cc_insid.Value);
                                db.portalcarrinhocompras.Remove(i);
                                masterUser.portalcarrinhocompras.Remove(i);
                            }
                        }
                    }

                    // Persists the removals made since the last save, including the voucher passes
                    // when the pass above did not run.
                    db.SaveChanges();
                }
            }

            ret = null;

            // removedByDifferentFederation is not part of this test, so its message is used only
            // when none of these flags is set.
            if (removedByAgeGroup || removedByPendingPayment || removedByAlreadyExistingEnrollment || removedByDifferentEnrollmentPeriod
                || removedByDifferentClientGroup || removedByBirthdateNotOnVoucher || removedByTaxGroupsNotOnVoucher || removedByTaxCategoriesNotOnVoucher)
            {
                // The header is followed by one line per reason, each starting with "-" and ending
                // with an HTML line break.
                ret = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ForamRemovidosAlgunsItemsDoSeuCarrinhoDeComprasPelosSeguintesMotivos, l);
                // Both the pending and the expired line can appear, since the two states were
                // checked separately.
                if (removedByPendingPayment && hasPendingPayment)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.TemUmCarrinhoDeComprasComUmPagamentoPendenteNaoEPossivelInscreverEmNovasAtividadesAteOMesmoEstarRegularizado, l) + "<br />";
                }
                if (removedByPendingPayment && hasExpiredPayment)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.TemUmCarrinhoDeComprasComUmPagamentoExpiradoNaoEPossivelInscreverEmNovasAtividadesAteOMesmoEstarRegularizado, l) + "<br />";
                }
                if (removedByDifferentEnrollmentPeriod || removedByAlreadyExistingEnrollment)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.JaTemUmaInscricaoAtivaQueNaoLhePermiteAInscricaoNoPlano, l) + "<br />";
                }
                if (removedByDifferentClientGroup)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OSeuSegmentoNaoPermiteInscreverNestePlano, l) + "<br />";
                }
                if (removedByAgeGroup)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ASuaIdadeNaoPermiteInscreverNestePlano, l) + "<br />";
                }
                if (removedByTaxCategoriesNotOnVoucher)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OSeuSegmentoNaoPermiteInscreverEmNenhumDosPlanosQueEsteVoucherOferece, l) + "<br />";
                }
                if (removedByTaxGroupsNotOnVoucher)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ASuaIdadeNaoPermiteInscreverEmNenhumDosPlanosQueEsteVoucherOferece, l) + "<br />";
                }
                if (removedByBirthdateNotOnVoucher)
                {
                    ret += "-" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.JaTemUmaInscricaoQueNaoPermiteAdicionarNenhumDosPlanosQueEsteVoucherOferece, l) + "<br />";
                }

                // The closing advice follows an extra line break after the reason lines.
                ret += "<br />" + Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.DeveConsultarOSeuCarrinhoDeComprasECasoNecessarioVoltarAAdicionarOsPlanosCorretos, l);
            }
            else if (removedByDifferentFederation)
            {
                // Federation-only message: header, the IBAN reason, two line breaks, then the same
                // closing advice.
                ret = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ForamRemovidosAlgunsItemsDoSeuCarrinhoDeComprasPelosSeguintesMotivos, l) + "-" +
                    Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParaSeInscreverNestePlanoTemDePreencherOIBANNosSeusDadosPessoais, l) + "<br /><br />" +
                    Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.DeveConsultarOSeuCarrinhoDeComprasECasoNecessarioVoltarAAdicionarOsPlanosCorretos, l);
            }
            return ret;
        }
    }
}
