/*
 * Moves a ticket in the shopping cart from one date to another and resets its quantity, rebuilding
 * the linked enrollment and its cart line. UpdateTicket checks both dates, finds the old cart
 * line, checks the package's weekly schedule and the day's closing time, then works inside a
 * database transaction. In it, the old enrollment and cart line are deleted and a new enrollment
 * is inserted through the shared BLL Enrollments helpers. After commit, the new enrollment's debts
 * give the price and description of a fresh cart line, which is saved on the manager's db context
 * outside the transaction.
 */
using ESPORT.AUTH;
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Web;
using Newtonsoft.Json;
using System.Data.Entity.SqlServer;
using Shared.Integration;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {

        /// <summary>
        /// Any failed check throws a WebFaultException with a message in item.Language, and nothing
        /// is changed in the database until all date and schedule checks pass.
        /// </summary>
        private void UpdateTicket(portalcarrinhocompras_master mast, ShoppingCartTicketInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            Guid? insID = null;

            // Strips quotes and tries the sortable "s" format first, then a general parse; a value
            // that fails both becomes MinValue and is rejected just below.
            DateTime startDate = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var dt) ? dt :
                    DateTime.TryParse(item.StartDate, out dt) ? dt : DateTime.MinValue;
            DateTime oldDate = DateTime.TryParseExact(item.OldDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var dt2) ? dt2 :
                DateTime.TryParse(item.OldDate, out dt2) ? dt2 : DateTime.MinValue;

            if (startDate == DateTime.MinValue || oldDate == DateTime.MinValue)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, item.Language),
                    HttpStatusCode.ExpectationFailed);

            // Matches the ticket id and the calendar day of the line's start date, so an oldDate
            // carrying a time of day finds no line.
            portalcarrinhocompras cart = mast.portalcarrinhocompras.FirstOrDefault(c => c.cc_bilid == item.Id && c.cc_dtinicio.Value.Date == oldDate);

            if (cart == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language),
                   HttpStatusCode.NotFound);

            // Moving onto a day that already has a line for the same package would leave two lines
            // for it, so that is refused.
            if (oldDate != startDate && mast.portalcarrinhocompras.Any(c => c.cc_bilid == item.Id && c.cc_dtinicio.Value.Date == startDate))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaExisteUmItemNoCarrinhoDeComprasParaEssePacoteEDia, item.Language),
                    HttpStatusCode.ExpectationFailed);

            portalbilpacotes bil = db.portalbilpacotes.FirstOrDefault(c => c.bil_id == item.Id);

            string cenID = bil.spotaxas.spocenproj.cpr_cenid;

            #region Validar horários

            // Schedule weekdays are stored one higher than .NET DayOfWeek, so subtracting one
            // makes 1 mean Sunday (0) and 7 mean Saturday (6).
            List<int?> Horarios = bil.bileventos.spohorarios_master.spohorarios_detalhe.Where(p => p.hod_status == true).Select(p => p.hod_diasemana - 1).Distinct().ToList();
            int DayOfWeek = (int) startDate.DayOfWeek;

            // True only when the package runs on exactly the two days Sunday and Saturday.
            bool isFullWeekPack = Horarios.Count == 2 && Horarios.Where(aw => aw == 0 || aw == 6).Count() == 2;

            // Config entry 5010 must parse as true to turn on the special-schedule override below;
            // a missing row or non-boolean value leaves it off.
            bool _ValidateHorarioEspecial = bool.TryParse(db.spoconf.Find(5010)?.spo_valor, out var valid) && valid;
            bool CallServices = true;

            // Active type-1999 schedule rows of this cost centre that cover startDate on its
            // weekday; any match blocks the date unless the override applies.
            var exceptions = db.spohorarios_detalhe.Include("spohorarios_master").Where(c => c.hod_diasemana == DayOfWeek + 1 && c.spohorarios_master.hom_cenid == cenID
                                        && c.hod_status == true && c.spohorarios_master.hom_status == true && c.spohorarios_master.hom_thorid == 1999 && c.hod_dataini <= startDate && c.hod_datafim >= startDate).ToList() ?? new List<spohorarios_detalhe>();

            // With the override, the date is checked as a Sunday and the matching rows no longer
            // block it, so such a package can be booked on a covered weekday.
            if (_ValidateHorarioEspecial && isFullWeekPack && exceptions.Any(c => c.spohorarios_master.hom_cenid == bil.spotaxas?.spocenproj?.cpr_cenid
                                        && c.hod_diasemana == DayOfWeek + 1 && c.hod_dataini <= startDate.Date && c.hod_datafim >= startDate.Date))
            {
                DayOfWeek = 0;
                CallServices = false;
            }


            // Example: a weekend package on a Wednesday with no matching special row has no day 3
            // in Horarios and is refused.
            if (!Horarios.Contains(DayOfWeek) || (CallServices && exceptions.Any()))
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OBilheteNaoEstaDisponivelParaADataIndicada, item.Language),
                        HttpStatusCode.ExpectationFailed);
            #endregion

            #region Verificar se para o dia atual faltam mais de 60 minutos para a hora de fim

            if (startDate.Date == DateTime.Today)
            {
                // Uses the weekday validated above, which may be the overridden one, so an active
                // schedule row exists for it.
                string horaFim = bil.bileventos.spohorarios_master.spohorarios_detalhe.FirstOrDefault(p => p.hod_status == true && (p.hod_diasemana - 1) == DayOfWeek).hod_horafim;

                // Example: horafim "18:30" gives 18:30 today, and the ticket is refused from 17:30
                // on.
                DateTime data = new DateTime(startDate.Year, startDate.Month, startDate.Day, Convert.ToInt32(horaFim.Split(':')[0]), Convert.ToInt32(horaFim.Split(':')[1]), 0);
                var DateToCompare = data.AddHours(-1);
                if (DateTime.Now > DateToCompare)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OBilheteJaNaoEstaDisponivelParaHoje, item.Language),
                            HttpStatusCode.ExpectationFailed);
            }

            #endregion

            // Opening the connection first keeps the transaction and the helper calls on one
            // connection; an error here, such as an already open connection, is ignored.
            try
            {
                db.Database.Connection.Open();
            }
            catch (Exception)
            {
                // ignored
            }

            using (var transaction = db.Database.BeginTransaction())
            {
                try
                {
                    //Eliminar a actual inscrição
                    if (ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, cart.cc_insid.Value))
                    {
                        // The old line is removed only after its enrollment is deleted, and the
                        // save stays inside the transaction so a later failure undoes both.
                        mast.portalcarrinhocompras.Remove(cart);
                        db.SaveChanges();

                        // Inserir a nova quantidade de bilhetes
                        if (item.Quantity > 0)
                            insID = ESPORT.BLL.Enrollments.InsertPackageTicketEnrollments(ref db, bil, startDate, item.Quantity, userID, FirstUser);
                    }
                    else
                    {
                        transaction.Rollback();
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelActualizarOitem, item.Language),
                            HttpStatusCode.ExpectationFailed);
                    }

                    // Also reached when Quantity is zero or less, since no enrollment is inserted,
                    // so the whole update rolls back.
                    if (insID == null)
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelAdicionarOitem, item.Language),
                            HttpStatusCode.ExpectationFailed);

                    transaction.Commit();
                }
                catch (Exception e)
                {
                    transaction.Rollback();
                    throw e;
                }
            }
            // Debts are read for the new enrollment only after commit, so they see the committed
            // rows.
            List<Spo_selectDividasIndividuo> div = Dividas.GetIndividualDebtsWrapped(
                db, true, userID, DateTime.Now, startDate, null, null, insID, true);

            // Level 1 is a header row whose value is set to the sum of its level 2 rows, for
            // example 5 and 7.5 give 12.5.
            if (div.Any(c => c.HierarchyLevel == 1))
            {
                div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue =
                               div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
            }

            // The line's price and description come from the header row when one exists, else from
            // the first level 2 row, falling back to zero and the tax description.
            mast.portalcarrinhocompras.Add(new portalcarrinhocompras
            {
                cc_insid = insID,
                cc_cenid = cenID,
                cc_bilid = item.Id,
                cc_dtinicio = startDate,
                cc_qt = item.Quantity,
                cc_dtinsert = DateTime.Now,
                cc_dtmodified = DateTime.Now,
                cc_valor = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? decimal.Zero,
                cc_debtdesc = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? bil.spotaxas.tax_descricao
            });
            // Links the new enrollment to the package; this and the new cart line are saved
            // together, outside the committed transaction.
            db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID).ins_bilid = item.Id;
            db.SaveChanges();
        }
    }
}
