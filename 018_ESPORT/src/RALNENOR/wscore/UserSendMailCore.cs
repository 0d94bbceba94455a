using System;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Users;

namespace RALNENOR.wscore
{
    public class UserSendMailCore
    {
        public RALNENOR.Contracts.UserSendMail Read(string id, UserSendMailInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            // Delegates to the Guid overload, so both entry points share one send path; bad ids
            // become null.
            return Read(userId, request);
        }

        /// <summary>
        /// Despite the name Read, this calls UserSendEMail and so sends mail.
        /// </summary>
        public RALNENOR.Contracts.UserSendMail Read(Guid? id, UserSendMailInputParameters request)
        {
            using (RALNENOR.BLLv3.Users.UserSendMail manager = new RALNENOR.BLLv3.Users.UserSendMail())
            {
                return manager.UserSendEMail(id, request);
            }
        }
    }
}
