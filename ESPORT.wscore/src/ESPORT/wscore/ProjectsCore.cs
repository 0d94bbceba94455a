/*
 * Reads projects and user projects through a Projects manager that is opened and disposed for each
 * call. The id is parsed into a nullable Guid, which stays null when parsing fails.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLLv3.Projects;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;

namespace ESPORT.wscore
{
    public class ProjectsCore
    {
        /// <summary>
        /// Runs once, before the first use of ProjectsCore. It makes one GetEsportProjects call
        /// with a null id and default parameters, and discards the result. If it throws, the
        /// exception surfaces as a TypeInitializationException and the type cannot be used.
        /// </summary>
        static ProjectsCore()
        {
            using (Projects manager = new Projects())
            {
                manager.GetEsportProjects(null, new ProjectsInputParameters());
            }
        }

        public List<Project> Read(string id, ProjectsInputParameters input)
        {
            Guid? projectId = null;
            if (Guid.TryParse(id, out Guid convid))
                projectId = convid;

            List<Project> projects = null;

            using (Projects manager = new Projects())
            {
                // AppType 2 without a tree request takes the GetEsportProjects path; any other
                // combination uses GetProjects.
                if (input.AppType == (int)AppTypes.ESPORT && !input.GetTree)
                    projects = manager.GetEsportProjects(projectId, input);
                else
                    projects = manager.GetProjects(projectId, input);
            }

            return projects;
        }

        /// <summary>
        /// There is no AppType branch here, so every request goes to GetUserProjects.
        /// </summary>
        public List<UserProject> GetUserProjects(string id, ProjectsInputParameters input)
        {
            Guid? projectId = null;
            if (Guid.TryParse(id, out Guid convid))
                projectId = convid;

            List<UserProject> projects = null;

            using (Projects manager = new Projects())
            {
                projects = manager.GetUserProjects(projectId, input);
            }

            return projects;
        }
    }
}
