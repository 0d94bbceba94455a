using System;
using System.Collections.Generic;

using RALNENOR.BLLv3.Users;
using RALNENOR.Contracts;

namespace RALNENOR.wscore
{
    public class UserShoppingCore
    {
        /// <summary>
        /// An invalid id turns into a null userId, and the manager is disposed after the result is
        /// returned.
        /// </summary>
        public IEnumerable<RALNENOR.Contracts.UserShopping> Read(string id, UserShoppingInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (RALNENOR.BLLv3.Users.UserShopping manager = new RALNENOR.BLLv3.Users.UserShopping())
            {
                return manager.GetUserShopping(userId, request);
            }
        }
    }

}
