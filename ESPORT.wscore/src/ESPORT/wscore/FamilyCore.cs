/*
 * Routes family-member reads and updates, plus the cart handling after a family is created, to the
 * Family business object. Each method gets its own instance in a using block, so nothing carries
 * from one call to the next. The id is always passed as the raw string and is never parsed here.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLLv3.Devices;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class FamilyCore
    {
        public IEnumerable<FamilyMember> READ(string id, FamilyInputParameters request)
        {
            IEnumerable<FamilyMember> resp = null;

            using (Family bll = new Family())
            {
                resp = bll.GetFamily(id, request);
            }

            return resp;
        }
        /// <summary>
        /// operId is nullable and is forwarded without any check, so a null reaches Family.Update
        /// unchanged.
        /// </summary>
        public IEnumerable<FamilyMember> UPDATE(string id, FamilyInputParameters request, Guid? operId)
        {
            IEnumerable<FamilyMember> resp = null;

            using (Family bll = new Family())
            {
                resp = bll.Update(id, request, operId);
            }

            return resp;
        }
        /// <summary>
        /// Returns nothing, so the caller gets no result value from the cart handling, only
        /// whatever the Family call throws.
        /// </summary>
        public void HandleCartAfterCreateFamily(string id, Guid familyId, Guid FirstUser)
        {

            using (Family bll = new Family())
            {
                bll.HandleCartAfterCreateFamily(id, familyId, FirstUser);
            }

            
        }

    }
   
}
