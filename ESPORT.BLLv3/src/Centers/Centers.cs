/*
 * Reads sports centers and their project links through the inherited db context and maps them into
 * Contracts.Center, Contracts.UserCenter and Contracts.CenterProject lists. Each public method
 * takes an optional id and an input parameter object, and builds queries in which most filters are
 * skipped when their input value is null. Most methods order their results by description.
 * GetCenters narrows centers by active schedules and projects, GetEnrollmentCenters by centers
 * reachable from portal packages, and the user-center methods by an individual's project profiles.
 * GetUserCenters is the only caller of the private GetFunctioningHours, which attaches opening and
 * closing hours to each center.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Centers
{
    /// <summary>
    /// None of the methods adds, removes or saves entities; they only read from db and shape the
    /// results into contract objects.
    /// </summary>
    public class Centers : BaseManager
    {
        #region Metodos

        /// <summary>
        /// The projection runs inside the query before ToList, so only id, description and initials
        /// are fetched, and AsNoTracking keeps the entities out of the change tracker. Passing null
        /// for id returns every matching center.
        /// </summary>
        public List<Contracts.Center> ListCenters(string id, CenterInputParameters input)
        {
            // input may be null here, in which case no company filter applies; the other methods
            // dereference input directly and need a non-null object.
            int? empId = input?.EmpId;

            // The status test only drops centers whose status is false, unlike the == true test
            // used by GetCenters and GetEnrollmentCenters.
            List<Contracts.Center> centers = db.spocentros.AsNoTracking().Where(p => (id == null || p.cen_id == id)
                                                                && (empId == null || p.cen_empid == empId)
                                                                && (p.cen_status != false)).Select(p => new Contracts.Center
                                                                {
                                                                    Id = p.cen_id,
                                                                    Description = p.cen_descricao,
                                                                    Initials = p.cen_sigla

                                                                }).OrderBy(p => p.Description).ToList();

            return centers;

        }


        /// <summary>
        /// Returns full center details with the image as Base64. When HasSchedules is true, a
        /// center qualifies only if it is active, has an active center-project link covering today,
        /// and has an active schedule covering today whose type id lies in 3000 to 3499; which
        /// projects count depends on ProjectId or, failing that, on ScheduleType. Otherwise every
        /// active center is returned and its zip code is extended with the postal code description.
        /// </summary>
        public List<Contracts.Center> GetCenters(string id, CenterInputParameters input)
        {
            // input must not be null: EmpId is read without a null check.
            int? empId = input.EmpId;

            List<Contracts.Center> listCenters = null;
            var today = DateTime.Now;

            // Only an explicit true takes the schedule branch; any other value falls through to
            // the plain listing below.
            if (input.HasSchedules == true)
            {
                if (input.ProjectId != null)
                {
                    // The schedule test sits inside the spocenproj lambda but reads c, the center,
                    // so it checks the center's own schedules rather than the link's. ToList runs
                    // before the Select, so the mapping happens in memory, which is what lets it
                    // use ?. and FileUtilities.ToBase64 on the loaded entities; missing check-in
                    // tolerances become 0.
                    listCenters = db.spocentros.Where(c => (id == null || c.cen_id == id) 
                                                        && (empId == null || c.cen_empid == empId)
                                                        && c.cen_status == true
                                                        && c.spocenproj.Any(p => p.cpr_status == true
                                                                                 && p.cpr_inicio <= DateTime.Today
                                                                                 && p.cpr_termino >= DateTime.Today
                                                                                 && p.cpr_proid == input.ProjectId
                                                                                 && c.spohorarios_master.Any(h => h.hom_status == true
                                                                                                               && h.hom_inicio <= DateTime.Today
                                                                                                               && h.hom_termino >= DateTime.Today
                                                                                                               && h.hom_thorid >= 3000 && h.hom_thorid < 3500))).ToList().Select(p =>
                     new Contracts.Center
                     {
                         Id = p.cen_id,
                         Description = p.cen_descricao,
                         FirstAddress = p.cen_morada1,
                         SecondAddress = p.cen_morada2,
                         FirstEmail = p.cen_email,
                         SecondEmail = p.cen_email1,
                         FirstPhone = p.cen_telefone1,
                         SecondPhone = p.cen_telefone2,
                         Initials = p.cen_sigla,
                         Latitude = p.cen_latitude,
                         Longitude = p.cen_longitude,
                         Remarks = p.cen_obs,
                         WebSite = p.cen_website,
                         ZipCode = p.cen_codpostal,
                         Image = FileUtilities.ToBase64(p.spocenimages?.ceni_image),
                         CheckinToleranceStart = p.cen_chkssminantes ?? 0,
                         CheckinToleranceEnd = p.cen_chkssateminantes ?? 0,
                         CompanyName = p.empresa?.emp_businessname
                     }).OrderBy(p => p.Description).ToList();
                }
                else
                {

                    // If ScheduleType is neither General nor National, no case runs and the method
                    // returns null rather than an empty list.
                    switch (input.ScheduleType)
                    {
                        case ESPORT.Enums.ScheduleTypes.General:  // Grupo

                            // Loads every project active today into memory once; the hierarchy
                            // walk below runs over this list without further queries.
                            List<spoprojectos> j = db.spoprojectos.Where(c => c.pro_status == true
                                                                              && c.pro_inicio <= DateTime.Today
                                                                              && c.pro_termino >= DateTime.Today).ToList();

                            // Seed set: the group projects, of type G, among the active ones.
                            List<spoprojectos> pros = j.Where(c => c.pro_tipoprojecto == "G"
                                                                 && c.pro_status == true
                                                                 && c.pro_inicio <= DateTime.Today
                                                                 && c.pro_termino >= DateTime.Today).ToList();


                            // Repeatedly adds projects whose parent (pro_hierarquia) is already in
                            // the set and which are not yet in it, so the set grows to all active
                            // descendants of the group projects. Example: group 10, child 11 with
                            // parent 10, grandchild 12 with parent 11: the first pass adds 11, the
                            // second adds 12, and the third finds nothing and stops. A child that
                            // is not active today is absent from j, so its own children are not
                            // reached either. The loop ends because every pass adds at least one
                            // new project from the finite list j.
                            while (j.Any(c => pros.Any(p => p.pro_id == c.pro_hierarquia) && !pros.Any(p => p.pro_id == c.pro_id)))
                            {
                                pros.AddRange(j.Where(c => pros.Any(p => p.pro_id == c.pro_hierarquia) && !pros.Any(p => p.pro_id == c.pro_id)));
                            }

                            // Distinct removes repeats before the ids are sent to the database as
                            // a Contains list.
                            var proIds = pros.Select(c => c.pro_id).Distinct().ToList();

                            // Same center test as the ProjectId branch, except the link may point
                            // to any project in proIds.
                            listCenters = db.spocentros.Where(c => (id == null || c.cen_id == id)
                                                        && (empId == null || c.cen_empid == empId)
                                                        && c.cen_status == true
                                                        && c.spocenproj.Any(p => p.cpr_status == true
                                                                                 && p.cpr_inicio <= DateTime.Today
                                                                                 && p.cpr_termino >= DateTime.Today
                                                                                 && proIds.Contains(p.cpr_proid.Value)
                                                                                 && c.spohorarios_master.Any(h => h.hom_status == true
                                                                                                               && h.hom_inicio <= DateTime.Today
                                                                                                               && h.hom_termino >= DateTime.Today
                                                                                                               && h.hom_thorid >= 3000 && h.hom_thorid < 3500))).ToList().Select(p =>
                     new Contracts.Center
                     {
                         Id = p.cen_id,
                         Description = p.cen_descricao,
                         FirstAddress = p.cen_morada1,
                         SecondAddress = p.cen_morada2,
                         FirstEmail = p.cen_email,
                         SecondEmail = p.cen_email1,
                         FirstPhone = p.cen_telefone1,
                         SecondPhone = p.cen_telefone2,
                         Initials = p.cen_sigla,
                         Latitude = p.cen_latitude,
                         Longitude = p.cen_longitude,
                         Remarks = p.cen_obs,
                         WebSite = p.cen_website,
                         ZipCode = p.cen_codpostal,
                         Image = FileUtilities.ToBase64(p.spocenimages?.ceni_image),
                         CheckinToleranceStart = p.cen_chkssminantes ?? 0,
                         CheckinToleranceEnd = p.cen_chkssateminantes ?? 0,
                         CompanyName = p.empresa?.emp_businessname


                     }).OrderBy(p => p.Description).ToList();


                            break;

                        case ESPORT.Enums.ScheduleTypes.National: // Nacionais


                            // The link's project must be of type N; no hierarchy walk is done for
                            // this schedule type.
                            listCenters = db.spocentros.Where(c => (id == null || c.cen_id == id)
                                                        && (empId == null || c.cen_empid == empId)
                                                        && c.cen_status == true
                                                        && c.spocenproj.Any(p => p.cpr_status == true
                                                                                && p.cpr_inicio <= DateTime.Today
                                                                                && p.cpr_termino >= DateTime.Today
                                                                                && p.spoprojectos.pro_tipoprojecto == "N"
                                                                                && c.spohorarios_master.Any(h => h.hom_status == true
                                                                                                              && h.hom_inicio <= DateTime.Today
                                                                                                              && h.hom_termino >= DateTime.Today
                                                                                                              && h.hom_thorid >= 3000 && h.hom_thorid < 3500))).ToList().Select(p =>
                    new Contracts.Center
                    {
                        Id = p.cen_id,
                        Description = p.cen_descricao,
                        FirstAddress = p.cen_morada1,
                        SecondAddress = p.cen_morada2,
                        FirstEmail = p.cen_email,
                        SecondEmail = p.cen_email1,
                        FirstPhone = p.cen_telefone1,
                        SecondPhone = p.cen_telefone2,
                        Initials = p.cen_sigla,
                        Latitude = p.cen_latitude,
                        Longitude = p.cen_longitude,
                        Remarks = p.cen_obs,
                        WebSite = p.cen_website,
                        ZipCode = p.cen_codpostal,
                        Image = FileUtilities.ToBase64(p.spocenimages?.ceni_image),
                        CheckinToleranceStart = p.cen_chkssminantes ?? 0,
                        CheckinToleranceEnd = p.cen_chkssateminantes ?? 0,
                        CompanyName = p.empresa?.emp_businessname

                    }).OrderBy(p => p.Description).ToList();
                            break;
                    }
                }
            }
            else
            {
                // No schedule filter: every active center matching the optional id and company.
                listCenters = db.spocentros.Where(p => (id == null || p.cen_id == id)
                                                      && (empId == null || p.cen_empid == empId)
                                                      && (p.cen_status == true)).ToList().Select(p => new Contracts.Center
                                                      {
                                                          Id = p.cen_id,
                                                          Description = p.cen_descricao,
                                                          FirstAddress = p.cen_morada1,
                                                          SecondAddress = p.cen_morada2,
                                                          FirstEmail = p.cen_email,
                                                          SecondEmail = p.cen_email1,
                                                          FirstPhone = p.cen_telefone1,
                                                          SecondPhone = p.cen_telefone2,
                                                          Initials = p.cen_sigla,
                                                          Latitude = p.cen_latitude,
                                                          Longitude = p.cen_longitude,
                                                          Remarks = p.cen_obs,
                                                          WebSite = p.cen_website,
                                                          ZipCode = p.cen_codpostal,
                                                          Image = FileUtilities.ToBase64(p.spocenimages?.ceni_image),
                                                          CheckinToleranceStart = p.cen_chkssminantes ?? 0,
                                                          CheckinToleranceEnd = p.cen_chkssateminantes ?? 0,
                                                          CompanyName = p.empresa?.emp_businessname
                                                      }).OrderBy(p => p.Description).ToList();


                // Runs one extra query per center to look up the postal code description and
                // appends it after a space, so 1000-001 with description X becomes 1000-001 X,
                // while an unmatched code keeps its value followed by a trailing space. This
                // enrichment happens only in this branch, not in the schedule branches.
                listCenters.ForEach(p =>
                {

                    p.ZipCode = $"{p.ZipCode} {db.spocodpostal.FirstOrDefault(c => c.cp_codigo == p.ZipCode)?.cp_descricao}";

                });
            }

            return listCenters;

        }


        /// <summary>
        /// Lists active centers that can take enrollments, meaning centers tied to a portal package
        /// through a fee and its center-project link.
        /// </summary>
        public List<Contracts.Center> GetEnrollmentCenters(string id, CenterInputParameters input)
        {
            int? empId = input.EmpId;
            // Follows each package's fee rows to the fee's center-project link and collects the
            // distinct center ids into memory, so the next query can use them as a Contains list.
            List<string> centerIds = db.portalpacotes.SelectMany(e => e.portalpacotes_taxas.Select(c => c.spotaxas.spocenproj.cpr_cenid)).Distinct().ToList();


            // With no id, only centers in centerIds qualify; with an id, the center with that id
            // is matched whether or not it appears in centerIds. Company and active-status filters
            // apply in both cases.
            var listCenters = db.spocentros.Where(p => (((id == null && centerIds.Contains(p.cen_id)) || p.cen_id == id)
                                                      && (empId == null || p.cen_empid == empId)
                                                      && (p.cen_status == true))).ToList().Select(p => new Contracts.Center
                                                      {
                                                          Id = p.cen_id,
                                                          Description = p.cen_descricao,
                                                          FirstAddress = p.cen_morada1,
                                                          SecondAddress = p.cen_morada2,
                                                          FirstEmail = p.cen_email,
                                                          SecondEmail = p.cen_email1,
                                                          FirstPhone = p.cen_telefone1,
                                                          SecondPhone = p.cen_telefone2,
                                                          Initials = p.cen_sigla,
                                                          Latitude = p.cen_latitude,
                                                          Longitude = p.cen_longitude,
                                                          Remarks = p.cen_obs,
                                                          WebSite = p.cen_website,
                                                          ZipCode = p.cen_codpostal,
                                                          Image = FileUtilities.ToBase64(p.spocenimages?.ceni_image),
                                                          CheckinToleranceStart = p.cen_chkssminantes ?? 0,
                                                          CheckinToleranceEnd = p.cen_chkssateminantes ?? 0,
                                                          CompanyName = p.empresa?.emp_businessname
                                                      }).OrderBy(p => p.Description).ToList();


            return listCenters;

        }

        /// <summary>
        /// Returns the centers where individual id holds a qualifying profile on some project link,
        /// each with project type, hierarchy level, profile and opening hours. The center query and
        /// the per-center selection below repeat the same predicate: the query decides which
        /// centers come back, and the in-memory copy picks which link supplies Type and
        /// HierarchyLevel.
        /// </summary>
        public List<Contracts.UserCenter> GetUserCenters(Guid? id, CenterInputParameters input)
        {
            // A missing id or an unknown individual is reported as HTTP 417 with a message
            // localized to input.Language.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                                                     Resources.Internal.AIndicacaoDoIdEObrigatoria,
                                                                     input.Language), HttpStatusCode.ExpectationFailed);
            }

            var ind = db.spoindividuos.Find(id);
            if (ind == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                                                     Resources.Internal.OUtenteIndicadoNaoExiste,
                                                                     input.Language), HttpStatusCode.ExpectationFailed);
            }

            var centers = new List<UserCenter>(); 
            var ts = DateTime.Now;
            // Defaulting Profiles to an empty list lets the predicate call Any and Contains
            // without null checks; the change is made on the caller's input object.
            input.Profiles = input.Profiles ?? new List<string>();
            // Profile rules: with All set, any profile passes when Profiles is empty, otherwise
            // the upper-cased profile must be in Profiles, so Profiles entries must already be
            // upper case to match; without All, the profile must be set and differ from Nenhuma.
            // When Area is given, the project must be top level (hierarchy level 0) and of type
            // Area. The Include calls load links, projects and user-project rows with the centers
            // so the loop can re-test them in memory.
            var centersDb = db.spocentros
                              .Include("spocenproj")
                              .Include("spocenproj.spoprojectos")
                              .Include("spocenproj.spousrprojectos")
                              .Where(c => (input.CenId == null || input.CenId == c.cen_id)
                                    && (input.Status == null || c.cen_status == input.Status)
                                    && c.spocenproj.Any(cpr => cpr.spousrprojectos.Any(usr => usr.upr_indid == id
                                                                                        && ((input.All && (!input.Profiles.Any() || (usr.upr_perfil != null && input.Profiles.Contains(usr.upr_perfil.ToUpper())))) || (!input.All && usr.upr_perfil != null && usr.upr_perfil != "Nenhuma"))
                                                                                        && cpr.spoprojectos != null
                                                                                        && ((input.Area == null || (int?)cpr.spoprojectos.pro_nivelhierarquia == 0) && (input.Area == null || cpr.spoprojectos.pro_tipo == input.Area))
                                                                                           )))?
                              .Distinct()?
                              .OrderBy(c => c.cen_descricao)?
                              .ToList();
            if (centersDb != null && centersDb.Any())
            {
                foreach (var item in centersDb)
                {
                    // Picks the first link of this center that passes the same test the query
                    // used; the query only returned centers that have such a link.
                    var cp = item.spocenproj?.FirstOrDefault(cpr => cpr.spousrprojectos.Any(usr => usr.upr_indid == id
                                                                                         && ((input.All && (!input.Profiles.Any() || (usr.upr_perfil != null && input.Profiles.Contains(usr.upr_perfil.ToUpper())))) || (!input.All && usr.upr_perfil != null && usr.upr_perfil != "Nenhuma"))
                                                                                         && cpr.spoprojectos != null
                                                                                         && ((input.Area == null || (int?)cpr.spoprojectos?.pro_nivelhierarquia == 0) && (input.Area == null || cpr.spoprojectos.pro_tipo == input.Area))));

                    var p = cp?.spoprojectos;

                    // ts is taken once before the loop, so every center is evaluated at the same
                    // moment.
                    var oth = GetFunctioningHours(item, ts);

                    // Profile uses a looser test than the one that chose cp: it ignores the
                    // Profiles list and takes the first row for this individual when All is set,
                    // or otherwise the first with a set profile other than Nenhuma.
                    centers.Add(new UserCenter
                    {
                        CenId = item.cen_id,
                        Description = item.cen_descricao,
                        Type = p?.pro_tipo,
                        HierarchyLevel = (int?)p?.pro_nivelhierarquia,
                        Profile = cp?.spousrprojectos?.FirstOrDefault(usr => usr.upr_indid == id && (input.All || (usr.upr_perfil != null && usr.upr_perfil != "Nenhuma")))?.upr_perfil,
                        CEN_SIBSIDCRED = item.cen_sibsIDCred,
                        AssidGestor = item.cen_assidgestor,
                        Initials = item.cen_sigla,
                        Latitude = item.cen_latitude,
                        Longitude = item.cen_longitude,
                        Opening = item.cen_abertura,
                        Closing = item.cen_encerra,
                        CodCnt = item.cen_codcnt,
                        CntCusProv = item.cen_cntcusprov,
                        Address1 = item.cen_morada1,
                        Address2 = item.cen_morada2,
                        ZipCode = item.cen_codpostal,
                        Email = item.cen_email,
                        Email1 = item.cen_email1,
                        Phone1 = item.cen_telefone1,
                        Phone2 = item.cen_telefone2,
                        Website = item.cen_website,
                        Observations = item.cen_obs,
                        SelfService = item.cen_selfservice,
                        Additional1 = item.cen_adicional1,
                        Additional2 = item.cen_adicional2,
                        Additional3 = item.cen_adicional3,
                        OpeningHour = oth.Item1,
                        ClosingHour = oth.Item2
                    });
                }
            }

            return centers;

        }

        /// <summary>
        /// Short variant of GetUserCenters: projected in the database to id, description and
        /// initials, it requires a set profile other than Nenhuma and ignores All, Profiles and
        /// Area.
        /// </summary>
        public List<Contracts.UserCenter> ListUserCenters(Guid? id, CenterInputParameters input)
        {
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                                                     Resources.Internal.AIndicacaoDoIdEObrigatoria,
                                                                     input.Language), HttpStatusCode.ExpectationFailed);
            }

            input.Profiles = input.Profiles ?? new List<string>();

            var centers = db.spocentros.AsNoTracking()
                                       .Where(c => (input.CenId == null || input.CenId == c.cen_id)
                                            && (input.Status == null || c.cen_status == input.Status)
                                            && c.spocenproj.Any(cpr => cpr.spousrprojectos.Any(usr => (usr.upr_indid == id
                                                                                                  && (usr.upr_perfil != null && usr.upr_perfil != "Nenhuma"))
                                                                                                  && cpr.spoprojectos != null)))
                                       .Select(p => new Contracts.UserCenter()
                                       {
                                           CenId = p.cen_id,
                                           Description = p.cen_descricao,
                                           Initials = p.cen_sigla
                                       }).OrderBy(p => p.Description).ToList();

            return centers;

        }


        /// <summary>
        /// Same result shape as ListUserCenters, built in two queries: first the distinct center
        /// ids of the individual's qualifying project rows, then the centers among those ids.
        /// Unlike ListUserCenters it does not check that the link has a project.
        /// </summary>
        public List<Contracts.UserCenter> ListUserCenters2(Guid? id, CenterInputParameters input)
        {
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                                                     Resources.Internal.AIndicacaoDoIdEObrigatoria,
                                                                     input.Language), HttpStatusCode.ExpectationFailed);
            }


            var ids = db.spousrprojectos.AsNoTracking().Where(e => (e.upr_indid == id) && (e.upr_perfil != null && e.upr_perfil != "Nenhuma"))
                                                       .Select(e => e.spocenproj.cpr_cenid)
                                                       .Distinct()
                                                       .ToList();

            var centers = db.spocentros.AsNoTracking()
                                       .Where(c => (input.CenId == null || input.CenId == c.cen_id)
                                            && (input.Status == null || c.cen_status == input.Status)
                                            && ids.Contains(c.cen_id))
                                       .Select(p => new Contracts.UserCenter()
                                       {
                                           CenId = p.cen_id,
                                           Description = p.cen_descricao,
                                           Initials = p.cen_sigla
                                       }).OrderBy(p => p.Description).ToList();

            return centers;

        }
        /// <summary>
        /// Returns center-project links with center and project names. A non-null id selects just
        /// that link and bypasses every other filter. Without an id, the list, center, project and
        /// status filters always apply, while the project, schedule, waiting-list, CenIdsLst and
        /// ProIdsLst filters apply only when Area is not empty.
        /// </summary>
        public List<Contracts.CenterProject> GetCenterProjects(Guid? id, CenterProjectInputParameters input)
        {
            List<Contracts.CenterProject> ret = new List<Contracts.CenterProject>();

            // Shifted to the 1-based numbering used by hod_diasemana: a Wednesday has DayOfWeek 3
            // and becomes 4.
            int weekDay = ((int)(input.Date ?? DateTime.Today).DayOfWeek) + 1; // 0 -> Domingo, 1 -> Segunda ...
            DateTime date = input.Date ?? DateTime.Today;

            // Empty lists mean no filter, which keeps the Any and Contains calls in the query free
            // of null checks.
            input.IdsLst = input.IdsLst ?? new List<string>();
            input.CenIdsLst = input.CenIdsLst ?? new List<string>();
            input.ProIdsLst = input.ProIdsLst ?? new List<string>();
            // An IdsLst entry matches when its text contains the link id, so one entry may hold
            // several ids. The schedule test needs an active schedule with type id between ThorMin
            // and ThorMax inclusive, ending on or after date, and with hom_insc_ea above zero or,
            // when CheckES is set, hom_insc_es above zero; with Today set it must also have a
            // detail row for weekDay. The waiting-list test needs an active entry of the given
            // situation and type, inserted on or before date, with an individual.
            var cpl = db.spocenproj.Where(cp => (id != null && cp.cpr_id == id)
                                   || (id == null
                                       && (!input.IdsLst.Any() || input.IdsLst.Any(i => i.Contains(cp.cpr_id.ToString())))
                                       && (input.CenId == null || cp.cpr_cenid == input.CenId)
                                       && (input.ProjectId == null || cp.cpr_proid == input.ProjectId)
                                       && (input.Status == null || cp.cpr_status == input.Status)
                                       && (string.IsNullOrEmpty(input.Area)
                                           || (cp.spoprojectos.pro_tipo == input.Area
                                               && (input.Status == null || cp.spoprojectos.pro_status == input.Status)
                                               && cp.spoprojectos.pro_termino >= date
                                               && (!input.BySchedule || cp.spohorarios_master.Any(h => h.hom_status == true && h.hom_thorid >= input.ThorMin && h.hom_thorid <= input.ThorMax
                                                                                                    && h.hom_termino >= date
                                                                                                    && (h.hom_insc_ea > 0 || (input.CheckES && h.hom_insc_es > 0))
                                                                                                    && (!input.Today || h.spohorarios_detalhe.Any(p => (int?)p.hod_diasemana == weekDay))))
                                               && (!input.ByWaitingList || cp.spoespera.Any(e => e.esp_status == true && (int?)e.esp_situacao == input.WLSituation
                                                                                              && e.esp_tipo == input.WLType
                                                                                              && e.esp_dtinsert <= date
                                                                                              && e.esp_indid != null))
                                               && (!input.CenIdsLst.Any() || input.CenIdsLst.Contains(cp.cpr_cenid))
                                               && (!input.ProIdsLst.Any() || input.ProIdsLst.Contains(cp.cpr_proid.ToString()))))));

            // Any runs the query once to test for rows and the foreach runs it again to read them.
            if (cpl != null && cpl.Any())
            {
                foreach (var item in cpl)
                {
                    // A null status maps to false; center and project fields come from the
                    // navigation properties of each loaded link.
                    ret.Add(new Contracts.CenterProject()
                    {
                        Id = item.cpr_id,
                        Status = item.cpr_status ?? false,
                        Order = (int?)item.cpr_ordem,
                        CenId = item.cpr_cenid,
                        CenDesc = item.spocentros?.cen_descricao,
                        CenInitials = item.spocentros?.cen_sigla,
                        ProId = item.cpr_proid,
                        ProName = item.spoprojectos?.pro_nome,
                        ProInitials = item.spoprojectos?.pro_sigla,
                        ProType = item.spoprojectos?.pro_tipo,
                        ProColor = item.spoprojectos?.pro_cor,
                    });
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the opening and closing hour of a center for date, taken from its first active
        /// schedule with type id 1000 to 1998 that covers date and has no hom_recid, and from that
        /// schedule's first active detail row for date's weekday. Falls back to 8 and 22 whenever
        /// no schedule, no detail or no parsable hour is found.
        /// </summary>
        private (int, int) GetFunctioningHours(spocentros p, DateTime date)
        {
            var hom = p.spohorarios_master?.FirstOrDefault(h => h.hom_status == true
                                                             && (h.hom_thorid >= 1000 && h.hom_thorid <= 1998)
                                                             && h.hom_inicio <= date
                                                             && h.hom_termino >= date
                                                             && h.hom_recid == null);

            // hod_diasemana counts from 1 for Sunday, so subtracting 1 matches DayOfWeek; the
            // detail's own date range must also cover date.
            var hod = hom?.spohorarios_detalhe?.FirstOrDefault(h => h.hod_status == true && h.hod_dataini <= date && h.hod_datafim >= date && (int?)h.hod_diasemana - 1 == (int)date.DayOfWeek);


            // Defaults used when the schedule data yields no hour.
            int openingHour = 8;
            int closingHour = 22;

            // Only the first two characters are parsed as the hour, so 09:30 gives 9 and the
            // minutes are dropped; a non-numeric prefix keeps the default.
            if (!string.IsNullOrEmpty(hod?.hod_horaini) && int.TryParse(hod.hod_horaini.Substring(0, 2), out int h1))
            {
                openingHour = h1;
            }

            // A midnight closing such as 00:00 becomes 24 so that it compares after the opening
            // hour.
            if (!string.IsNullOrEmpty(hod?.hod_horafim) && int.TryParse(hod.hod_horafim.Substring(0, 2), out int h2))
            {
                closingHour = h2 == 0 ? 24 : h2; // 0 => 24
            }
            return (openingHour, closingHour);
        }
        #endregion
    }
}
