/*
 * Reads portal sections by passing the id and the request straight to a portal-sections manager,
 * which is disposed before the list is returned.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class PortalSectionsCore
    {
        public List<PortalSection> Read(string id, PortalSectionsInputParameters request)
        {
            List<PortalSection> ret = null;
            using (ESPORT.BLLv3.PortalSections.PortalSections _portalSections = new ESPORT.BLLv3.PortalSections.PortalSections())
            {
                ret = _portalSections.GetPortalSections(id, request);
            }
            return ret;
        }
    }
}
