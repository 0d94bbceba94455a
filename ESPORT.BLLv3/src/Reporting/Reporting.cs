/*
 * Serves a reporting dashboard in two parts. The read methods query reporting views and return row
 * lists or counts. Each is filtered by a date taken from the input and by an optional list of
 * center or project ids, where an empty list means no filter. The write methods keep per-user card
 * settings in three linked stores: one sporelatorios_config row per user, its ordered cards in
 * sporelatorios_config_cartoes, and one sporelatorios_cartoes_partilhados row per recipient of a
 * shared card. Card positions are kept in rcd_ordem, and CreateCard, DeleteCard and ReorderCards
 * shift neighbouring cards to open or close a slot. CreateCardConfig and EditCardConfig build
 * default cards from a base option through CreateProfileCards, and GetDataSet runs a raw SQL text
 * on a named connection.
 */
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using SqlConnection = Npgsql.NpgsqlConnection; using SqlCommand = Npgsql.NpgsqlCommand;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;

namespace ESPORT.BLLv3.Reporting
{
    /// <summary>
    /// Every method reads and writes through the db context, and changes persist only on
    /// SaveChanges. Several methods save between steps so that a later lookup sees rows written by
    /// an earlier one, so the placement of those calls matters.
    /// </summary>
    public class Reporting : BaseManager
    {
        /// <summary>
        /// Takes the first config whose rc_indid matches id and copies its four columns into a
        /// ReportingConf. Returns null when no config matches, so callers must handle a user with
        /// no reporting setup.
        /// </summary>
        public ReportingConf GetReportingConf(Guid? id, ReportingInputParameters input)
        {
            ReportingConf result = null;
            var conf = db.sporelatorios_config.FirstOrDefault(c => c.rc_indid == id);

            if (conf != null)
            {
                result = new ReportingConf()
                {
                    rc_id = conf.rc_id,
                    rc_indid = conf.rc_indid,
                    rc_opcaobase = conf.rc_opcaobase,
                    rc_dtmodified = conf.rc_dtmodified
                };
            }

            return result;
        }

