using System;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Users;

namespace RALNENOR.wscore
{
    public class UserAccessesCore
    {
        public UserSubscriptionsInfo Read(string id, UserAccessInputParameters request)
        {
            // An unparsable id is forwarded as a null userId, with no error.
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
