/*
 * Request and response for professionals: an Id with shared general parameters goes in, and the
 * result items are typed as Professor.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Professionals
{
    public class ProfessionalsRequest
    {
        public string Id { get; set; }
        public GeneralInputParameters Parameters { get; set; }
    }
    public class ProfessionalsResponse : BaseResponse
    {
        public IEnumerable<Professor> Professionals { get; set; }
    }
}
