/*
 * Adds a package ticket to a shopping cart master, either by merging it into an existing cart line
 * or by creating a new enrollment and cart line. The start date comes from the request. If the
 * cart already has a line for the same ticket on that day, UpdateTicket receives the combined
 * quantity. Otherwise an enrollment is inserted, its debts are fetched and priced, and a new line
 * is added. All changes tracked on the shared db context are persisted by a single SaveChanges at
 * the end.
 */
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager:BaseManager
    {
        private void AddTicket(portalcarrinhocompras_master mast, ShoppingCartTicketInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {

            Guid? insID;
            if (item.Id == -1)
            {
                var spor = db.portalbilpacotes.FirstOrDefault(c => c.bil_id == item.Id);
            }
            else
            {
                var bil = db.portalbilpacotes.FirstOrDefault(c => c.bil_id == item.Id);
                var cenId = bil.spotaxas.spocenproj.cpr_cenid;

                DateTime fvalue = new DateTime();
                // Tries the ISO sortable format first, with quotes stripped as from JSON, then any
                // parsable form; failure yields MinValue, which is rejected below.
                DateTime startDate =
                    DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out fvalue)
                        ? fvalue
                        : DateTime.TryParse(item.StartDate, out fvalue) ? fvalue : DateTime.MinValue;
                if(startDate == DateTime.MinValue)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, item.Language), HttpStatusCode.ExpectationFailed);


                if (mast.portalcarrinhocompras.Any(c=> c.cc_bilid == bil.bil_id && c.cc_dtinicio.Value.Date == startDate))
                {
                 // The existing line's quantity is added to the requested one, so 2 in the cart
                 // plus 3 requested sends 5 to UpdateTicket, and OldDate identifies the line being
                 // replaced.
                 item.Quantity = item.Quantity + (int) mast.portalcarrinhocompras.FirstOrDefault(c => c.cc_bilid == bil.bil_id && c.cc_dtinicio.Value.Date == startDate).cc_qt.GetValueOrDefault();
                    item.OldDate = ESPORT.COM.DateUtils.ToJsonDate(mast.portalcarrinhocompras.FirstOrDefault(c => c.cc_bilid == bil.bil_id && c.cc_dtinicio.Value.Date == startDate).cc_dtinicio.Value);
                    UpdateTicket(mast,item,userID,FirstUser,LstEpo);
                }
                else
                {
                    // A null ID means no enrollment was created, which is reported as a localized
                    // fault.
                    insID = BLL.Enrollments.InsertPackageTicketEnrollments(ref db, bil, startDate, item.Quantity, userID, FirstUser);
                    if (!insID.HasValue)
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelAdicionarOitem,
                                item.Language), HttpStatusCode.ExpectationFailed);

                    db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID).ins_bilid = item.Id;
                    var div = BLL.Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, startDate, null, null, insID, true);
                   
                    
                    // The top-level debt's value is replaced by the sum of its level 2 children,
                    // so the cart shows the package total.
                    if (div.Any(c => c.HierarchyLevel == 1))
                        div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);

                        // Price and description come from the level 1 debt when one exists, else
                        // from the first level 2 debt, falling back to 0 and the tax description.
                        mast.portalcarrinhocompras.Add(new portalcarrinhocompras()
                        {
                            cc_insid = insID,
                            cc_cenid = cenId,
                            cc_bilid = item.Id,
                            cc_dtinicio = startDate,
                            cc_qt = item.Quantity,
                            cc_dtinsert = DateTime.Now,
                            cc_dtmodified = DateTime.Now,
                            cc_valor = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 00,
                            cc_debtdesc = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? bil.spotaxas.tax_descricao
                        }
                        );
                }
                // Marks the cart as holding new enrollments on both the merge and insert paths.
                mast.ccm_newenroll = true;
            }
            // Persists the enrollment, its ticket link and the cart changes together.
            db.SaveChanges();
            return;
        }
    }
}
