/*
 * Hands the request to a FamilyRelationships business object created for this one call and returns
 * its relationship list unchanged; nothing is kept between calls.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Centers;
using ESPORT.Contracts;
using ESPORT.BLLv3.Devices;

namespace ESPORT.wscore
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
                // A null result passes straight through to the caller.
                resp = bll.GetFamilyRelationships(id, request);
            }

            return resp;
        }
    }
}
