/*
 * Looks up and creates try-me-free registrations through a ManageUser instance that is opened and
 * disposed for each call.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLLv3.ManageUser;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class RegisterTryMeFreeCore
    {
        /// <summary>
        /// The e-mail string is the lookup key and goes to GetUserByEMail unchanged, with no
        /// parsing or trimming.
        /// </summary>
        public RegisterTryMeFreeForm READ(string Email)
        {
            RegisterTryMeFreeForm res = null;
            using (ManageUser mu = new ManageUser())
            {
                res = mu.GetUserByEMail(Email);
            }
            return res;
        }
        /// <summary>
        /// All five arguments go unchanged to CreateTryMeFreeNewUser, including LstEpo and
        /// codeLength.
        /// </summary>
        public RegisterTryMeFreeForm CREATE(RegisterTryMeFreeForm request, Guid operId, List<spoepocas> LstEpo, ILogger logger, int codeLength)
        {
            RegisterTryMeFreeForm res = null;
            using (ManageUser mu = new ManageUser())
            {
                res = mu.CreateTryMeFreeNewUser(request, operId, LstEpo, logger, codeLength);
            }
            return res;
        }
    }
}
