/*
 * Builds the list of portal packages for one day and a set of filters, each with its taxes,
 * centers, schedules and form requirement, and caches each mapped package by its id for up to an
 * hour. GetActivities runs in stages: expire the shared cache, load the matching package rows in
 * one query, then map each row or reuse its cached mapping. After that it decides for each
 * activity whether a form must be filled, and finally derives centers, vacancy figures and age
 * limits for each tax. The cache dictionary and its timestamp are read and written here only
 * inside lock(_lock). The objects returned are the same instances held in the cache, so the later
 * stages also write into cached objects.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ESPORT.BLLv3.Activities
{
    using Enums = ESPORT.Enums;
    public partial class Activities : BaseManager
    {
        /// <param name="id">
        /// Optional -- Get specific Activity
        /// Send NULL do query all Activiy
        /// </param>
        /// <param name="input"><see cref="ActivityInputParameters"/></param>
        /// <returns>List of <see cref="Activity"/></returns>
        public List<Activity> GetActivities(int? id, ActivityInputParameters input)
        {
            // The cache is cleared at most once per 60 minutes, measured from the last clear.
            // Taking the lock keeps two callers from clearing and resetting the timestamp at the
            // same moment.
            lock (_lock)
            {
                // Once more than an hour has passed since CachedTimestamp, every cached mapping is
                // dropped, so rows edited in the database show up within an hour at most.
                if (CachedTimestamp.AddMinutes(60) < DateTime.Now)
                {
                    CachedTimestamp = DateTime.Now;
                    CachedActivities.Clear();
                }
            }

            // A missing or unparseable input.Date falls back to today at midnight; parsing uses
            // the current culture.
            DateTime startDate = DateTime.TryParse(input.Date, out DateTime parsedDate) ? parsedDate : DateTime.Today;
            // The window spans one day. For a date given without a time, a package is kept if it
            // starts on or before midnight of the next day and ends on or after the given
            // midnight.
            DateTime endDate = startDate.AddDays(1);

            // Active self-service segments are loaded into memory once. The tax mapping below
            // compares each center's cen_segmento string against these seg_id values turned into
            // text.
            var lstSegs = db.sposegmentos.AsNoTracking().Where(c => c.seg_status == true && c.seg_selfservice == true).ToList();

            // A package must be active, overlap the date window and have at least one active tax
            // ending on or after startDate. OnlyFavorites restricts the result only when it is
            // true. FamilyId matches both the family's members and the package whose own id it is.
            // Filter is a substring match. FilterBySegment true keeps a package whose own segment
            // is SegId or all of whose taxes carry SegId. ToArray runs the query once, so the
            // later lookups in query search this in-memory array.
            var query = db.portalpacotes.AsNoTracking()
                .Include(e => e.portalpacotes_traducoes)
                .Include(e => e.portalpacotes_images)
                .Include(e => e.portalpacotes_taxas)
                .Include(e => e.portalpacotes_taxas.Select(t => t.spotaxas))
                .Include(e => e.portalpacotes_taxas.Select(t => t.spotaxas.spocenproj))
                .Include(e => e.portalpacotes_taxas.Select(t => t.spotaxas.spocenproj.spocentros))
                .Include(e => e.portalpacotes_taxas.Select(t => t.spotaxas.spocenproj.spoprojectos))
                .Include(e => e.spoprojectos)
                .Where(p => (id == null || id == p.pac_id)
                          // check dates
                          && p.portalpacotes_taxas.Any(c => c.spotaxas.tax_status == true && c.spotaxas.tax_termino >= startDate)
                          // Apenas Favoritos
                          && (input.OnlyFavorites == null || input.OnlyFavorites == false || p.pac_favorito == input.OnlyFavorites)
                          // Item principal ou nao
                          && (input.FamilyId == null || input.FamilyId == p.pac_familiapacid || input.FamilyId == p.pac_id)
                          // Filtrar por filtro principal
                          && (input.Filter == null || p.pac_filtro.Contains(input.Filter))
                          // Filtrar por centro
                          && (input.CenterId == null || p.portalpacotes_taxas.Any(c => c.spotaxas.spocenproj.cpr_cenid == input.CenterId))
                          // Filtrar por segmento (Pacote COM segmento ou Taxas COM segmento)
                          && ((input.FilterBySegment == false ||
                            (input.FilterBySegment == true && ((p.sposegmentos != null && p.sposegmentos.seg_id == input.SegId) || p.portalpacotes_taxas.All(c => c.spotaxas.spotaxsegmentos.Any(s => s.txs_segid == input.SegId))))))

                          && p.pac_status == true
                          && p.pac_inicio <= endDate
                          && p.pac_termino >= startDate
                      ).ToArray();

            // Holds the result in query order, one entry per matching package, whether built fresh
            // or taken from the cache.
            var data = new List<Activity>();
            foreach (var p in query)
            {
                // The lock covers the lookup, the build and the insert, so no two threads build
                // and add the same id at once.
                lock (_lock)
                {
                    // On a cache hit the stored Activity is reused as is, so its mapped fields
                    // reflect the database as it was when it was cached.
                    if (!CachedActivities.TryGetValue(p.pac_id, out Activity activity))
                    {
                        // When portalpacotes2 is set, its fields, translations and images are
                        // copied into Family as a nested Activity without taxes. The tax list
                        // keeps only taxes whose center has a segment that is not among the
                        // self-service segments loaded above.
                        var parent = p.portalpacotes2;
                        activity = new Activity
                        {
                            Id = p.pac_id,
                            Title = p.pac_titulo,
                            Subtitle = p.pac_subtitulo,
                            Text = p.pac_texto,
                            Footer = p.pac_rodape,
                            Mobile = p.pac_mobile,
                            Popup = p.pac_popup,
                            StartDate = p.pac_inicio,
                            EndDate = p.pac_termino,
                            Favorite = p.pac_favorito ?? false,
                            Order = p.pac_ordem ?? 1,
                            CardSizePortal = p.pac_tamanhoportal ?? 1,
                            CardSizeSA = p.pac_tamanhosa ?? 1,
                            PopupForTimerChoosePlan = p.pac_timerescolhaplano != null && p.pac_timerescolhaplano != false,
                            Filter = p.pac_filtro,
                            Exclusive = p.pac_exclusivocarrinho == true,
                            ExclusionGroup = p.pac_grupo,
                            PromoCode = p.pac_promocode,
                            SwitchGroup = p.pac_grupodetransferencia,
                            SwitchLevel = p.pac_nivelsla ?? 1,
                            SwitchStatus = p.pac_mudancanivel ?? 0,
                            TryMeFree = p.pac_trymefree,
                            VacancyControl = p.pac_contrololotacao == true,
                            EvaluationCode = p.pac_codigoAvaliacao,
                            SubProjects = p.pac_projetos,
                            Published = p.pac_publicado ?? true,
                            HasCopy = p.portalpacotes11 != null && p.portalpacotes11.Any(),
                            Family = parent != null ? new Activity
                            {
                                Id = parent.pac_id,
                                Title = parent.pac_titulo,
                                Subtitle = parent.pac_subtitulo,
                                Text = parent.pac_texto,
                                Footer = parent.pac_rodape,
                                Mobile = parent.pac_mobile,
                                Popup = parent.pac_popup,
                                StartDate = parent.pac_inicio,
                                EndDate = parent.pac_termino,
                                Favorite = parent.pac_favorito ?? false,
                                Order = parent.pac_ordem ?? 1,
                                CardSizePortal = parent.pac_tamanhoportal ?? 1,
                                CardSizeSA = parent.pac_tamanhosa ?? 1,
                                Filter = parent.pac_filtro,
                                Translations = parent.portalpacotes_traducoes.Select(c => new ActivityTranslation
                                {
                                    LanguageCode = c.tpac_paisid,
                                    Title = c.tpac_titulo,
                                    Subtitle = c.tpac_subtitulo,
                                    Text = c.tpac_texto,
                                    Footer = c.tpac_rodape,
                                    Mobile = c.tpac_mobile,
                                    Popup = c.tpac_popup,
                                }).ToList(),
                                Images = parent.portalpacotes_images.Select(c => new ActivityImage
                                {
                                    Id = c.Id,
                                    Name = c.FileName,
                                    Description = c.ImageDescription,
                                    Title = c.ImageTitle,
                                    Image = FileUtilities.ToBase64(c.Image),
                                    MimeType = c.MimeType,
                                }).ToList()
                            } : null,
                            Tax = p.portalpacotes_taxas?.Where(c => !lstSegs.Select(o => o.seg_id.ToString()).Contains(c.spotaxas.spocenproj.spocentros.cen_segmento)
                                && c.spotaxas.spocenproj.spocentros.cen_segmento != null).Select(c => new Tax
                                {
                                    Id = c.spotaxas.tax_id,
                                    ServiceType = c.spotaxas.spocenproj.spoprojectos.pro_tipo,
                                    Service = c.spotaxas.spocenproj.spoprojectos.pro_sigla,
                                    Name = c.spotaxas.tax_descricao,
                                    Code = c.spotaxas.tax_cntcodigo,
                                    Value = new Money(c.spotaxas.tax_preco),
                                    UnitValue = new Money(c.spotaxas.tax_preco),
                                    VAT = c.spotaxas.tax_perciva,
                                    MaximumAge = c.spotaxas.tax_idademax ?? 100,
                                    MinimumAge = c.spotaxas.tax_idademin ?? 0,
                                    Period = c.spotaxas.tax_unidmed != null ? c.spotaxas.tax_unidmedEnum : default(Enums.Tax_UnidMed),
                                    Visible = c.spotaxas.tax_online ?? true,
                                    Center = new Center
                                    {
                                        Id = c.spotaxas.spocenproj.spocentros.cen_codigo,
                                        Description = c.spotaxas.spocenproj.spocentros.cen_descricao,
                                    },
                                    Project = new Project
                                    {
                                        Id = c.spotaxas.spocenproj.spoprojectos.pro_id,
                                        Name = c.spotaxas.spocenproj.spoprojectos.pro_nome,
                                    },
                                    CounterParty = c.spotaxas.spoentidades != null? new CounterParty()
                                    {
                                        Id = c.spotaxas.spoentidades.ent_id,
                                        Code = c.spotaxas.spoentidades.ent_sigla,
                                        Description = c.spotaxas.spoentidades.ent_nome,
                                    }: null
                                }).ToList(),
                            FormId = p.pac_frmid,
                            MandatoryForm = p.pac_frmid != null && p.pac_formobrigatorio == true,
                            Translations = p.portalpacotes_traducoes.Select(c => new ActivityTranslation
                            {
                                LanguageCode = c.tpac_paisid,
                                Title = c.tpac_titulo,
                                Subtitle = c.tpac_subtitulo,
                                Text = c.tpac_texto,
                                Footer = c.tpac_rodape,
                                Mobile = c.tpac_mobile,
                                Popup = c.tpac_popup,

                            }).ToList(),
                            Images = p.portalpacotes_images.Select(c => new ActivityImage
                            {
                                Id = c.Id,
                                Name = c.FileName,
                                Description = c.ImageDescription,
                                Title = c.ImageTitle,
                                Image = FileUtilities.ToBase64(c.Image),
                                MimeType = c.MimeType,
                            }).ToList(),
                            Segment = p.pac_segid != null ? new Segment { Id = (Int32)p.pac_segid } : null,
                        };
                        // The cache is checked again before Add, and any exception from Add is
                        // swallowed, so a failed insert still lets the activity be returned.
                        try { if (!CachedActivities.TryGetValue(activity.Id, out Activity o)) CachedActivities.Add(activity.Id, activity); } catch { }
                    }

                    // The instance added here is the cached one whenever it was found or inserted,
                    // so the changes made below persist for later callers.
                    data.Add(activity);
                }
            }

            // Obter os formularios e validar as perguntas obrigatorias desses formularios
            lock (_lock)
            foreach (var item in data)
            {
                // Stays null when no form is fetched or GetForm throws. In both cases
                // MandatoryForm keeps the value set on the next line.
                ActivityForm frmItem = null;
                // Reset on every call from the freshly queried row rather than from the cached
                // value: the form counts as mandatory only when FormId is set and the row flags it
                // as mandatory.
                item.MandatoryForm = item.FormId != null && query.Any(p => p.pac_id == item.Id && p.pac_formobrigatorio == true);
                // An optional form is only checked further for a known individual (IndId), to see
                // whether it still has unanswered required questions.
                if (!item.MandatoryForm && input.IndId != null && item.FormId != null)
                {
                    try
                    {
                        // The request carries the caller's identity, app type, device and
                        // language, together with this activity's form id.
                        var frm = new ActivityForm
                        {
                            IndId = input.IndId,
                            FormId = (Int32)item.FormId,
                            AppType = input.AppType,
                            DeviceId = input.DeviceId,
                            Language = input.Language
                        };

                        // Any exception from GetForm is ignored, leaving the activity's form as
                        // not mandatory.
                        frmItem = GetForm(frm);
                    }
                    catch { }

                    if (frmItem != null)
                    {
                        // The form becomes mandatory if any question is marked mandatory, has no
                        // default, is not HTML or SEPARATOR, and has no answer with a non-empty
                        // resp_str. For example, one required text question with no default and no
                        // answer makes it true.
                        item.MandatoryForm = frmItem.DynamicFormQuestions != null &&
                            frmItem.DynamicFormQuestions.Any(q => q.per_mandatorio == true
                            && string.IsNullOrEmpty(q.per_default)
                            && q.tipoEnum != Enums.FormulariosTiposPergunta.HTML
                            && q.tipoEnum != Enums.FormulariosTiposPergunta.SEPARATOR
                            && (frmItem.DynamicFormAnswers == null || !frmItem.DynamicFormAnswers.Any(a => a.Question?.per_id == q.per_id && !string.IsNullOrEmpty(a.resp_str))));
                    }
                }
            }

            // Rebuilt on every call, because Center and Schedules are overwritten on the shared
            // cached objects.
            lock (_lock)
            foreach (var activity in data)
            {
                // Adicionar centros a cada actividade
                activity.Center = new List<Center>();
                // Se uma taxa tem dois serviço com o mesmo centro, nao vai deixar adicionar mais do que 1 vez.
                foreach (var tax in activity.Tax)
                {
                    // Centers are deduplicated by Id, so two taxes in the same center give one
                    // Center entry.
                    if (!activity.Center.Any(p => p.Id == tax.Center.Id))
                        activity.Center.Add(new Center { Id = tax.Center.Id, Description = tax.Center.Description });

                    // Verificar vagas / scheduler / etc
                    try
                    {
                        // Schedules starts empty each call, so cached objects do not gather
                        // duplicates across calls.
                        tax.Schedules = new List<Schedule>();

                        // Stays null if the lookup below throws or finds no link, and then the
                        // vacancy and age steps are skipped for this tax.
                        spohorarios_master masterSchedule = null;

                        try
                        {
                            // Finds the master schedule through this package's link row for the
                            // tax, using the in-memory array, with null at each missing step.
                            masterSchedule = query.FirstOrDefault(p => p.pac_id == activity.Id)?.portalpacotes_taxas.FirstOrDefault(p => p.ptax_taxid == tax.Id)?.spohorarios_master;
                        }
                        catch { }

                        // Always found, because the center was added just above for this tax.
                        var cs = activity.Center.FirstOrDefault(p => p.Id == tax.Center.Id);


                        if (masterSchedule != null)
                        {
                            // A database count is run for each tax that has a schedule, over
                            // spoespera rows with status true and situacao 0 for this schedule.
                            int nCont = db.spoespera.Where(esp => esp.esp_status == true && esp.esp_situacao == 0 && esp.esp_homid == masterSchedule.hom_id).Count();
                            // Free places are capacity plus overbooking, minus those enrolled,
                            // minus the spoespera count. With maxinsc 20, overbooking 2, insc_ea
                            // 15 and 3 counted rows this gives 4; nulls count as 0.
                            int iVag = ((masterSchedule.hom_maxinsc ?? 0) + (masterSchedule.hom_overbooking ?? 0)) - (masterSchedule.hom_insc_ea ?? 0) - nCont;

                            // The center's figures are set by the first schedule. A later schedule
                            // replaces them only when the stored Vacancy is greater than that
                            // schedule's places before the spoespera count: a stored 10 against 7
                            // is replaced.
                            if (cs.Vacancy == null || cs.Vacancy > (masterSchedule.hom_maxinsc.GetValueOrDefault() + masterSchedule.hom_overbooking.GetValueOrDefault() - masterSchedule.hom_insc_ea.GetValueOrDefault()))
                            {
                                cs.CurrentlyEnrolled = (masterSchedule.hom_insc_ea ?? 0);
                                cs.MaximumEnrollments = (masterSchedule.hom_maxinsc ?? 0) + (masterSchedule.hom_overbooking ?? 0);
                                cs.Vacancy = iVag;
                                // `??` binds tighter than `?:`, so places are enforced only when
                                // hom_controlovagas is true; otherwise CanEnroll is always true.
                                cs.CanEnroll = masterSchedule.hom_controlovagas ?? false ? iVag > 0 : true;
                            }

                            // Each tax gets at most one schedule, its master schedule, with the
                            // same figures computed for the center.
                            tax.Schedules.Add(new Schedule
                            {
                                Id = masterSchedule.hom_id,
                                Description = masterSchedule.hom_descricao,
                                CurrentlyEnrolled = (masterSchedule.hom_insc_ea ?? 0),
                                MaximumEnrollments = (masterSchedule.hom_maxinsc ?? 0) + (masterSchedule.hom_overbooking ?? 0),
                                Vacancy = iVag,
                                CanEnroll = masterSchedule.hom_controlovagas ?? false ? iVag > 0 : true
                            });

                            // Narrows the age range to the tax's and the schedule's limits
                            // combined. A tax maximum of 100 against a schedule maximum of 65
                            // gives 65; a missing schedule maximum counts as 100.
                            tax.MaximumAge = tax.MaximumAge > (masterSchedule.hom_idademax ?? 100) ? (masterSchedule.hom_idademax ?? 100) : tax.MaximumAge;
                            // Likewise the larger of the two minimums is kept; a missing schedule
                            // minimum counts as 0.
                            tax.MinimumAge = tax.MinimumAge < (masterSchedule.hom_idademin ?? 0) ? (masterSchedule.hom_idademin ?? 0) : tax.MinimumAge;
                        }

                        // Translates the current Periodicity text into input.Language using it as
                        // the resource key. Any exception in this tax's block is swallowed, and
                        // the steps after the throwing one are skipped.
                        tax.Periodicity = Resources.Utilities.GetResourceWithCulture(typeof(Resources.External), tax.Periodicity, input.Language, null);
                    }
                    catch { }
                }
            }
            // The list holds the cached instances in query order, including the changes made to
            // them above.
            return data;
        }
    }
}
