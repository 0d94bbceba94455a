/*
 * Request and response for app sections: a string Id and section parameters go in, and an
 * AppSection sequence comes back.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Sections
{
    public class SectionRequest
    {
        public string Id { get; set; }
        public AppSectionsInputParameters Parameters { get; set; }
    }
    public class SectionResponse : BaseResponse
    {
        public IEnumerable<AppSection> AppSections { get; set; }
    }
}
