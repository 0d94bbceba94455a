/*
 * Request and response for portal sections: an Id and section filter parameters go in, and a
 * PortalSection sequence comes out with the base outcome flags.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.PortalSections
{
    public class PortalSectionsRequest
    {
        public string Id { get; set; }
        public PortalSectionsInputParameters Parameters { get; set; }
    }
    public class PortalSectionsResponse : BaseResponse
    {
        public IEnumerable<PortalSection> PortalSections { get; set; }
    }
}
