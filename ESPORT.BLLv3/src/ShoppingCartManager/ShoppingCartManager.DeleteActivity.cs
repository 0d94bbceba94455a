/*
 * Removes items from a shopping cart master and finds or creates that master, saving each change
 * through the manager's `db` context. `DeleteActivity` takes out every cart line of one package. A
 * line whose fee also belongs to another package still in the cart is moved to that package
 * instead of deleted. An insurance line with no such match is replaced by a new insurance
 * enrollment tied to the earliest-starting remaining line. `GetMaster` fetches the active current
 * cart by session or user and can create it. `DeleteDebts` removes lines by enrollment id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Linq;

using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using ESPORT.Enums;

using System.ServiceModel;
using System.ServiceModel.Web;
using System.Net;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Security.AccessControl;



namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// `item.Id` is compared with `cc_pacid`, so it names a package; lines of other packages
        /// decide whether each removed line is moved or dropped.
        /// </summary>
        private void DeleteActivity(portalcarrinhocompras_master mast, ShoppingCartActivityInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            // Quantity given to the replacement insurance line created below.
            int totalRegistos = 1;
            List<portalcarrinhocompras> camporarrinhocomprasEPO = mast.portalcarrinhocompras.Where(c => c.cc_pacid == item.Id).ToList();
            List<portalpacotes> portalPackEPOOut = new List<portalpacotes>();
            // The `Any` guard leaves `portalPackEPOOut` empty when the cart holds only this
            // package, so neither reassignment branch can match and every line falls to the delete
            // branch.
            if (mast.portalcarrinhocompras.Any(c => c.cc_pacid != item.Id))
            {
                portalPackEPOOut = mast.portalcarrinhocompras.Where(c => c.cc_pacid != item.Id).Select(c => c.portalpacotes).ToList();
            } 

            // `ToList` yields a list, so in practice the count check decides; an empty match means
            // the package is not in this cart and a NotFound fault is raised.
            if (camporarrinhocomprasEPO == null || camporarrinhocomprasEPO.Count() == 0)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language), HttpStatusCode.NotFound);
            }
            foreach (portalcarrinhocompras car in camporarrinhocomprasEPO)
            {
                // Insurance lines get their own handling only when another remaining package also
                // carries an insurance fee; otherwise they go through the checks further down.
                if (car.spoinscricoes.spotaxas.tax_seguro == true)
                {
                    if (portalPackEPOOut.Any(c => c.portalpacotes_taxas.Any(p => p.spotaxas.tax_seguro == true)))
                    {
                        if (portalPackEPOOut.Any(c => c.portalpacotes_taxas.Any(p => p.ptax_taxid == car.spoinscricoes.ins_txpid)))
                        {
                            // The line moves to the first remaining package containing the same
                            // fee id, and the enrollment's package is updated too so cart and
                            // enrollment agree.
                            car.cc_pacid = portalPackEPOOut.Where(c => c.portalpacotes_taxas.Any(p => p.ptax_taxid == car.spoinscricoes.ins_txpid)).FirstOrDefault().pac_id;
                            car.spoinscricoes.ins_pacid = car.cc_pacid;
                            db.SaveChanges();
                        }
                        else
                        {
                            // Only unpaid enrollments (`ins_pago` null or 0) are deleted; for a
                            // paid one the cart line is still removed but the enrollment stays.
                            if (car.spoinscricoes != null && (car.spoinscricoes.ins_pago ?? 0) == 0)
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, car.spoinscricoes.ins_id);
                            }
                            
                            mast.portalcarrinhocompras.Remove(car);

                            // The insurance is re-enrolled from the earliest start date among
                            // lines outside the removed package.
                            DateTime minDate = mast.portalcarrinhocompras.Where(c => c.cc_pacid != item.Id).Min(c => c.cc_dtinicio).Value;

                            // With remaining lines starting on 1 March and 10 March, the 1 March
                            // line is chosen and its package's first insurance fee is used.
                            var carr = mast.portalcarrinhocompras.Where(c => c.cc_pacid != item.Id && c.cc_dtinicio == minDate).FirstOrDefault();
                            var pac = carr.portalpacotes;
                            var txs = pac.portalpacotes_taxas.Where(c => c.spotaxas.tax_seguro == true).FirstOrDefault();
                            var tax = txs.spotaxas;
                            // Payment method used when the fee has no `tax_mp`: the first row of
                            // `spomeiospagamento`.
                            int defMP = db.spomeiospagamento.First().mp_id;

                            Guid insID = ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(
                                ref db, 
                                tax.tax_id, 
                                tax.tax_mp ?? defMP,
                                tax.tax_unidmedEnum, 
                                tax.tax_tipoEnum,
                                tax.tax_unidutEnum, 
                                minDate, 
                                userID, 
                                FirstUser, 
                                LstEpo, 
                                null,
                                txs.ptax_desid, 
                                txs.spodescontos?.des_percdesc
                            );
                            // If the new enrollment's discount code differs from the package
                            // fee's, the code and percentage are copied onto it.
                            if (txs.ptax_desid != null && db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID).ins_descod != txs.ptax_desid)
                            {
                                db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID).ins_descod = txs.ptax_desid;
                                db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID).ins_desperc = txs.spodescontos?.des_percdesc;
                            }

                            // The new line links the chosen package and the new enrollment and
                            // copies centre and payment-until values from the earliest line.
                            mast.portalcarrinhocompras.Add(new portalcarrinhocompras() 
                            { 
                                cc_pacid = pac.pac_id, 
                                cc_insid = insID,
                                cc_cenid = carr.cc_cenid,
                                cc_qt = totalRegistos,
                                cc_dtinicio = minDate,
                                cc_pagarate = carr.cc_pagarate,
                                cc_valorul = item.FreeUseValue, 
                                cc_dtinsert = DateTime.Now, 
                                cc_dtmodified = DateTime.Now 
                            });

                            db.SaveChanges();
                        }

                        // Skips the mandatory-fee and delete checks below, since this insurance
                        // line was already moved or replaced.
                        continue;
                    }
                }

                // A mandatory fee that another remaining package also includes is moved there
                // rather than removed; the inner test repeats this condition.
                if (car.spoinscricoes.spotaxas.tax_obrigatoria == true && portalPackEPOOut.Any(c => c.portalpacotes_taxas.Any(p => p.ptax_taxid == car.spoinscricoes.ins_txpid)))
                {
                    if (portalPackEPOOut.Any(c => c.portalpacotes_taxas.Any(p => p.ptax_taxid == car.spoinscricoes.ins_txpid)))
                    {
                        car.cc_pacid = portalPackEPOOut.Where(c => c.portalpacotes_taxas.Any(p => p.ptax_taxid == car.spoinscricoes.ins_txpid)).FirstOrDefault().pac_id;
                        car.spoinscricoes.ins_pacid = car.cc_pacid;
                        db.SaveChanges();
                    }
                }

                else
                {
                    // Every other line is removed, deleting its enrollment first when unpaid.
                    if (car.spoinscricoes != null && (car.spoinscricoes.ins_pago ?? 0) == 0)
                    {
                        ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, car.spoinscricoes.ins_id);
                    }

                    mast.portalcarrinhocompras.Remove(car);

                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Returns null when no current cart exists and `CreateIfNull` is false, or when `type` is
        /// neither case handled here.
        /// </summary>
        public static portalcarrinhocompras_master GetMaster(ESDataModel db, string id, ShoppingCartTypes type, bool CreateIfNull = false)
        {
            portalcarrinhocompras_master mast = null;

            // Only the key matching `type` is set; the other stays null in the lookup and in any
            // new master.
            string sessionID = type == ShoppingCartTypes.BySessionID ? id : null;
            string userID = type == ShoppingCartTypes.ByUserID ? id : null;

            ESPORT.DataModel.Users login = null;

            switch (type)
            {
                case ShoppingCartTypes.BySessionID:
                    // Only masters with `ccm_status` true and in the Current state are found.
                    mast = db.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_status && c.ccm_sessionid == sessionID && c.ccm_estado == (short)ShoppingCartStatus.Current);
                    break;
                case ShoppingCartTypes.ByUserID:
                    mast = db.portalcarrinhocompras_master.FirstOrDefault(c => c.ccm_status && c.ccm_userid == userID && c.ccm_estado == (short)ShoppingCartStatus.Current);
                    // The user row is loaded only so a newly created master can link to it.
                    login = db.Users.FirstOrDefault(c => c.Id == userID);
                    break;
            }

            if (mast == null && CreateIfNull == true)
            {
                mast = new portalcarrinhocompras_master() 
                {
                    ccm_status = true,
                    ccm_userid = userID,
                    ccm_sessionid = sessionID,
                    ccm_estado = (short)ShoppingCartStatus.Current,
                    ccm_dtinsert = DateTime.Now,
                    Users = login
                };
                db.portalcarrinhocompras_master.Add(mast);
                // Saved at once so the new master exists in the database before the caller adds
                // lines to it.
                db.SaveChanges();
            }

            return mast;
        }

        /// <summary>
        /// Here `item.Id` is compared with `cc_insid`, an enrollment id; matching lines are removed
        /// without touching their enrollments, and a NotFound fault is raised when none match.
        /// </summary>
        private void DeleteDebts(portalcarrinhocompras_master mast, DebtInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            List<portalcarrinhocompras> camporarrinhocomprasEPO = mast.portalcarrinhocompras.Where(c => c.cc_insid == item.Id).ToList();

            if (camporarrinhocomprasEPO == null || camporarrinhocomprasEPO.Count() == 0)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language), HttpStatusCode.NotFound);
            }
            foreach (portalcarrinhocompras car in camporarrinhocomprasEPO)
            {
                mast.portalcarrinhocompras.Remove(car);
                db.SaveChanges();
            }
        }
    }
}
