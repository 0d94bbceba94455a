/*
 * Request and response for projects: an Id with project parameters goes in, and the response holds
 * two separate sequences, Project and UserProject.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Projects
{
    public class ProjectsRequest
    {
        public string Id { get; set; }
        public ProjectsInputParameters Parameters { get; set; }
    }

    public class ProjectsResponse : BaseResponse
    {
        public IEnumerable<Project> Projects { get; set; }
        public IEnumerable<UserProject> UserProjects { get; set; }

     }
}
