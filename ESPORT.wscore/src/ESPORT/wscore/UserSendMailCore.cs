/*
 * Sends a user e-mail through the BLLv3 UserSendMail manager.
 */
using System;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class UserSendMailCore
    {
        /// <summary>
        /// Parses the id into a nullable Guid, which is null when parsing fails, then delegates to
        /// the Guid overload so the manager call lives in one place.
        /// </summary>
        public ESPORT.Contracts.UserSendMail Read(string id, UserSendMailInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            return Read(userId, request);
        }

        /// <summary>
        /// A caller that already holds a Guid can use this overload directly, and a null id is
        /// passed on as it is.
        /// </summary>
        public ESPORT.Contracts.UserSendMail Read(Guid? id, UserSendMailInputParameters request)
        {
            using (ESPORT.BLLv3.Users.UserSendMail manager = new ESPORT.BLLv3.Users.UserSendMail())
            {
                return manager.UserSendEMail(id, request);
            }
        }
    }
}
