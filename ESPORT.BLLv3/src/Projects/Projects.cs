/*
 * Reads projects from the database and turns them into Project and UserProject contracts.
 * GetProjects runs one filtered query and loads it into ProjectProxy rows. It then converts those
 * rows to Project objects with Base64 images. When a tree is requested, it has GetTree hang
 * descendants under each top-level project, querying the hierarchy one level at a time.
 * GetEsportProjects runs a narrower top-level query and keeps the unfiltered result in static
 * fields shared by every instance, reusing it for TTLMinutes before reloading. GetUserProjects
 * lists the user-project links for one id and CprId.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ESPORT.BLLv3.Projects
{
    /// <summary>
    /// Uses the db context exposed by BaseManager; the static members below are shared by all
    /// instances.
    /// </summary>
    public class Projects : BaseManager
    {
        /// <summary>
        /// Lifetime of the GetEsportProjects cache. It is public and mutable, so a change affects
        /// every later cache check.
        /// </summary>
        public static int TTLMinutes = 60;
        public static List<Project> AllProjects { get; set; }
        /// <summary>
        /// Time the cache was last filled; null counts as expired.
        /// </summary>
        public static DateTime? Timestamp { get; set; }

        /// <summary>
        /// Obtem a informação dos projectos e participa nos mesmos
        /// </summary>
        /// <param name="id">Id do projecto</param>
        /// <param name="input">Input com parametros para análise</param>
        public List<Project> GetProjects(Guid? id, ProjectsInputParameters input)
        {
            List<Project> lstProjects = new List<Project>();
            // Enum names are matched case-insensitively against tax_unidut to flag reservation and
            // service projects.
            string res = Tax_UnidUt.Reserva.ToString();
            string serv = Tax_UnidUt.Serviço.ToString();

            // When input.AppType equals this value, the caller's status, type and project-type
            // filters are ignored. Instead the query requires a status that is not false, pro_tipo
            // "T" and pro_tipoprojecto "M".
            short appP = 0;
            Guid cprId = Guid.Empty;
            // Reads configuration row 4230 as a Guid. If the row is missing or does not parse,
            // TryParse leaves cprId as Guid.Empty.
            Guid.TryParse(db.spoconf.Find(4230)?.spo_valor, out cprId);

            //Obter a informação e colocar numa lista
            List<ProjectProxy> lstPres = db.spoprojectos.AsNoTracking().Include(e => e.spocenproj).Where(p => (id == null || p.pro_id == id) && (!input.GetTree || p.pro_nivelhierarquia == 1) && (input.AppType != appP && (input.Status == null || p.pro_status == input.Status) || p.pro_status != false && input.AppType == appP) && (input.AppType == appP && p.pro_tipo == "T" && p.pro_tipoprojecto == "M" || input.AppType != appP && (input.Type == null || input.Type == p.pro_tipo) && (input.TypeProject == null || input.TypeProject == p.pro_tipoprojecto)) && p.pro_termino >= DateTime.Now && (!input.ReservationOnly || p.pro_nivelhierarquia == 2 && p.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => res.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase)))) && (!input.ServiceOnly || p.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => serv.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase)))) && (string.IsNullOrEmpty(input.CenId) || p.spocenproj.Any(cp => cp.cpr_cenid == input.CenId && (input.Status == null || cp.cpr_status == input.Status) && cp.cpr_termino >= DateTime.Today))).Select(p => new ProjectProxy
            {
                Id = p.pro_id,
                Name = p.pro_nome,
                Initials = p.pro_sigla,
                IsEvaluation = p.spocenproj.Any(cpr => cpr.cpr_id == cprId),
                ImageBytes = p.spoproimages != null ? p.spoproimages.proi_image : null,
                ImageId = !input.GetTree ? (p.spoproimages != null ? p.spoproimages.proi_id : default(Guid?)) : default(Guid?),
                Hierarchy = p.pro_hierarquia,
                HierarchyLevel = p.pro_nivelhierarquia,
                Color = p.pro_cor,
                Objectives = !input.GetTree ? p.pro_objectivos : null,
                IsReservation = p.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => res.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase))),
                IsService = p.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => serv.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase))),
                CprId = !string.IsNullOrEmpty(input.CenId) && db.spocenproj.FirstOrDefault(cp => cp.cpr_proid == p.pro_id && cp.cpr_cenid == input.CenId) != null ? db.spocenproj.FirstOrDefault(cp => cp.cpr_proid == p.pro_id && cp.cpr_cenid == input.CenId).cpr_id : default(Guid?)
            }).ToList();

            // The query was materialized first because FileUtilities.ToBase64 runs in memory, not
            // in SQL. Children starts empty so that flat results always carry a list.
            lstPres.ForEach(e => lstProjects.Add(new Project
            {
                Id = e.Id,
                Name = e.Name,
                Initials = e.Initials,
                IsEvaluation = e.IsEvaluation,
                Image = input.GetTree || input.IgnoreImages ? null : FileUtilities.ToBase64(e.ImageBytes),
                ImageId = e.ImageId,
                Hierarchy = e.Hierarchy,
                HierarchyLevel = e.HierarchyLevel,
                Color = e.Color,
                Objectives = e.Objectives,
                IsReservation = e.IsReservation,
                IsService = e.IsService,
                CprId = e.CprId,
                Children = new List<Project>()
            }));

            //Percorrer a lista de nós e rever a sua estrutura
            if (!id.HasValue && input.GetTree)
                lstProjects.ForEach(p => p.Children = GetTree(p, lstProjects, input.GetTree, cprId) ?? new List<Project>());

            //Pesquisa a informação
            return lstProjects.OrderBy(p => p.Name).ToList();
        }

        /// <summary>
        /// Obtem a informação dos projectos em cache e participa nos mesmos
        /// </summary>
        /// <param name="id">Id do projecto</param>
        /// <param name="input">Input com parametros para análise</param>
        public List<Project> GetEsportProjects(Guid? id, ProjectsInputParameters input)
        {
            // Stays null until the query below fills it.
            List<Project> lstProjects = null;

            //Se a lista estiver carregada e estiver no prazo de validade da cache
            if (AllProjects != null && input.CenId == null && id == null)
            {
                //Retorna a lista em cache
                if ((Timestamp ?? DateTime.MinValue).AddMinutes(TTLMinutes) >= DateTime.Now)
                {
                    // The cache is only used when CenId is null, so this filter keeps every entry.
                    // Callers get a new list that holds the same cached Project objects.
                    return AllProjects.Where(e => input.CenId == null || e.CenId == input.CenId).ToList();
                }
            }

            //Obter a informação e colocar numa lista
            lstProjects = db.spoprojectos.AsNoTracking().Where(p => (id == null || p.pro_id == id) && p.pro_nivelhierarquia == 1 && (p.pro_status ?? false) == true && p.pro_tipo == "T" && p.pro_termino >= DateTime.Now && (input.CenId == null || p.spocenproj.Any(cp => cp.cpr_cenid == input.CenId && (cp.cpr_status ?? false) == true && cp.cpr_termino >= DateTime.Today))).Select(p => new ProjectProxy
            {
                Id = p.pro_id,
                Name = p.pro_nome,
                Initials = p.pro_sigla,
                ProjectType = p.pro_tipo,
                IsService = p.pro_selfservice == true,
                CenId = input.CenId,
                ImageBytes = input.IgnoreImages ? null : p.spoproimages != null ? p.spoproimages.proi_image : null,
                ImageId = p.spoproimages != null ? p.spoproimages.proi_id : default(Guid?),
                Color = p.pro_cor,
                Objectives = p.pro_objectivos
            }).ToList().Select(e => new Project
            {
                Id = e.Id,
                Name = e.Name,
                Initials = e.Initials,
                ProjectType = e.ProjectType,
                IsService = e.IsService,
                CenId = e.CenId,
                Image = input.IgnoreImages ? null : FileUtilities.ToBase64(e.ImageBytes),
                ImageId = e.ImageId,
                Color = e.Color,
                Objectives = e.Objectives
            }).OrderBy(p => p.Name).ToList();

            // Only an unfiltered call refreshes the cache. For example, a fill at 10:00 with the
            // default 60 minutes is served until 11:00, and the first qualifying call after that
            // reloads it.
            if (input.CenId == null && id == null)
            {
                //Têm de ser todos, pois serão utilizados para outras pesquisas
                AllProjects = lstProjects;
                // Set after AllProjects is assigned, so a cache check never sees a fresh timestamp
                // without a list.
                Timestamp = DateTime.Now;
            }

            //Pesquisa a informação
            return lstProjects;
        }

        /// <summary>
        /// Obtém os projectos ligados ao candidato, requalificação ou técnico
        /// </summary>
        /// <param name="id">Id do projecto</param>
        /// <param name="input">Input com parametros para análise</param>
        public List<UserProject> GetUserProjects(Guid? id, ProjectsInputParameters input)
        {
            // Matches both the user id and input.CprId. Rows are copied field by field into
            // UserProject and returned as a list.
            return db.spousrprojectos.Where(up => up.upr_indid == id && up.upr_cprid == input.CprId).Select(up => new UserProject
            {
                upr_indid = up.upr_indid,
                upr_cprid = up.upr_cprid,
                upr_aulahora = up.upr_aulahora,
                upr_dtmodified = up.upr_dtmodified,
                upr_indicadores = up.upr_indicadores,
                upr_nivelrem = up.upr_nivelrem
            })?.ToList() ?? new List<UserProject>();
        }

        /// <summary>
        /// Builds the children of p recursively. It runs one query per node and one existence check
        /// per child, so the cost grows with the size of the tree. Projects already present in the
        /// flat list are skipped and are not nested again.
        /// </summary>
        private List<Project> GetTree(Project p, List<Project> lstProjects, bool getTree, Guid cprId)
        {
            string res = Tax_UnidUt.Reserva.ToString();
            string serv = Tax_UnidUt.Serviço.ToString();
            List<Project> lstChildren = new List<Project>();

            // Loads direct children by pro_hierarquia with no status, date or type filter, so
            // descendants can appear that GetProjects itself would exclude.
            List<spoprojectos> lstProj = db.spoprojectos.Where(pr => pr.pro_hierarquia == p.Id)?.ToList() ?? new List<spoprojectos>();

            foreach (var pro in lstProj)
            {
                // A child that already came back from the main query stays at its own place in the
                // flat list and is not copied under this parent.
                if (!lstProjects.Any(pr => pr.Id == pro.pro_id))
                {
                    //Terminou a pesquisa para este galho da árvore
                    Project proj = new Project
                    {
                        Id = pro.pro_id,
                        Name = pro.pro_nome,
                        Color = pro.pro_cor,
                        Objectives = getTree ? null : pro.pro_objectivos
                    };

                    // Reservation and service flags are inherited. A child is flagged if its
                    // parent is flagged or if one of its own linked records has a matching tax
                    // unit. For example, a reservation parent makes every descendant a
                    // reservation.
                    proj.IsReservation = p.IsReservation || pro.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => res.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase)));
                    proj.IsService = p.IsService || pro.spocenproj.Any(cpr => cpr.spotaxas.Any(tax => serv.Equals(tax.tax_unidut, StringComparison.OrdinalIgnoreCase)));
                    // The evaluation flag is not inherited; it depends only on this child's own
                    // links to cprId.
                    proj.IsEvaluation = pro.spocenproj.Any(cpr => cpr.cpr_id == cprId);
                    // GetProjects only calls this with getTree true, so images and image ids stay
                    // empty in tree nodes.
                    proj.Image = getTree ? null : FileUtilities.ToBase64(pro.spoproimages?.proi_image);
                    proj.ImageId = !getTree ? pro.spoproimages?.proi_id : default(Guid?);

                    //Verifica se tem nós abaixo
                    if (db.spoprojectos.Any(pr => pr.pro_hierarquia == proj.Id))
                        //Percorrer essa informação
                        proj.Children = GetTree(proj, lstProjects, getTree, cprId);

                    //Adiciona o projecto
                    lstChildren.Add(proj);
                }
            }

            // Returns an empty list when p has no children left after skipping those already
            // present.
            return lstChildren;
        }
    }
}