        /// <summary>
        /// Both filters are optional: a null id drops the card-id condition and a null input.RcId
        /// drops the config condition, so passing both as null returns every card of every config.
        /// The result is never null; it is empty when nothing matches.
        /// </summary>
        public List<ReportingConfCard> GetReportingConfCards(int? id, ReportingInputParameters input)
        {
            List<ReportingConfCard> result = new List<ReportingConfCard>();
            var confs = db.sporelatorios_config_cartoes.Where(c => (id == null || c.rcd_id == id) && (input.RcId == null || c.rcd_rcid == input.RcId));

            if (confs != null && confs.Any())
            {
                // The query is deferred: Any() and this foreach each run it against the database,
                // and every row is copied field by field into a ReportingConfCard.
                foreach (var c in confs)
                {
                    result.Add(new ReportingConfCard()
                    {
                        rcd_id = c.rcd_id,
                        rcd_idcartao = c.rcd_idcartao,
                        rcd_rcid = c.rcd_rcid,
                        rcd_campos = c.rcd_campos,
                        rcd_nomecartao = c.rcd_nomecartao,
                        rcd_opcoes = c.rcd_opcoes,
                        rcd_ordem = c.rcd_ordem,
                        rcd_shared = c.rcd_shared,
                        rcd_dtmodified = c.rcd_dtmodified
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike GetReportingConfCards, this returns null rather than an empty list when nothing
        /// matches. input.RcId is compared to rcp_rcdid, the id of the shared card, and a null id
        /// returns the shares of every recipient of that card.
        /// </summary>
        public List<ReportingSharedCard> GetReportingSharedCards(Guid? id, ReportingInputParameters input)
        {
            List<ReportingSharedCard> result = null;
            var cards = db.sporelatorios_cartoes_partilhados.Where(c => (id == null || c.rcp_indid == id) && c.rcp_rcdid == input.RcId);

            if (cards != null && cards.Any())
            {
                result = new List<ReportingSharedCard>();

                foreach (var card in cards)
                {
                    // For each share row the original card is fetched again by rcp_rcdid. Its
                    // owning config's rc_indid then leads to the owner's individual record, so
                    // ind_nomecartao comes from the card's owner, not from the recipient, and
                    // stays null when no such person is found.
                    var originalCard = db.sporelatorios_config_cartoes.FirstOrDefault(rc => rc.rcd_id == card.rcp_rcdid);
                    result.Add(new ReportingSharedCard()
                    {
                        rcp_id = card.rcp_id,
                        rcp_indid = card.rcp_indid,
                        rcp_rcdid = card.rcp_rcdid,
                        rcp_sharedby = card.rcp_sharedby,
                        ind_nomecartao = db.spoindividuos.FirstOrDefault(i => i.ind_id == originalCard.sporelatorios_config.rc_indid)?.ind_nomecartao
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one record per row of v_ReportingSeguro whose insurance period covers the start
        /// date, optionally limited to the centers in IdsLst.
        /// </summary>
        public List<ReportingRecord> GetReportingInsuranceCenters(ReportingViewsInputParameters input)
        {
            List<ReportingRecord> result = new List<ReportingRecord>();
            // DateUtils.FromJsonDate is tried first, and a null Start means today.
            DateTime startDate = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            // A converted value equal to DateTime.Today (midnight today) with a non-null Start is
            // treated as a failed conversion. The code then strips quotes and tries the sortable
            // "s" pattern (yyyy-MM-ddTHH:mm:ss), then a free-form TryParse of the raw text, and
            // falls back to today if both fail.
            if (startDate == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                startDate = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime start)
                    ? start
                    : DateTime.TryParse(input.Start, out start)
                        ? start
                        : DateTime.Today;
            }

            // The default is written back onto input, so a null list becomes empty for the rest of
            // the call and for the caller too; an empty list switches off the center condition in
            // the query.
            input.IdsLst = input.IdsLst ?? new List<string>();

            // The start bound is strict and the end bound is inclusive: a policy beginning exactly
            // at startDate is left out, while one ending exactly at it is kept.
            var data = db.v_ReportingSeguro.Where(p => (!input.IdsLst.Any() || input.IdsLst.Contains(p.CEN_ID)) && p.SEGURO_TERMINO >= startDate && p.SEGURO_INICIO < startDate);

            if (data != null && data.Any())
            {
                foreach (var record in data)
                {
                    // HasInsurance is true only for the exact text "Sim"; any other value,
                    // including null, gives false.
                    result.Add(new ReportingRecord()
                    {
                        IndId = record.IND_ID,
                        CenId = record.CEN_ID,
                        CenDesc = record.CEN_DESCRICAO,
                        HasInsurance = record.SEGURO_TEM == "Sim"
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Counts rows of v_ReportingUtentesEstado that match optional center, state and
        /// previous-state lists within a window built from Start and End, each defaulting to today.
        /// </summary>
        public int GetUsersStates(ReportingViewsInputParameters input)
        {
            DateTime startDate = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (startDate == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                startDate = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime start)
                    ? start
                    : DateTime.TryParse(input.Start, out start)
                        ? start
                        : DateTime.Today;
            }

            // End goes through the same conversion and fallback as Start; when both are missing,
            // the window is today only.
            DateTime endDate = input.End == null ? DateTime.Today : DateUtils.FromJsonDate(input.End);

            if (endDate == DateTime.Today && input.End != null)
            {
                // Try to parse it manually there was no proper format.
                endDate = DateTime.TryParseExact(input.End.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime end)
                    ? end
                    : DateTime.TryParse(input.End, out end)
                        ? end
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();
            // Both state lists hold nullable ints, and an empty list disables its condition, as
            // with IdsLst.
            input.StateTypes = input.StateTypes ?? new List<int?>();
            input.OldStateTypes = input.OldStateTypes ?? new List<int?>();

            // Requesting state type 3 switches the date rule for the whole query, even when other
            // state types are requested alongside it.
            bool canceled = input.StateTypes.Contains(3);

            // Without state 3, a row counts when its period overlaps the window: it ends on or
            // after startDate (or, with NoEnd, has no end at all) and starts on or before endDate.
            // With state 3, only the start must fall inside the window. For a window from day 10
            // to day 20, a row running from day 5 to day 12 counts in the first mode but not in
            // the second.
            var query = db.v_ReportingUtentesEstado.Where(p =>
                (!input.IdsLst.Any() || input.IdsLst.Contains(p.UST_CENID)) &&
                (!input.StateTypes.Any() || input.StateTypes.Contains(p.UST_ESTID)) &&
                (!input.OldStateTypes.Any() || input.OldStateTypes.Contains(p.UST_ESTIDANTERIOR)) &&
                ((!canceled && (p.UST_TERMINO >= startDate || (input.NoEnd && p.UST_TERMINO == null)) && (p.UST_INICIO <= endDate)) ||
                (canceled && (p.UST_INICIO >= startDate && p.UST_INICIO <= endDate))));

            // Count runs as a single count query in the database, without loading the rows.
            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Returns the distinct HOR_ID values of class schedules active in the window: enrollment
        /// end and schedule end on or after startDate, schedule start on or before endDate, and a
        /// state other than "Terminada" or "A iniciar".
        /// </summary>
        public List<Guid> GetClassScheduleIds(ReportingViewsInputParameters input)
        {
            DateTime startDate = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (startDate == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                startDate = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime start)
                    ? start
                    : DateTime.TryParse(input.Start, out start)
                        ? start
                        : DateTime.Today;
            }

            // End uses the same fallback as Start, so a missing End closes the window at today.
            DateTime endDate = input.End == null ? DateTime.Today : DateUtils.FromJsonDate(input.End);

            if (endDate == DateTime.Today && input.End != null)
            {
                // Try to parse it manually there was no proper format.
                endDate = DateTime.TryParseExact(input.End.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime end)
                    ? end
                    : DateTime.TryParse(input.End, out end)
                        ? end
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            // IdsLst holds project ids as text, so each is compared to HOR_CPRID converted to a
            // string. Distinct collapses rows of the view that share a HOR_ID, and the list is
            // built in memory with ToList.
            return db.v_ReportingHorarioTurma.Where(p => p.INS_FIM >= startDate && p.HOR_TERMINO >= startDate && p.HOR_INICIO <= endDate && p.HOR_ESTADO != "Terminada" && p.HOR_ESTADO != "A iniciar" && (!input.IdsLst.Any() || input.IdsLst.Contains(p.HOR_CPRID.Value.ToString()))).Select(p => p.HOR_ID).Distinct().ToList();
        }

        /// <summary>
        /// Counts rows of v_ReportingUtentesComServicosPT whose enrollment period contains the
        /// date, with both ends inclusive.
        /// </summary>
        public int GetPTServices(ReportingViewsInputParameters input)
        {
            // Only Start is read here; End plays no part in this count or in the other single-date
            // counts below.
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            // With a project filter, rows without an INS_CPRID are excluded. The id is matched by
            // its string form, so IdsLst entries must be written exactly as ToString writes them.
            var query = db.v_ReportingUtentesComServicosPT.Where(i => i.INS_INICIO <= date && i.INS_FIM >= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Same rule as GetPTServices, applied to v_ReportingUtentesEmLivreTransito: enrollment
        /// period containing the date, with an optional project filter.
        /// </summary>
        public int GetLTEnrolled(ReportingViewsInputParameters input)
        {
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            // Inclusive on both ends, so an enrollment that starts or ends on the date itself is
            // counted.
            var query = db.v_ReportingUtentesEmLivreTransito.Where(i => i.INS_INICIO <= date && i.INS_FIM >= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Same rule again, over v_ReportingUtentesInscritosEmUtilizacaoLivre.
        /// </summary>
        public int GetULEnrolled(ReportingViewsInputParameters input)
        {
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            var query = db.v_ReportingUtentesInscritosEmUtilizacaoLivre.Where(i => i.INS_INICIO <= date && i.INS_FIM >= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Counts suspensions active on the date, meaning SUS_INICIO on or before it and
        /// SUS_TERMINO on or after it. The project filter still uses the enrollment's INS_CPRID.
        /// </summary>
        public int GetSuspensions(ReportingViewsInputParameters input)
        {
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            var query = db.v_ReportingUtentesComSuspensoes.Where(i => i.SUS_INICIO <= date && i.SUS_TERMINO >= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Only the end side is checked: every row whose INS_FIM is on or after the date counts,
        /// whatever its start.
        /// </summary>
        public int GetScheduledCancellations(ReportingViewsInputParameters input)
        {
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            // With an empty IdsLst, this counts every scheduled cancellation not yet past, across
            // all projects.
            var query = db.v_ReportingCancelamentosAgendados.Where(i => i.INS_FIM >= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Works like GetReportingInsuranceCenters but over v_ReportingInscricao. Here both bounds
        /// are inclusive, so an enrollment starting exactly on the date is included. IndId is left
        /// unset in these records.
        /// </summary>
        public List<ReportingRecord> GetReportingEnrollments(ReportingViewsInputParameters input)
        {
            List<ReportingRecord> result = new List<ReportingRecord>();
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            // IdsLst is compared directly to CEN_ID, so entries here are center ids rather than
            // project ids.
            var data = db.v_ReportingInscricao.Where(p => (!input.IdsLst.Any() || input.IdsLst.Contains(p.CEN_ID)) && p.INSCRICAO_TERMINO >= date && p.INSCRICAO_INICIO <= date);

            if (data != null && data.Any())
            {
                foreach (var record in data)
                {
                    // IsEnrolled is true only when INSCRICAO_TEM is exactly "Sim".
                    result.Add(new ReportingRecord()
                    {
                        CenId = record.CEN_ID,
                        CenDesc = record.CEN_DESCRICAO,
                        IsEnrolled = record.INSCRICAO_TEM == "Sim"
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Counts enrolled people (IND_INSCRITO "Sim") born on input.Month and input.Day. No date
        /// text is parsed, so Start and End have no effect.
        /// </summary>
        public int GetBirthdays(ReportingViewsInputParameters input)
        {
            input.IdsLst = input.IdsLst ?? new List<string>();

            // The center filter is applied to CENID directly, not to a project id.
            var query = db.v_ReportingUtentesAniversariantes.Where(i => i.IND_MES_NASCIMENTO == input.Month && i.IND_DIA_NASCIMENTO == input.Day && i.IND_INSCRITO == "Sim" && (!input.IdsLst.Any() || input.IdsLst.Contains(i.CENID)));

            return query == null ? 0 : query.Count();
        }

        /// <summary>
        /// Counts rows of v_ReportingUtentesComQuinzenas_Semanas whose enrollment period contains
        /// the date, with the same optional project filter as the other counts.
        /// </summary>
        public int GetFortnights(ReportingViewsInputParameters input)
        {
            DateTime date = input.Start == null ? DateTime.Today : DateUtils.FromJsonDate(input.Start);

            if (date == DateTime.Today && input.Start != null)
            {
                // Try to parse it manually there was no proper format.
                date = DateTime.TryParseExact(input.Start.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime d)
                    ? d
                    : DateTime.TryParse(input.Start, out d)
                        ? d
                        : DateTime.Today;
            }

            input.IdsLst = input.IdsLst ?? new List<string>();

            var query = db.v_ReportingUtentesComQuinzenas_Semanas.Where(i => i.INS_FIM >= date && i.INS_INICIO <= date && (!input.IdsLst.Any() || (i.INS_CPRID.HasValue && input.IdsLst.Contains(i.INS_CPRID.ToString()))));

            return query == null ? 0 : query.Count();
        }

        #region Edit Reporting Views

        /// <summary>
        /// Creates a new card in the specified order.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the insert was successful.</returns>
        public bool CreateCard(ReportingCardsInputParameters input)
        {
            // Each card write first rejects a missing IndId with a localized ExpectationFailed
            // fault, because the user's config is located through it.
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // Shifting first opens a slot: every card in the user's config moves one place later
            // and is saved at once. Orders 1, 2, 3 become 2, 3, 4, and the new card takes whatever
            // rcd_ordem input.Card carries.
            CorrectOrderOfUserCards(null, input.IndId);
            // GetConfCard returns either the tracked row with that rcd_id or a new entity, and Add
            // inserts the new one under the rcd_rcid given in input.Card.
            db.sporelatorios_config_cartoes.Add(GetConfCard(input.Card));
            db.SaveChanges();

            return true;
        }

        /// <summary>
        /// Deletes an existing card, can be shared, in which case the user won't see the shared card or will be the last copy, in which case it will no longer be available.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the delete was successful.</returns>
        public bool DeleteCard(ReportingCardsInputParameters input)
        {
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // A missing card raises a NotFound fault. IsShared then decides whether only the
            // caller's share goes or the whole card.
            var cardToDelete = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);

            if (cardToDelete == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            if (input.IsShared)
            {
                // rcd_shared lists recipient ids, each followed by ';', so removing "{IndId};"
                // drops exactly that recipient: "a;b;c;" without b becomes "a;c;".
                var data = cardToDelete.rcd_shared;
                var sharedCard = db.sporelatorios_cartoes_partilhados.FirstOrDefault(c => c.rcp_rcdid == input.RcdId && c.rcp_indid == input.IndId);

                data = data.Replace($"{input.IndId};", string.Empty); // remove person to the card sharing property.
                cardToDelete.rcd_shared = data;
                // The matching share row is removed in the same save, so the id string and the
                // share table change together.
                db.sporelatorios_cartoes_partilhados.Remove(sharedCard);
                db.SaveChanges();
            }
            else
            {
                // Deleting the card itself also removes every share of it, for all recipients.
                var sharedCards = db.sporelatorios_cartoes_partilhados.Where(c => c.rcp_rcdid == input.RcdId);

                // This runs before the removals and saves on its own. Cards in the caller's config
                // ordered after this one move one place earlier, so deleting order 2 from 1, 2, 3,
                // 4 leaves 1, 2, 3.
                CorrectOrderOfUserCards(cardToDelete, input.IndId);

                foreach (var card in sharedCards)
                {
                    db.sporelatorios_cartoes_partilhados.Remove(card);
                }

                // The share rows and the card are removed in one save.
                db.sporelatorios_config_cartoes.Remove(cardToDelete);
                db.SaveChanges();
            }

            return true;
        }

        /// <summary>
        /// Saves the option of a visualization card.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the save was successful or not.</returns>
        public bool SaveCardOptions(ReportingCardsInputParameters input)
        {
            // Options are stored as "key=value;" entries in rcd_opcoes; this replaces the entry
            // with input.Parameters' key and keeps all the others.
            var conf = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);

            if (conf == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            var toAppend = "";
            // A null or whitespace option string is treated as having no entries.
            var currentOptions = !string.IsNullOrWhiteSpace(conf.rcd_opcoes) ? conf.rcd_opcoes : "";
            // The key is the text before the first '=' in input.Parameters; without an '=', the
            // whole text is the key.
            var paramSplit = input.Parameters.Split('=')[0];

            // Empty pieces are skipped, such as the one after the final ';'.
            foreach (var d in currentOptions.Split(';'))
            {
                if (d.Length > 0)
                {
                    // An entry is kept only when it does not start with the key. Matching is by
                    // prefix, so with key "mode" an entry "modeX=1" is dropped as well.
                    if (!d.StartsWith(paramSplit))
                    {
                        toAppend += $"{d};";
                    }
                }
            }

            // The new setting goes first and the kept entries follow: current "center=A;mode=1;"
            // with Parameters "mode=2;" becomes "mode=2;center=A;". Parameters is used as given,
            // so it needs its own trailing ';' to stay separate from what follows.
            conf.rcd_opcoes = input.Parameters + toAppend;
            db.SaveChanges();

            return true;
        }

        /// <summary>
        /// Saves the name of a visualization card.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the save was successful or not.</returns>
        public bool SaveCardName(ReportingCardsInputParameters input)
        {
            // The name is checked before the card lookup, so an empty name fails even when the
            // card does not exist.
            if (string.IsNullOrEmpty(input.Parameters))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NomeDoCartaoVazio, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            var config = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);

            if (config == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            // The name is stored exactly as sent, with no trimming or length handling.
            config.rcd_nomecartao = input.Parameters;
            db.SaveChanges();

            return true;
        }

        /// <summary>
        /// Creates a new config for visualization cards.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the insert was successful.</returns>
        public bool CreateCardConfig(ReportingCardsInputParameters input)
        {
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // BaseOption is required because it selects which default card types
            // CreateProfileCards builds.
            if (!input.BaseOption.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, input.Language, new List<string>() { "BaseOption" }),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // The config is saved before any cards are built, because CreateProfileCards looks it
            // up again by rc_indid and puts its rc_id on every new card.
            var profile = new sporelatorios_config()
            {
                rc_indid = input.IndId,
                rc_dtmodified = DateTime.Now,
                rc_opcaobase = input.BaseOption
            };

            db.sporelatorios_config.Add(profile);
            db.SaveChanges();

            // Default cards start at order 1. Types that work per center use
            // AvailableCentersForBilling as their center list.
            CreateProfileCards(input.IndId,
                               input.AvailableCentersForBilling,
                               input.BaseOption,
                               1);
            return true;
        }

        /// <summary>
        /// Edit a new config for visualization cards.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>Returns if the edit was successful.</returns>
        public bool EditCardConfig(ReportingCardsInputParameters input)
        {
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // The card query is deferred and runs only when it is counted or enumerated below,
            // after the config has been updated.
            var config = db.sporelatorios_config.Where(c => c.rc_indid == input.IndId).FirstOrDefault();
            var oldCards = db.sporelatorios_config_cartoes.Where(c => c.rcd_rcid == config.rc_id);

            // BaseOption is passed to Convert.ToInt32 as a boxed value, so a null BaseOption is
            // stored as 0. CreateProfileCards still receives the original nullable value and
            // creates no cards when it is null.
            config.rc_opcaobase = (short)Convert.ToInt32(input.BaseOption);
            config.rc_dtmodified = DateTime.Now;
            db.SaveChanges();

            int? ordem = null;

            // With KeepCards, the old cards stay and new ones are numbered from the current
            // highest rcd_ordem. If existing orders are 1 to 5, the first new card gets 5 and
            // later ones continue upward from there.
            if (input.KeepCards)
            {
                if (oldCards != null && oldCards.Count() > 0)
                {
                    ordem = oldCards.OrderByDescending(c => c.rcd_ordem).FirstOrDefault().rcd_ordem;
                }
            }
            else if (oldCards != null && oldCards.Count() > 0)
            {
                // Without KeepCards, every old card is removed and saved before the new set is
                // built, and a null ordem becomes 1 inside CreateProfileCards.
                foreach (var card in oldCards)
                {
                    db.sporelatorios_config_cartoes.Remove(card);
                }

                db.SaveChanges();
            }

            CreateProfileCards(input.IndId,
                               input.AvailableCentersForBilling,
                               input.BaseOption,
                               ordem);

            return true;
        }

        /// <summary>
        /// Edit the config parameters of a card.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>True if the edit was successful.</returns>
        public bool EditConfigFields(ReportingCardsInputParameters input)
        {
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // RcdId is required even when a Card object is supplied.
            if (!input.RcdId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, input.Language, new List<string>() { "RcdId" }),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // When input.Card is given, its values are first applied through GetConfCard, which
            // looks the card up by Card.rcd_id rather than by RcdId. Otherwise the card is loaded
            // by RcdId.
            var card = input.Card != null
                ? GetConfCard(input.Card)
                : db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);

            if (card == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            // rcd_campos is replaced wholesale by input.Parameters, unlike SaveCardOptions, which
            // merges keys.
            card.rcd_campos = input.Parameters;
            card.rcd_dtmodified = DateTime.Now;

            db.SaveChanges();
            return true;
        }

        /// <summary>
        /// Reorder user cards.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>True if the reorder was successful.</returns>
        public bool ReorderCards(ReportingCardsInputParameters input)
        {
            if (!input.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language),
                                                    HttpStatusCode.ExpectationFailed);
            }

            // Moves the card with RcdId to just before the card with NextRcdId, shifting only
            // cards in the moved card's own config.
            var card = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);
            var newCard = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.NextRcdId);

            if (card == null || newCard == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            var config = db.sporelatorios_config.FirstOrDefault(c => c.rc_indid == input.IndId);
            var oldOrder = card.rcd_ordem;
            // newCard cannot be null here, but its rcd_ordem can; a null order on the target means
            // a move to the end.
            var newOrder = newCard?.rcd_ordem;
            var isLastPos = false;

            if (newOrder == null)
            {
                // The end position is the highest rcd_ordem in the caller's config. isLastPos
                // skips the later decrement, so the card lands on that last slot.
                newOrder = db.sporelatorios_config_cartoes.Where(c => c.rcd_rcid == config.rc_id).OrderByDescending(c => c.rcd_ordem).FirstOrDefault().rcd_ordem;
                isLastPos = true;
            }

            // Moving up: cards from the target position up to just below the old one move one
            // place later. For old 5 and target 2, cards at 2, 3, 4 become 3, 4, 5 and the card
            // takes 2.
            if (oldOrder > newOrder)
            {
                db.sporelatorios_config_cartoes
                    .Where(c => c.rcd_rcid == card.rcd_rcid && c.rcd_ordem >= newOrder && c.rcd_ordem < oldOrder).ToList()
                    .ForEach(c => { c.rcd_ordem = c.rcd_ordem + 1; c.rcd_dtmodified = DateTime.Now; });

                card.rcd_ordem = newOrder;
            }

            // Moving down: the card must end just before the target, and the target moves up one
            // place when the gap closes, hence the decrement. For old 2 and target 5, newOrder
            // becomes 4, cards at 3 and 4 become 2 and 3, and the card takes 4, right before the
            // target at 5.
            if (newOrder > oldOrder)
            {
                if (!isLastPos)
                {
                    newOrder -= 1;
                }

                // In the end case with a maximum of 5 and old 2, cards at 3 to 5 become 2 to 4 and
                // the card takes 5.
                db.sporelatorios_config_cartoes
                     .Where(c => c.rcd_rcid == card.rcd_rcid && c.rcd_ordem <= newOrder && c.rcd_ordem > oldOrder).ToList()
                     .ForEach(c => { c.rcd_ordem = c.rcd_ordem - 1; c.rcd_dtmodified = DateTime.Now; });

                card.rcd_ordem = newOrder;
            }

            // Equal orders, or a null order on the moved card, leave every position as it was,
            // because lifted comparisons with null are false.
            db.SaveChanges();
            return true;
        }

        /// <summary>
        /// Share a card between users.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>True if the share was successful.</returns>
        public bool ShareCard(ReportingCardsInputParameters input)
        {
            // Only RcdId is required here. IndId is used only to record the sharer's name and may
            // find nobody.
            if (input.RcdId == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, input.Language, new List<string>() { "RcdId" }),
                                                    HttpStatusCode.ExpectationFailed);
            }

            var card = db.sporelatorios_config_cartoes.FirstOrDefault(c => c.rcd_id == input.RcdId);

            if (card == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradoOCartaoIndicado, input.Language),
                                                    HttpStatusCode.NotFound);
            }

            // Works on a copy of rcd_shared and writes it back once at the end, so removals and
            // then additions are applied to the same string in turn.
            var cardShared = new StringBuilder(card.rcd_shared ?? "");

            foreach (var id in input.RemoveUsersIds ?? new List<string>())
            {
                // new Guid throws FormatException for text that is not a valid Guid, before
                // anything in this call is saved.
                var idGuid = new Guid(id);

                // Drops the id from the string in the same "{id};" form that additions append.
                cardShared.Replace($"{id};", "");

                //Remove from cardshared
                var sharedCard = db.sporelatorios_cartoes_partilhados.FirstOrDefault(c => c.rcp_rcdid == input.RcdId && c.rcp_indid == idGuid);

                // A recipient without a share row is skipped, and the string is still cleaned of
                // the id.
                if (sharedCard != null)
                {
                    db.sporelatorios_cartoes_partilhados.Remove(sharedCard);
                }
            }

            foreach (var id in input.AddUsersIds ?? new List<string>())
            {
                var idGuid = new Guid(id);

                // An id is added only when it has no share row in the database and does not occur
                // anywhere in the string. The string test is a plain substring test on the id
                // text.
                if (!db.sporelatorios_cartoes_partilhados.Any(c => c.rcp_indid == idGuid && c.rcp_rcdid == input.RcdId) && !cardShared.ToString().Contains(id))
                {
                    cardShared.Append($"{id};");
                    // rcp_sharedby stores the sharer's ind_nome, found by input.IndId, or an empty
                    // string when no such person exists.
                    db.sporelatorios_cartoes_partilhados.Add(new sporelatorios_cartoes_partilhados()
                    {
                        rcp_indid = idGuid,
                        rcp_rcdid = input.RcdId.Value,
                        rcp_sharedby = db.spoindividuos.Find(input.IndId)?.ind_nome ?? ""
                    });
                }
            }

            // A single save commits the rewritten id string together with all added and removed
            // share rows.
            card.rcd_shared = cardShared.ToString();
            db.SaveChanges();
            return true;
        }

        #endregion

        /// <summary>
        /// Returns a DataTable object from the specified connection that is the result of running the specified SQL query.
        /// </summary>
        /// <param name="input">The request input.</param>
        /// <returns>A DataTable object.</returns>
        public DataTable GetDataSet(SQLInputParameters input)
        {
            // Runs input.Query exactly as given on the connection named by input.ConnectionName
            // and loads every returned row into a DataTable named "Report".
            var result = new DataTable("Report");

            using (var conn = new SqlConnection(GetConnectionString(input.ConnectionName)))
            {
                using (var command = new SqlCommand(input.Query, conn))
                {
                    // A CommandTimeout of 0 removes the command's time limit, so a long report
                    // query runs until it finishes.
                    command.CommandTimeout = 0;
                    // The connection is opened outside the try, so connection errors reach the
                    // caller directly.
                    conn.Open();

                    try
                    {
                        using (var reader = command.ExecuteReader())
                        {
                            // DataTable.Load reads the whole result set and creates the columns
                            // from the reader's schema.
                            result.Load(reader);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Named connections resolve to Entity Framework connection strings.
        /// DbConnectionStringBuilder parses that outer string, and the "provider connection string"
        /// entry is the plain database string Npgsql needs.
        /// </summary>
        private string GetConnectionString(string name)
        {
            var connectionString = ESPORT.DataModel.EFLoader.LoadEFConnectionString(name);
            var regExpBuilder = new DbConnectionStringBuilder();
            regExpBuilder.ConnectionString = connectionString;

            return regExpBuilder["provider connection string"].ToString();
        }

        /// <summary>
        /// Keeps rcd_ordem in the config owned by userId. With no card, every card moves one place
        /// later to make room for an insertion; with a card, later cards move one place earlier to
        /// close the gap its removal leaves. Changes are saved at once, so these shifts stay
        /// committed even if a later step of the caller fails.
        /// </summary>
        private void CorrectOrderOfUserCards(sporelatorios_config_cartoes cardToDelete, Guid? userId)
        {
            var config = db.sporelatorios_config.FirstOrDefault(c => c.rc_indid == userId);

            if (cardToDelete == null)
            {
                // Every card in the config moves up by one, whatever its current position.
                db.sporelatorios_config_cartoes.Where(c => c.rcd_rcid == config.rc_id).ToList()
                      .ForEach(c => { c.rcd_ordem = c.rcd_ordem + 1; c.rcd_dtmodified = DateTime.Now; });
            }
            else
            {
                // Only cards strictly after the removed card's position move down, so earlier
                // cards keep their numbers.
                db.sporelatorios_config_cartoes.Where(c => c.rcd_rcid == config.rc_id && c.rcd_ordem > cardToDelete.rcd_ordem).ToList()
                     .ForEach(c => { c.rcd_ordem = c.rcd_ordem - 1; c.rcd_dtmodified = DateTime.Now; });
            }

            db.SaveChanges();
        }

        /// <summary>
        /// Merges a ReportingConfCard into an entity. If rcd_id exists, the tracked row gets the
        /// new card id, options, order and timestamp but keeps its config, name, fields and
        /// sharing. Otherwise a new entity is built with those values plus rcd_rcid, and it is not
        /// added to the context here.
        /// </summary>
        private sporelatorios_config_cartoes GetConfCard(ReportingConfCard card)
        {
            var conf = db.sporelatorios_config_cartoes.Find(card.rcd_id);

            if (conf != null)
            {
                conf.rcd_idcartao = card.rcd_idcartao;
                conf.rcd_opcoes = card.rcd_opcoes;
                conf.rcd_ordem = card.rcd_ordem;
                conf.rcd_dtmodified = card.rcd_dtmodified;
            }
            else
            {
                conf = new sporelatorios_config_cartoes()
                {
                    rcd_idcartao = card.rcd_idcartao,
                    rcd_opcoes = card.rcd_opcoes,
                    rcd_ordem = card.rcd_ordem,
                    rcd_rcid = card.rcd_rcid,
                    rcd_dtmodified = card.rcd_dtmodified
                };
            }

            return conf;
        }

        /// <summary>
        /// Picks card types for a base option by their numeric values in CardTypes: 3 gives
        /// 100–199, 2 gives 200–299 and 1 gives 300 and above. Null or any other value creates
        /// nothing. Enum.GetValues returns the values in ascending order, and that becomes the
        /// order of the new cards.
        /// </summary>
        private void CreateProfileCards(Guid? indId, List<string> cenIds, short? opcaobase, int? ordem)
        {
            // The config must already exist for indId, because every new card takes its rc_id and
            // several selections filter on its rc_indid.
            var config = db.sporelatorios_config.FirstOrDefault(c => c.rc_indid == indId);
            var cardtypes = (CardTypes[])Enum.GetValues(typeof(CardTypes));

            if (opcaobase != null)
            {
                switch (opcaobase)
                {
                    case 3:
                        var justFinance = cardtypes.Where(c => (int)c >= 100 && (int)c < 200).ToList();
                        CreateProfileCards(justFinance, cenIds, ordem, config);
                        break;
                    case 2:
                        var justInsuranceAndEnrollment = cardtypes.Where(c => (int)c >= 200 && (int)c < 300).ToList();
                        CreateProfileCards(justInsuranceAndEnrollment, cenIds, ordem, config);
                        break;
                    case 1:
                        var other = cardtypes.Where(c => (int)c >= 300).ToList();
                        CreateProfileCards(other, cenIds, ordem, config);
                        break;
                }
            }
        }

        /// <summary>
        /// Adds default cards for each type and saves once at the end, so all the cards appear
        /// together. ordem holds the position for the next type, and every card one type creates
        /// shares that position. Every type in the list moves ordem on by one after its case, even
        /// when it adds no card, so the numbering can have gaps.
        /// </summary>
        private void CreateProfileCards(List<CardTypes> cardTypes, List<string> cenIds, int? ordem, sporelatorios_config config)
        {
            ordem = ordem == null ? 1 : ordem;

            foreach (var cardType in cardTypes)
            {
                switch (cardType)
                {
                    case CardTypes.UtilizacaoNoTransito:
                    case CardTypes.UtentesSeguro:
                    case CardTypes.UtentesEmAuxilioFinanceiro:
                    case CardTypes.UtentesEmValesDeRefeicao:
                    case CardTypes.UtentesComMensalidadesRegularizadas:
                    case CardTypes.UtentesComMensalidadesDivida:
                    case CardTypes.UtentesComLTHorarioNoTransito:
                        var sbLt = new StringBuilder();

                        // Adds one card per center in cenIds that has an active project with at
                        // least one qualifying schedule: active, ending today or later, hom_thorid
                        // from 3000 to 3499, and hom_insc_ea above 0. The card's options hold that
                        // single center as "center={cenId};".
                        foreach (var cenId in cenIds)
                        {
                            if (db.spocenproj.Any(cp => cp.cpr_cenid == cenId && cp.cpr_status == true && cp.spohorarios_master.Any(e => e.hom_status == true && e.hom_termino >= DateTime.Today && e.hom_thorid >= 3000 && e.hom_thorid <= 3499 && e.hom_insc_ea > 0)))
                            {
                                sbLt.Append($"center={cenId};");
                                db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                                {
                                    rcd_ordem = ordem,
                                    rcd_idcartao = (int)cardType,
                                    rcd_rcid = config.rc_id,
                                    rcd_opcoes = sbLt.ToString(),
                                    rcd_dtmodified = DateTime.Now
                                });
                                // Clearing after each card keeps exactly one center entry per
                                // card.
                                sbLt.Clear();
                            }
                        }

                        break;
                    case CardTypes.UtentesComTephorarioNoTransito:
                    case CardTypes.UtentesEmLivreTransito:
                    case CardTypes.UtentesEmPTNoTransito:
                        // Selects the user's own project links whose project is active, not yet
                        // ended, of pro_tipo "T", and has a qualifying schedule counting either
                        // hom_insc_ea or hom_insc_es. The query is deferred and runs again at each
                        // use below.
                        var lts = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0)));
                        // The distinct centers of those projects decide how many cards this type
                        // creates.
                        var cpsLt = lts.Select(up => up.spocenproj.cpr_cenid).Distinct();
                        var sbLt2 = new StringBuilder();

                        foreach (var cenId in cpsLt)
                        {
                            // Each center gets one card listing all of the user's projects in it.
                            // Two projects in center A and one in B give two cards,
                            // "cenproj=p1;cenproj=p2;" and "cenproj=p3;".
                            foreach (var cprId in lts.Where(p => p.spocenproj.cpr_cenid == cenId).Select(u => u.upr_cprid))
                            {
                                sbLt2.Append($"cenproj={cprId};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbLt2.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                            sbLt2.Clear();
                        }

                        // This group advances ordem here and again after the switch, so the next
                        // type's cards come two positions later.
                        ordem += 1;
                        break;
                    case CardTypes.UtentesComTecHorarioNoTransito:
                    case CardTypes.UtentesEmSuspensaoNoTransito:
                    case CardTypes.UtentesComCanelamentosAgendados:
                        var ltCloseToCan = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0)));

                        // Uses the same project selection as above, but all matching projects go
                        // into a single card rather than one card per center, and no card is made
                        // when there are none.
                        if (ltCloseToCan.Count() > 0)
                        {
                            var sbLt3 = new StringBuilder();

                            foreach (var cen in ltCloseToCan)
                            {
                                sbLt3.Append($"cenproj={cen.upr_cprid};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbLt3.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                        }

                        break;
                    case CardTypes.UtentesComDescontoFamiliar:
                        // Groups per center as above, narrowed to schedules whose fee has tax_tipo
                        // "Carregamento" and tax_unidmed "Valor".
                        var ltWithFamilyDisc = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0) && f.spotaxas.tax_tipo == "Carregamento" && f.spotaxas.tax_unidmed == "Valor"));
                        var cpsLtWithFamilyDisc = ltWithFamilyDisc.Select(up => up.spocenproj.cpr_cenid).Distinct();
                        var sbLtWithFamilyDisc = new StringBuilder();

                        foreach (var cenId in cpsLtWithFamilyDisc)
                        {
                            foreach (var cprId in ltWithFamilyDisc.Where(p => p.spocenproj.cpr_cenid == cenId).Select(u => u.upr_cprid))
                            {
                                sbLtWithFamilyDisc.Append($"cenproj={cprId};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbLtWithFamilyDisc.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                            sbLtWithFamilyDisc.Clear();
                        }

                        break;
                    case CardTypes.UtentesComHorasLivresTransito:
                        // Groups per center, narrowed to schedules whose fee has tax_unidut "HLTL"
                        // or "HLTT", is active, and ends today or later.
                        var ltWithFreeHours = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0) && (f.spotaxas.tax_unidut == "HLTL" || f.spotaxas.tax_unidut == "HLTT") && f.spotaxas.tax_status == true && f.spotaxas.tax_termino >= DateTime.Today));
                        var cpsLtWithFreeHours = ltWithFreeHours.Select(up => up.spocenproj.cpr_cenid).Distinct();
                        var sbLtWithFreeHours = new StringBuilder();

                        foreach (var cenId in cpsLtWithFreeHours)
                        {
                            foreach (var cprId in ltWithFreeHours.Where(p => p.spocenproj.cpr_cenid == cenId).Select(u => u.upr_cprid))
                            {
                                sbLtWithFreeHours.Append($"cenproj={cprId};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbLtWithFreeHours.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                            sbLtWithFreeHours.Clear();
                        }

                        break;
                    case CardTypes.UtentesComServicosPT:
                        // Groups per center, narrowed to schedules whose enrollment's fee
                        // (f.spoinscricoes.spotaxas) has tax_pt set.
                        var withPTs = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0) && f.spoinscricoes.spotaxas.tax_pt == true));
                        var cpsLtWithPTs = withPTs.Select(up => up.spocenproj.cpr_cenid).Distinct();
                        var sbLtWithPTs = new StringBuilder();

                        foreach (var cenId in cpsLtWithPTs)
                        {
                            foreach (var cprId in withPTs.Where(p => p.spocenproj.cpr_cenid == cenId).Select(u => u.upr_cprid))
                            {
                                sbLtWithPTs.Append($"cenproj={cprId};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbLtWithPTs.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                            sbLtWithPTs.Clear();
                        }

                        break;
                    case CardTypes.UtentesComQuinzenas_Semanas:
                        // Uses the base project selection with no fee condition, grouped per
                        // center like the cases above.
                        var withClasses = db.spousrprojectos.Where(u => u.upr_indid == config.rc_indid && u.spocenproj.cpr_status == true && u.spocenproj.cpr_termino >= DateTime.Today && u.spocenproj.spoprojectos.pro_tipo == "T" && u.spocenproj.spohorarios_master.Any(f => f.hom_status == true && f.hom_termino >= DateTime.Today && f.hom_thorid >= 3000 && f.hom_thorid <= 3499 && (f.hom_insc_ea > 0 || f.hom_insc_es > 0)));
                        var cpsWithClasses = withClasses.Select(up => up.spocenproj.cpr_cenid).Distinct();
                        var sbWithClasses = new StringBuilder();

                        foreach (var cenId in cpsWithClasses)
                        {
                            foreach (var cprId in withClasses.Where(p => p.spocenproj.cpr_cenid == cenId).Select(u => u.upr_cprid))
                            {
                                sbWithClasses.Append($"cenproj={cprId};");
                            }

                            db.sporelatorios_config_cartoes.Add(new sporelatorios_config_cartoes()
                            {
                                rcd_ordem = ordem,
                                rcd_idcartao = (int)cardType,
                                rcd_rcid = config.rc_id,
                                rcd_opcoes = sbWithClasses.ToString(),
                                rcd_dtmodified = DateTime.Now
                            });
                            sbWithClasses.Clear();
                        }

                        break;
                    // These types create no default card and only take up a position through the
                    // increment below.
                    case CardTypes.UtentesComTaxasDivida:
                        break;
                    case CardTypes.UtentesEmInscricoes:
                        break;
                    case CardTypes.UtentesComQuinzenas_SemanasAnuais:
                        break;
                    case CardTypes.UtentesSemServicosPT:
                        break;
                    case CardTypes.UtentesComPTsCanceladosNoTransito:
                        break;
                    case CardTypes.Insuficients_Perderam_Exccedeu:
                        break;
                    case CardTypes.UtentesComAulasFaltadas:
                        break;
                    case CardTypes.UtentesAniversariantes:
                        break;
                    case CardTypes.HorariosTurma:
                        break;
                }

                ordem += 1;
            }

            // Every card added for every type is inserted in this one save.
            db.SaveChanges();
        }
    }
}
