using RALNENOR.BLLv3.Users;
using RALNENOR.Contracts;
using System;

namespace RALNENOR.wscore
{
    public class UserCertificateCore
    {
        /// <summary>
        /// Contracts and BLL both define UserCertificate, so both are fully qualified to avoid
        /// ambiguity.
        /// </summary>
        public RALNENOR.Contracts.UserCertificate Read(string id, UserCertificateInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (RALNENOR.BLLv3.Users.UserCertificate manager = new RALNENOR.BLLv3.Users.UserCertificate())
            {
                return manager.GetUserCertificate(userId, request);
            }
        }
        /// <summary>
        /// firstUser is passed as the creating user; an invalid id gives a null userId, not an
        /// exception.
        /// </summary>
        public RALNENOR.Contracts.UserCertificate Create(string id, UserCertificateInputParameters request, Guid firstUser)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;
            using (RALNENOR.BLLv3.Users.UserCertificate manager = new RALNENOR.BLLv3.Users.UserCertificate())
            {
                return manager.CreateUserCertificate(userId, request, firstUser);
            }
        }
    }
}
