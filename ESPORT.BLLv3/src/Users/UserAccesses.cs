/*
 * Builds a person's access history for a date range, optionally with weekly class counts, and
 * records app logins. GetUserAccesses validates the id, loads the shared access-message table
 * once, resolves the date range, queries movement rows and maps them into UserAccess objects.
 * LoadProjectImage supplies project logos from a static cache shared by all instances. When
 * GetWeekMaxPossible is set, it also counts the schedule slots and group classes available per day
 * over two weeks. RegisterUserAccessAsync is independent and writes one login row per call.
 */
using ESPORT.COM;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using ESPORT.Resources;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Queries go through the inherited db context; the two static dictionaries are shared by every
    /// instance and every thread.
    /// </summary>
    public class UserAccesses : BaseManager
    {
        // "cache" dos projectos ja carregados (em memoria) para nao estar sempre a acender/desligar do sql
        private static Dictionary<Guid, ProjectProxy> projects = new Dictionary<Guid, ProjectProxy>();

        /// <summary>
        /// Classe auxiliar para ter em memoria os logotipos dos projectos referenciados no historico
        /// </summary>
        private class ProjectProxy
        {
            /// <summary>
            /// Key of the cached project, the same value as the dictionary key it is stored under.
            /// </summary>
            public Guid Id { get; set; }
            public string Initials { get; set; }
            /// <summary>
            /// Base64 text of the project image, or null when the project has no image; a null is
            /// cached too, so such projects are not queried again.
            /// </summary>
            public string ImageB64 { get; set; }

        }
        /// <summary>
        /// Maps a message code to its text for the access list; it stays empty until the first
        /// GetUserAccesses call loads it, and is then replaced as a whole rather than edited.
        /// </summary>
        public static Dictionary<string, string> AccessMessages { get; private set; } = new Dictionary<string, string>();

        /// <summary>
        /// Throws WebFaultException when id is missing, the person is unknown or the range is
        /// reversed; otherwise returns the accesses newest first plus four weekly counts, which
        /// stay zero unless input.GetWeekMaxPossible is set.
        /// </summary>
        public UserSubscriptionsInfo GetUserAccesses(Guid? id, UserAccessInputParameters input)
        {
            if (!id.HasValue)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }
            // A null result from GetSpoindividuos is treated as an unknown person and answered
            // with status NotFound.
            if (GetSpoindividuos(id) == null)
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.OUtenteIndicadoNaoExiste, input.Language), System.Net.HttpStatusCode.NotFound);

            // Loaded only while empty; two concurrent first calls may both query, and the later
            // assignment simply wins.
            if (AccessMessages.Count == 0)
            {
                var accessesMessages = db.spodispositivosmensagens.AsNoTracking().Select(e => new { code = e.dmsg_cod, msg = e.dmsg_mensagem }).ToArray();
                // Built in a local dictionary and published in one assignment, so other threads
                // never read a partly filled table.
                var loadedMessages = new Dictionary<string, string>();
                foreach (var msg in accessesMessages)
                {
                    // For duplicate codes the first text read is kept; calling Add with a repeated
                    // key would throw.
                    if (!loadedMessages.ContainsKey(msg.code))
                    {
                        loadedMessages.Add(msg.code, msg.msg);
                    }
                }
                AccessMessages = loadedMessages;
            }


            DateTime startDate, endDate;

            // With no StartDate the range starts on the Sunday of the previous week: on a
            // Wednesday DayOfWeek is 3, so the start is Today minus 10 days. With no EndDate the
            // range ends today.
            startDate = string.IsNullOrEmpty(input.StartDate) ? DateTime.Today.AddDays(-7 - (int)DateTime.Today.DayOfWeek) : DateUtils.FromJsonDate(input.StartDate);
            endDate = string.IsNullOrEmpty(input.EndDate) ? DateTime.Today : DateUtils.FromJsonDate(input.EndDate);

            // If FromJsonDate gave the default value for a non-empty string, the text is retried
            // in the "s" sortable format with quotes removed, then with a general parse, and falls
            // back to today.
            if (!string.IsNullOrEmpty(input.StartDate) && startDate == default)
            {
                startDate = DateTime.TryParseExact(input.StartDate.Replace("\"", ""), "s", null,
                    System.Globalization.DateTimeStyles.None, out DateTime date) ? date :
                        DateTime.TryParse(input.StartDate, out date) ? date : DateTime.Today;

            }
            if (!string.IsNullOrEmpty(input.EndDate) && endDate == default)
            {
                endDate = DateTime.TryParseExact(input.EndDate.Replace("\"", ""), "s", null,
                    System.Globalization.DateTimeStyles.None, out DateTime date) ? date :
                        DateTime.TryParse(input.EndDate, out date) ? date : DateTime.Today;
            }

            // A reversed range is rejected with HTTP status NotFound.
            if (endDate < startDate)
            {
                throw new WebFaultException<string>(
                    ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), ESPORT.Resources.External.ADataDeInicioTemDeSerAnteriorADeFim, input.Language),
                    System.Net.HttpStatusCode.NotFound
                    );
            }

            var result = new List<UserAccess>();
            // An end at exactly midnight is read as a whole day: the bound moves to the next
            // midnight and becomes exclusive, so an end of today includes all of today's
            // movements. An end with a time of day is an inclusive bound.
            var endIsDateOnly = endDate.TimeOfDay == TimeSpan.Zero;
            var endBound = endIsDateOnly ? endDate.AddDays(1) : endDate;
            // Only active movements of this person that have a date are taken. The type is chosen
            // in this order: no check-in gives the enum default; project type G is GroupSports; N
            // is Clubs; a schedule with place control is Scheduled; a last-X-days fee is
            // UnexpectedWithPass; anything else is Unexpected. status is true only when both
            // message codes are OK.
            var movs = db.spomovime.AsNoTracking().Where(m => m.mov_status == true && m.mov_indid == id && m.mov_data != null && m.mov_data >= startDate && (endIsDateOnly ? m.mov_data < endBound : m.mov_data <= endBound))
                .Select(e => new
                {
                    mov_id = e.mov_id,
                    mov_data = e.mov_data,
                    mov_duracao = e.mov_duracao,
                    mov_dmsgcod = e.mov_dmsgcod,
                    pro_nome = e.spocenproj != null ? e.spocenproj.spoprojectos.pro_nome : null,
                    hom_descricao = e.spohorarios_master != null ? e.spohorarios_master.hom_descricao : null,
                    pro_id = e.spocenproj != null ? e.spocenproj.spoprojectos.pro_id : (Guid?)null,
                    mov_sessconsumo = e.mov_sessconsumo,
                    mov_ulconsumo = e.mov_ulconsumo,
                    mov_sentido = e.mov_sentido,
                    group = e.spodispositivos != null && e.spodispositivos.spodispositivosgrupos != null ? e.spodispositivos.spodispositivosgrupos.dgr_descricao : null,
                    isul = e.spoinscricoes != null && e.spoinscricoes.spotaxas != null && e.spoinscricoes.spotaxas.tax_tipo == Tax_Tipo.ULTIMOS_X_DIAS.ToString() && e.spoinscricoes.spotaxas.tax_unidmed == Tax_UnidMed.ULTIMOSXDIAS.ToString(),
                    type = e.mov_checkin == null || e.mov_checkin == 0 ? default(UserAccessTypes) : e.spocenproj != null && e.spocenproj.spoprojectos.pro_tipoprojecto == "G" ? UserAccessTypes.GroupSports :  e.spocenproj != null && e.spocenproj.spoprojectos.pro_tipoprojecto == "N" ? UserAccessTypes.Clubs : e.spohorarios_master != null && e.spohorarios_master.hom_controlovagas == true ? UserAccessTypes.Scheduled : e.spoinscricoes != null && e.spoinscricoes.spotaxas != null && e.spoinscricoes.spotaxas.tax_tipo == Tax_Tipo.ULTIMOS_X_DIAS.ToString() && e.spoinscricoes.spotaxas.tax_unidmed == Tax_UnidMed.ULTIMOSXDIAS.ToString() ?
                        UserAccessTypes.UnexpectedWithPass : UserAccessTypes.Unexpected,
                    status = e.mov_dmsgcod == "OK" && e.mov_dmsgcodreal == "OK"
                }).ToList();

            var response = new UserSubscriptionsInfo();
            int scheduleClassesPastWeek = 0, groupClassesPastWeek = 0, scheduleClassesCurrentWeek = 0, groupClassesCurrentWeek = 0;
            if (input.GetWeekMaxPossible)
            {
                // These inscriptions are filtered per day in both week blocks below.
                var inscriptions = GetUserAccessInscriptions(id);

                #region PastWeek
                {
                    // The past week is the seven days starting at startDate, whatever range was
                    // requested; list holds the distinct centre ids of active inscriptions
                    // covering all seven days.
                    var until = startDate.AddDays(6).Date;
                    var list = db.spoinscricoes.AsNoTracking().Where(i => i.ins_status == true && i.ins_indid == id
                    && i.spocenproj != null && i.spocenproj.cpr_cenid != null
                    && i.ins_inicio <= startDate && i.ins_termino >= until)
                    .Select(i => i.spocenproj.cpr_cenid).Distinct().ToList() ?? new List<string>();

                    foreach (var d in Enumerable.Range(0, 7).Select(r => startDate.AddDays(r)))
                    {
                        var dt = d;
                        // An inscription counts on day dt when its fee rule holds and it is still
                        // valid and not cancelled. For non-PT fees, it was not renewed or still
                        // runs on dt. For PT fees, it has quantity left, has nothing consumed and
                        // nothing accumulated, or is not renewable. Its end plus the fee's
                        // validity days must not be before dt. It is not cancelled, or its
                        // cancellation falls on or after dt and after its start.
                        var classeslist = inscriptions.Where(p => ((p.spotaxas.tax_pt != true
                                        && (p.ins_jarenovou != 1 || (p.ins_jarenovou == 1 && p.ins_termino >= dt)))
                                    || (p.spotaxas.tax_pt == true
                                        && ((p.ins_qtconsumida ?? 0) < (p.ins_qtacumulada ?? 0) ||
                                            ((p.ins_qtconsumida ?? 0) == 0 && (p.ins_qtacumulada ?? 0) == 0) ||
                                            p.spotaxas.tax_renovacao != true)))
                                    && p.ins_termino.Value.AddDays(p.spotaxas.tax_diasvalidade ?? 0) >= dt
                                    && (p.ins_jacancelou != true
                                        || (p.ins_jacancelou == true && p.ins_cancelarem >= dt && p.ins_cancelarem > p.ins_inicio))).ToList();

                        // Distinct schedule detail rows of those inscriptions are added per day,
                        // so a slot valid all week adds seven.
                        scheduleClassesPastWeek += classeslist.Where(p => p.spoinshorarios != null && p.spoinshorarios.Any())
                            .SelectMany(p => p.spoinshorarios).Select(r => r.spohorarios_master).SelectMany(r => r.spohorarios_detalhe).Distinct().Count();

                        var sresults = new List<spo_selectIndividuoHorariosCheckin_Result>();
                        foreach (var cpr in list)
                        {
                            // The stored procedure runs once per centre for each day, so the
                            // number of calls is centres times days.
                            sresults.AddRange(db.spo_selectIndividuoHorariosCheckin(cpr, id, dt, true, true, 1).ToList());
                        }

                        // Results are grouped by TMP_HOMID and one row is kept per group, so a
                        // schedule returned by several centres counts once per day.
                        var cpracs = sresults.GroupBy(r => r.TMP_HOMID).ToList();
                        sresults = new List<spo_selectIndividuoHorariosCheckin_Result>();
                        cpracs.ForEach(r => sresults.Add(r.FirstOrDefault()));
                        groupClassesPastWeek += sresults != null ? sresults.Count() : 0;
                    }
                }
                #endregion

                #region CurrentWeek
                {
                    var until = DateTime.Today;
                    // The current week runs from this week's Sunday through today: on a Wednesday
                    // sDate is today minus 3 and the loop covers 4 days.
                    var sDate = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
                    // Same centre query as the past week, but requiring inscriptions that cover
                    // Sunday through today.
                    var list = db.spoinscricoes.AsNoTracking().Where(i => i.ins_status == true && i.ins_indid == id
                    && i.spocenproj != null && i.spocenproj.cpr_cenid != null
                    && i.ins_inicio <= sDate && i.ins_termino >= until)
                    .Select(i => i.spocenproj.cpr_cenid).Distinct().ToList() ?? new List<string>();

                    foreach (var dt in Enumerable.Range(0, until.Subtract(sDate).Days + 1).Select(r => sDate.Date.AddDays(r)))
                    {
                        // Same validity test as in the past week, applied to each day of the
                        // current week.
                        var classeslist = inscriptions.Where(p => ((p.spotaxas.tax_pt != true
                                        && (p.ins_jarenovou != 1 || (p.ins_jarenovou == 1 && p.ins_termino >= dt)))
                                    || (p.spotaxas.tax_pt == true
                                        && ((p.ins_qtconsumida ?? 0) < (p.ins_qtacumulada ?? 0) ||
                                            ((p.ins_qtconsumida ?? 0) == 0 && (p.ins_qtacumulada ?? 0) == 0) ||
                                            p.spotaxas.tax_renovacao != true)))
                                    && p.ins_termino.Value.AddDays(p.spotaxas.tax_diasvalidade ?? 0) >= dt
                                    && (p.ins_jacancelou != true
                                        || (p.ins_jacancelou == true && p.ins_cancelarem >= dt && p.ins_cancelarem > p.ins_inicio))).ToList();

                        scheduleClassesCurrentWeek += classeslist.Where(p => p.spoinshorarios != null && p.spoinshorarios.Any())
                            .SelectMany(p => p.spoinshorarios).Select(r => r.spohorarios_master).SelectMany(r => r.spohorarios_detalhe).Distinct().Count();

                        var sresults = new List<spo_selectIndividuoHorariosCheckin_Result>();
                        foreach (var cpr in list)
                        {

                            sresults.AddRange(db.spo_selectIndividuoHorariosCheckin(cpr, id, dt, true, true, 1).ToList());

                        }

                        var cpracs = sresults.GroupBy(r => r.TMP_HOMID).ToList();
                        sresults = new List<spo_selectIndividuoHorariosCheckin_Result>();
                        cpracs.ForEach(r => sresults.Add(r.FirstOrDefault()));
                        groupClassesCurrentWeek += sresults != null ? sresults.Count() : 0;
                    }
                }
                #endregion
            }

            // Each movement's message code is looked up in AccessMessages, with a null code
            // treated as empty; an unknown code gives a null message. Project images are loaded
            // only when input.UsrId has a value.
            var UAResult = movs.Select(
                m => new UserAccess(
                        m.mov_id,
                        m.mov_data,
                        m.mov_duracao,
                        AccessMessages.TryGetValue(m.mov_dmsgcod ?? "", out string message) ? message : null,
                        m.pro_nome,
                        m.pro_id,
                        (input.UsrId.HasValue ? LoadProjectImage(m.pro_id ?? default) : null),
                        m.mov_sessconsumo,
                        m.mov_ulconsumo,
                        m.mov_sentido,
                        m.group,
                        m.isul,
                        m.type,
                        m.status
                    )
            ).Where(ua =>
            {
                // A Type value keeps only accesses of the matching UserAccessTypes; without it
                // every access is kept. The filter runs in memory, after all movements in the
                // range have been read.
                if (input.Type is int t)
                    return ua.Type == (UserAccessTypes)t;
                return true;
            }).OrderByDescending(m => m.Date);


            response.NScheduleClassesPastWeek = scheduleClassesPastWeek;
            response.NGroupClassesPastWeek = groupClassesPastWeek;
            response.NScheduleClassesCurrentWeek = scheduleClassesCurrentWeek;
            response.NGroupClassesCurrentWeek = groupClassesCurrentWeek;
            // ToArray runs the mapping, filter and sort at this point, so any LoadProjectImage
            // calls happen here, one per movement.
            response.UserAccesses = UAResult.ToArray();
            return response;
        }

        /// <summary>
        /// Returns a project's Base64 image from the static cache, or from the database on a miss.
        /// The lock is released during the query, so two threads may load the same project, and the
        /// later write replaces the earlier one. Unknown ids return null and are not cached, so
        /// every lookup of them queries again.
        /// </summary>
        private string LoadProjectImage(Guid id)
        {
            lock (projects)
            {
                if (projects.TryGetValue(id, out ProjectProxy result))
                {
                    return result.ImageB64;
                }
            }

            var project = db.spoprojectos.AsNoTracking().FirstOrDefault(e => e.pro_id == id);
            if (project != null)
            {
                // A missing image record or an empty image column leaves ImageB64 null.
                ProjectProxy pproxy =new ProjectProxy()
                {
                    Id = id,
                    Initials = project.pro_sigla,
                    ImageB64 = project.spoproimages?.proi_image != null ? FileUtilities.ToBase64(project.spoproimages.proi_image) : null
                };
                lock (projects)
                {
                    projects[id] = pproxy;
                }
                return pproxy.ImageB64;
            }
            return null;
        }

        /// <summary>
        /// Adds a login row stamped with local time, storing the app type as a short. Returns false
        /// without writing when no user has the id, and true after a successful save; save errors
        /// reach the caller unchanged.
        /// </summary>
        public async Task<bool> RegisterUserAccessAsync(string id,  AppTypes appTypes)
        {
            var user = await db.Users.FindAsync(id);
            if (user != null)
            {
                db.UsersLogins.Add(new UsersLogins
                {
                    UserId = user.Id,
                    DateTime = DateTime.Now,
                    AppType = (short)appTypes,
                });
                try
                {
                    await db.SaveChangesAsync();
                    return true;
                } catch (Exception)
                {
                    throw;
                }
            }
            return false;
        }
    }
}
