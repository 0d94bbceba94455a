/*
 * Reads the services of a user by parsing the string id into an optional Guid and passing it, with
 * the request, to a manager created and disposed within the call.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class UserServicesCore
    {
        /// <summary>
        /// Qualified names separate the contract UserServices from the BLL manager of the same
        /// name.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.UserServices> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<ESPORT.Contracts.UserServices> userServices = null;

            // Any id that Guid.TryParse rejects, including null, leaves userId null.
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (ESPORT.BLLv3.Users.UserServices manager = new ESPORT.BLLv3.Users.UserServices())
            {
                userServices = manager.GetUserServices(userId, request);               
            }
            return userServices;
        }
    }
}
