/*
 * Reads portal slides for an account through a PortalSlides manager that is disposed after the
 * call.
 */
using ESPORT.BLLv3.PortalSlides;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class PortalSlidesCore
    {
        public List<PortalSlide> Read(string id, PortalSlidesInputParameters request)
        {
            int accountID = 0;
            // The id is parsed as an int, not a Guid, so "abc", null or empty leaves accountID at
            // 0.
            if (int.TryParse(id, out int convid))
                accountID = convid;

            List<PortalSlide> portalSlides = null;

            using (PortalSlides manager = new PortalSlides())
            {
                portalSlides = manager.GetPortalSlides(accountID, request);
            }

            return portalSlides;
        }
    }
}
