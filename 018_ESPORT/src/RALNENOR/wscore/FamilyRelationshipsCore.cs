using System.Collections.Generic;
using RALNENOR.BLLv3.Centers;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Devices;

namespace RALNENOR.wscore
{
    /// <summary>
    /// Reads family relationships; the id is passed unparsed.
    /// </summary>
    public class FamilyRelationshipsCore
    {
        public IEnumerable<FamilyMemberRelationships> READ(string id, GeneralInputParameters request)
        {
            IEnumerable<FamilyMemberRelationships> resp = null;

            using (FamilyRelationships bll = new FamilyRelationships())
            {
                resp = bll.GetFamilyRelationships(id, request);
            }

            return resp;
        }
    }
}
