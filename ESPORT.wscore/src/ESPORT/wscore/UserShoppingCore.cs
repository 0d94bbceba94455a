/*
 * Reads a user's shopping records through the BLLv3 UserShopping manager, which is disposed after
 * GetUserShopping returns.
 */
using System;
using System.Collections.Generic;

using ESPORT.BLLv3.Users;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class UserShoppingCore
    {
        public IEnumerable<ESPORT.Contracts.UserShopping> Read(string id, UserShoppingInputParameters request)
        {
            Guid? userId = null;
            // An id that is not a Guid becomes a null userId, which is passed on instead of being
            // rejected.
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (ESPORT.BLLv3.Users.UserShopping manager = new ESPORT.BLLv3.Users.UserShopping())
            {
                return manager.GetUserShopping(userId, request);
            }
        }
    }

}
