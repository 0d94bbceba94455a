/*
 * Lists facilities for a center. An id that parses as a Guid becomes centerId, and any other id,
 * including null or empty, leaves it null. centerId and the request then go to a Facilities object
 * that is disposed after the call.
 */
using System; 
using ESPORT.Contracts;
using ESPORT.BLLv3.Facilities;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class FacilitiesCore
    {
        public List<Facility> Read(string id, FacilityInputParameters request)
        {
            List<Facility> resp = null;

            Guid? centerId = null;

            if (Guid.TryParse(id, out Guid parsedcenterId))
            {
                centerId = parsedcenterId;
            }

            using (Facilities bll = new Facilities())
            {
                resp = bll.GetFacilities(centerId, request);
            }

            return resp;
        }
    }
}
