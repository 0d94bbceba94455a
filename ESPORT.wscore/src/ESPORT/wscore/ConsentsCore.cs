/*
 * Lists consent fields, parsing the id string into an optional integer first.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Consents;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class ConsentsCore
    {
        public IEnumerable<ConsentField> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<ConsentField> result = null;

            // Non-numeric ids, such as "x", are passed as null, while "7" is passed as 7.
            int? myId = null;
            if (int.TryParse(id, out int intId))
            {
                myId = intId; 
            }
            using (Consents consent= new Consents())
            {
                result = consent.GetConsents(myId, request);
            }

            return result;

        }
    }
}
