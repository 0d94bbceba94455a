/*
 * Reads a user's subscription and access info through UserAccesses. An id that fails Guid parsing
 * becomes null and is still passed to GetUserAccesses instead of being rejected.
 */
using System;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class UserAccessesCore
    {
        public UserSubscriptionsInfo Read(string id, UserAccessInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (UserAccesses manager = new UserAccesses())
            {
                return manager.GetUserAccesses(userId, request);
            }
        }
    }
}
