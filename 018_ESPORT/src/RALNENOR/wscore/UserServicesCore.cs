using System;
using System.Collections.Generic;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Users;

namespace RALNENOR.wscore
{
    public class UserServicesCore
    {
        /// <summary>
        /// Qualified names separate the contract UserServices from the BLL manager of the same
        /// name.
        /// </summary>
        public IEnumerable<RALNENOR.Contracts.UserServices> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<RALNENOR.Contracts.UserServices> userServices = null;

            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (RALNENOR.BLLv3.Users.UserServices manager = new RALNENOR.BLLv3.Users.UserServices())
            {
                userServices = manager.GetUserServices(userId, request);               
            }
            return userServices;
        }
    }
}
