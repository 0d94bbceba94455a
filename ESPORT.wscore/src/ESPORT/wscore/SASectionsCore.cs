/*
 * Reads SA portal sections by passing the unparsed id and the request to GetPortalSectionsSA, and
 * disposes the manager once the call returns.
 */
using ESPORT.BLLv3.PortalSections;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class SASectionsCore
    {
        public List<SASections> Read(string id, SASectionsInputParameters request)
        {
            using (SASectionsManager manager = new SASectionsManager())
            {
                return manager.GetPortalSectionsSA(id, request);
            }
        }
    }
}
