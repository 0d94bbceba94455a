/*
 * Answers an access-control query for one center by counting movement records in three separate
 * ways: people currently inside, entries up to a given hour of the day, and class check-ins so far
 * today. GetAccessControlInfo first checks that the center id is present and exists, then works
 * out the reference date and a minute window. It runs each private counter only when its request
 * flag is set, and reports zero otherwise. All counters query the db context inherited from
 * BaseManager and keep only "OK" movements at the center; the first two exclude check-in
 * movements, while the class count keeps only check-ins.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using eCom.DataContracts;
using eCom.Interfaces.BLLInterfaces;
using System;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel.Web;
using System.Web;

using System.Net;

using static eCom.Interfaces.BLLInterfaces.IPagamentos;
using System.Linq.Expressions;

namespace ESPORT.BLLv3.AccessControl
{
    public class AccessControl : BaseManager
    {
        public Contracts.AccessControl GetAccessControlInfo(AccessControlInputParameters request)
        {
            if (string.IsNullOrEmpty(request.CenId))
            {
                // An empty or missing CenId fails with 417, and the localized message names the
                // parameter.
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, request.Language, new string[] { "CenId" }.ToList()), HttpStatusCode.ExpectationFailed);
            }
            else if (!this.db.spocentros.Any(c => c.cen_id == request.CenId))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OCentroIndicadoNaoFoiEncontrado, request.Language, null), HttpStatusCode.NotFound);
            }

            DateTime date = request.Date ?? DateTime.Now;
            // The window in minutes comes from configuration row 4800; if the row is missing or
            // its value is not an integer, 180 is used.
            int limit = int.TryParse(this.db.spoconf.FirstOrDefault(e => e.spo_id == 4800)?.spo_valor, out int value) ? value : 180;
            int peopleInside = request.GetCurrentPeopleCenter ? GetPeopleInside(request.CenId, date, limit) : 0;
            int peoplePerHour = request.GetPeoplePerHour ? GetInHoursCount(request.CenId, date, request.Hour) : 0;
            int currentPeopleClasses = request.GetCurrentPeopleClasses ? GetInClassCount(request.CenId, date) : 0;

            // The class count goes into PeopleUntilNow and the per-hour count into HourCount.
            return new Contracts.AccessControl()
            {
                PeopleInside = peopleInside,
                PeopleUntilNow = currentPeopleClasses,
                HourCount = peoplePerHour
            };
        }

        private int GetPeopleInside(string cenId, DateTime date, int limit)
        {
            // Since the later filter is "greater than", this starts the window at midnight of the
            // requested day; for a date at 14:30 it spans 00:00 to 14:30.
            DateTime dayBefore = date.Date.AddSeconds(-1);
            int countInside = 0;

            // If the center has no active device that records exits ("S" or "D"), exits cannot be
            // counted, so any entry inside the minute window counts as still inside.
            if (!this.db.spodispositivos.Any(d => d.dis_cenid == cenId && d.dis_status == true && (d.dis_sentido == "S" || d.dis_sentido == "D")))
            {
                // An entry passes when its time plus limit is later than date; with limit 180 and
                // date 14:30 that means entries after 11:30. The group key is null for every
                // movement that has a card number, so all of those fold into one group; the rest
                // group by individual id, or by movement id when there is none.
                var movementsGrouped = this.db.spomovime.Where(m => m.mov_data.HasValue && DbFunctions.AddMinutes(m.mov_data.Value, limit) > date && m.mov_sentido == "E" && m.mov_dmsgcod == "OK" && (m.mov_checkin == null || m.mov_checkin <= 0) && m.mov_cenid == cenId)
                                        .GroupBy(m => new
                                        {
                                            Id = m.mov_carnumero.HasValue ? (Guid?)null : m.mov_indid ?? m.mov_id
                                        })
                                        .Select(m => m.OrderByDescending(a => a.mov_data).FirstOrDefault());

                // Only the latest movement of each group is counted, so repeated entries by one
                // person count once.
                countInside = movementsGrouped.Count(m => m.mov_id != null);
            }
            else
            {
                // With exit devices present, entries and exits since midnight are each
                // deduplicated with the same grouping before they are compared.
                var qEntries = this.db.spomovime.Where(m => m.mov_data.HasValue && m.mov_data > dayBefore && m.mov_data <= date && m.mov_sentido == "E" && m.mov_dmsgcod == "OK" && (m.mov_checkin == null || m.mov_checkin <= 0) && m.mov_cenid == cenId)
                                         .GroupBy(m => new
                                         {
                                             Id = m.mov_carnumero.HasValue ? (Guid?)null : m.mov_indid ?? m.mov_id
                                         })
                                         .Select(m => m.OrderByDescending(a => a.mov_data).FirstOrDefault());
                int entryCount = qEntries.Count(m => m.mov_id != null);

                var qExits = this.db.spomovime.Where(m => m.mov_data.HasValue && m.mov_data > dayBefore && m.mov_data <= date && m.mov_sentido == "S" && m.mov_dmsgcod == "OK" && (m.mov_checkin == null || m.mov_checkin <= 0) && m.mov_cenid == cenId)
                                         .GroupBy(m => new
                                         {
                                             Id = m.mov_carnumero.HasValue ? (Guid?)null : m.mov_indid ?? m.mov_id
                                         })
                                         .Select(m => m.OrderByDescending(a => a.mov_data).FirstOrDefault());
                int exitCount = qExits.Count(m => m.mov_id != null);

                // The result is clamped at zero; for example, 10 entries and 12 exits give 0, not
                // -2.
                if (entryCount > exitCount) { countInside = entryCount - exitCount; }
            }

            return countInside;
        }

        private int GetInHoursCount(string cenID, DateTime date, int hour)
        {
            // The count runs from midnight of date's day to hour o'clock inclusive, so hour 10
            // covers 00:00 to 10:00 whatever the time part of date is. Entries are not
            // deduplicated here.
            DateTime until = date.Date.AddHours(hour);
            var qCount = this.db.spomovime.Where(m => m.mov_data.HasValue && m.mov_data >= date.Date && m.mov_data <= until && m.mov_sentido == "E" && m.mov_dmsgcod == "OK" && (m.mov_checkin == null || m.mov_checkin <= 0) && m.mov_cenid == cenID);

            if (qCount == null) { return 0; }

            return qCount.Count();

        }

        private int GetInClassCount(string cenID, DateTime date)
        {
            // If the procedure returns no class, or returns null, the count falls through to the
            // schedule-based filter.
            bool activo = this.db.spo_selectAulasGrupo(cenID, date.Date, null, null, null)?.Any() ?? false;
            int count = 0;

            if (activo)
            {
                // Counts check-ins from midnight to date on projects of type "G", where a null
                // status counts as active.
                var qCount = this.db.spomovime.Where(c => c.mov_checkin != null && (c.mov_checkin == MovimentoCheckIn.Check || c.mov_checkin == MovimentoCheckIn.CheckInGeral) && c.mov_sentido == "E" && c.mov_dmsgcod == "OK" && c.mov_data.HasValue && c.mov_data >= date.Date && c.mov_data <= date && (c.mov_status == null || c.mov_status.Value) && c.spocenproj != null && c.spocenproj.spoprojectos != null && c.spocenproj.spoprojectos.pro_tipoprojecto == "G" && c.mov_cenid == cenID);
                count = qCount == null ? 0 : qCount.Count();
            }
            else
            {
                // Counts check-ins tied to a schedule master with hom_controlovagas set, either
                // directly or through the master of the schedule detail.
                var qCount = this.db.spomovime.Where(c => c.mov_checkin != null && (c.mov_checkin == MovimentoCheckIn.Check || c.mov_checkin == MovimentoCheckIn.CheckInGeral) && c.mov_sentido == "E" && c.mov_dmsgcod == "OK" && c.mov_data.HasValue && c.mov_data >= date.Date && c.mov_data <= date && (c.mov_status == null || c.mov_status.Value) && (c.spohorarios_master != null && c.spohorarios_master.hom_controlovagas == true || (c.spohorarios_detalhe != null && c.spohorarios_detalhe.spohorarios_master != null && c.spohorarios_detalhe.spohorarios_master.hom_controlovagas == true)) && c.mov_cenid == cenID);
                count = qCount == null ? 0 : qCount.Count();
            }

            return count;
        }
    }
}
