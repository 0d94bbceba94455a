using RALNENOR.BLLv3.PortalSections;
using RALNENOR.Contracts;
using System.Collections.Generic;

namespace RALNENOR.wscore
{
    public class SASectionsCore
    {
        /// <summary>
        /// The id is forwarded as a raw string, with no parsing here.
        /// </summary>
        public List<SASections> Read(string id, SASectionsInputParameters request)
        {
            using (SASectionsManager manager = new SASectionsManager())
            {
                return manager.GetPortalSectionsSA(id, request);
            }
        }
    }
}
