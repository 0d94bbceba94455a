/*
 * Reads and creates user certificates through a BLLv3 UserCertificate manager that is opened for
 * each call.
 */
using ESPORT.BLLv3.Users;
using ESPORT.Contracts;
using System;

namespace ESPORT.wscore
{
    public class UserCertificateCore
    {
        /// <summary>
        /// Both types are named UserCertificate, so each is written fully qualified: the Contracts
        /// type is returned and the BLLv3 type does the work.
        /// </summary>
        public ESPORT.Contracts.UserCertificate Read(string id, UserCertificateInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (ESPORT.BLLv3.Users.UserCertificate manager = new ESPORT.BLLv3.Users.UserCertificate())
            {
                return manager.GetUserCertificate(userId, request);
            }
        }
        /// <summary>
        /// The id is parsed into a nullable Guid as in Read, then passed with firstUser to
        /// CreateUserCertificate.
        /// </summary>
        public ESPORT.Contracts.UserCertificate Create(string id, UserCertificateInputParameters request, Guid firstUser)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;
            using (ESPORT.BLLv3.Users.UserCertificate manager = new ESPORT.BLLv3.Users.UserCertificate())
            {
                return manager.CreateUserCertificate(userId, request, firstUser);
            }
        }
    }
}
