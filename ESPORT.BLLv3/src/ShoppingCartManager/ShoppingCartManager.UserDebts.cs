/*
 * Builds and refreshes shopping carts whose lines are a user's enrollment debts, checks issued
 * vouchers before use, and applies a voucher's paid periods to a new enrollment. ProcessUserDebts
 * replaces a cart's lines with the supplied debts, and UpdateDebts later recomputes each line's
 * value, description and payment date from the current debt calculation. CheckVoucher only throws
 * localized web faults and changes nothing, while SetInscriptionPaidPeriods writes to the
 * enrollment, the cart line and the voucher. Every method that changes data finishes with one
 * SaveChanges on the shared db context.
 */
using ESPORT.BLLv3.Tasks;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        #region Factory ShoppingCartManager
        public ShoppingCartManager() { }
        #endregion

        #region Private members

        private void ProcessUserDebts(portalcarrinhocompras_master mast, ShoppingCartInputParameters input)
        {
            int qt = 11;
            var debts = input.UserDebts;
            
            // Rejects the request if any of the user's carts in Expired, Pending or Current state
            // already has a line whose enrollment and package both match one of these debts, so a
            // debt cannot sit in two open carts.
            if (mast.Users.portalcarrinhocompras_master.Any(ccm => ((ccm.ccm_estado == (short)ShoppingCartStatus.Expired || ccm.ccm_estado == (short)ShoppingCartStatus.Pending || ccm.ccm_estado == (short)ShoppingCartStatus.Current) && ccm.portalcarrinhocompras != null && ccm.portalcarrinhocompras.Any(cc => cc.cc_insid.HasValue && cc.cc_pacid.HasValue && debts.Any(ins => ins.EnrollmentId == cc.cc_insid && ins.PackageId == cc.cc_pacid)))) )
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaTemUmCarrinhoAssociadoAUmaDasInscricoesDestasDividasParaProsseguirDeveProcederARegularizacaoDoMesmo, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            // Existing lines are dropped so the cart ends up holding exactly the supplied debts.
            mast.portalcarrinhocompras.Clear();

            foreach (var debt in debts)
            {
                // Start, end and payment dates all take the debt's Until value, and every line
                // gets cc_qt of 11.
                mast.portalcarrinhocompras.Add(
                    new portalcarrinhocompras()
                {
                    cc_cenid = debt.Tax.Center.Id,
                    cc_dtinicio = debt.Until,
                    cc_dtinsert = DateTime.Now,
                    cc_dtmodified = DateTime.Now,
                    cc_dttermino = debt.Until,
                    cc_insid = debt.EnrollmentId,
                    cc_pagarate = debt.Until,
                    cc_qt = qt,
                    cc_valor = debt.BillValue,
                    cc_debtdesc = debt.Description
                });
            }
            mast.ccm_newenroll = false;
            db.SaveChanges();
        }

        private void UpdateDebts(DataModel.portalcarrinhocompras_master mast, ShoppingCartInputParameters input, Guid FirstUser)
        {
            foreach (var item in input.debts)
            {
                // Removes double quotes and tries the sortable "s" pattern first, then a general
                // parse of the raw string, and falls back to the current time if both fail.
                DateTime billDate = DateTime.TryParseExact(item.BillDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime t) ? t : DateTime.TryParse(item.BillDate, out t) ? t : DateTime.Now;

                // Cart lines are matched to input items by enrollment id.
                var debt = mast.portalcarrinhocompras.FirstOrDefault(c => c.cc_insid == item.Id);
                var div = BLL.Dividas.GetIndividualDebtsWrapped(db, true, debt.spoinscricoes.ins_indid.Value, DateTime.Now, billDate, null, null, debt.cc_insid, true);
                var topLevel = div.FirstOrDefault(c => c.HierarchyLevel == 1);
                if (topLevel != null)
                {
                    // The level-1 entry's value is replaced by the sum of its level-2 entries;
                    // level-2 values of 10 and 15 give 25.
                    topLevel.BillValue = div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                }

                debt.cc_pagarate = billDate;
                // Value and description come from the level-1 entry when one exists, otherwise
                // from the first level-2 entry.
                debt.cc_valor = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2)).BillValue;
                debt.cc_debtdesc = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2)).DescriptionToPresent;
                debt.cc_dtmodified = DateTime.Now;
            }
            db.SaveChanges();
        }

        private void CheckVoucher(int? voiId,string l)
        {
            var voi = db.spovouchers_issued.Find(voiId);

            if (voi == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OVoucherIndicadoNaoFoiEncontrado, l), System.Net.HttpStatusCode.NotFound);
            }

            if (voi.voi_utilizado == true)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OVoucherIndicadoJaFoiUtilizado, l), System.Net.HttpStatusCode.ExpectationFailed);
            }

            // A missing sale date counts as DateTime.MinValue and a missing validity as 0 days, so
            // either makes the voucher expired. With 30 days of validity, a voucher sold 31 days
            // ago fails.
            if (voi.voi_status != true || voi.voi_datavenda.GetValueOrDefault(DateTime.MinValue).AddDays(voi.spovouchers.vou_validade.GetValueOrDefault(0)) < DateTime.Today)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OVoucherIndicadoNaoEValido, l), System.Net.HttpStatusCode.ExpectationFailed);
            }

            // For quantity vouchers the limit is reached once active enrollments equal vou_qt;
            // with vou_qt 3 and three active enrollments it is rejected. A missing vou_qt counts
            // as 0 and always rejects.
            if (voi.spovouchers.vou_tipo == (short)ESPORT.Enums.VoucherTypes.PorQuantidade && voi.spovouchers.vou_qt.GetValueOrDefault(0) <= (voi.spoinscricoes1 == null ? 0 :voi.spoinscricoes1.Where(ins => ins.ins_status == true).Count()))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OVoucherIndicadoJaFoiUtilizado, l), System.Net.HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Set enrollment data applying the voucher details
        /// </summary>
        /// <param name="newEnrollment">Enrollment object passed by reference</param>
        /// <param name="cart">Cart to change the debt value to zero, if required</param>
        /// <returns>Always true</returns>
        private bool SetInscriptionPaidPeriods(spoinscricoes newEnrollment, portalcarrinhocompras cart)
        {
            spovouchers_issued voucher = db.spovouchers_issued.Find(newEnrollment.ins_voiid);
            spoinscricoes enroll = newEnrollment;

            // Periods come from the first voucher detail, or 0 if there is none. Enum.Parse throws
            // if the tax type or unit string matches no member.
            enroll.ins_dataultdeb = BLL.Dividas.LastDayofPeriod(voucher.spovouchers.spovouchers_details.FirstOrDefault()?.vod_periodos.GetValueOrDefault(0) ?? 0,
                newEnrollment.ins_inicio.Value,
                newEnrollment.ins_termino.Value,
                (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), newEnrollment.spotaxas.tax_tipo),
                (Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), newEnrollment.spotaxas.tax_unidmed),
                newEnrollment.spotaxas.tax_ndias
                );

            // When the covered periods reach the enrollment end, the enrollment is marked paid and
            // the cart line costs nothing.
            if (enroll.ins_dataultdeb >= newEnrollment.ins_termino)
            {
                newEnrollment.ins_pago = 1;
                cart.cc_valor = 0;
            }

            // Update Voucher para garantir a manutenção de todos os vouchers com inscrição criada
            voucher.voi_indid = newEnrollment.ins_indid;
            // Recomputed on each call: true only for quantity vouchers whose active enrollments
            // have reached vou_qt, so any other type is set to false.
            voucher.voi_utilizado = voucher.spovouchers.vou_tipo == (short)ESPORT.Enums.VoucherTypes.PorQuantidade && voucher.spoinscricoes1 != null && voucher.spoinscricoes1.Where(ins => ins.ins_status == true).Count() >= voucher.spovouchers.vou_qt.GetValueOrDefault(0);

            // Marca o periodo em que o voucher foi utilizado
            if(voucher.voi_utilizado == true)
            {
                voucher.voi_datautilizacao = DateTime.Now;
            }

            // Saves the enrollment, cart line and voucher changes together.
            db.SaveChanges();

            return true;
        }

        #endregion

    }

    #region Tasks

    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Static, so it is shared by every manager instance in the process.
        /// </summary>
        private static bool _isCheckingForExpiredCarts = false;
        /// <summary>
        /// Public and static, set once when the type is initialized.
        /// </summary>
        public static DateTime _configurationTimestamp = DateTime.Now;
        /// <summary>
        /// Holds the process-wide ScheduledManager instance.
        /// </summary>
        private readonly ScheduledManager CartScheduler = ScheduledManager.Instance;
        private readonly int ConfigurationTTL = 30;
    }
    #endregion
}
