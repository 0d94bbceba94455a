using ESPORT.BLLv3.ManageUser;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;
using System.Threading.Tasks;

namespace ESPORT.wscore
{
    /// <summary>
    /// User profile and IBAN updates; operId identifies who performed the operation.
    /// </summary>
    public class ManageCore
    {
        #region Manage

        /// <summary>
        /// codeLength and logger are forwarded unchanged to UpdateUser.
        /// </summary>
        public bool UPDATE(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            bool resp = false;

            using (ManageUser bll = new ManageUser())
            {
                resp = bll.UpdateUser(request, operId, codeLength, logger);
            }

            return resp;
        }

        /// <summary>
        /// Same inputs as UPDATE, but calls UpdateUserDyn.
        /// </summary>
        public bool UPDATEDyn(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            bool resp = false;

            using (ManageUser bll = new ManageUser())
            {
                resp = bll.UpdateUserDyn(request, operId, codeLength, logger);
            }

            return resp;
        }

        /// <summary>
        /// Update a user.
        /// </summary>
        /// <param name="request">
        /// The user information.
        /// </param>
        /// <param name="operId">
        /// The user identification who executed the operation.
        /// </param>
        public AppUser UpdateIBAN(IBANInputParameters request, Guid operId)
        {
            AppUser resp = null;

            using (ManageUser bll = new ManageUser())
            {
                resp = bll.UpdateIBAN(request, operId);
            }

            return resp;
        }

        /// <summary>
        /// Update a user.
        /// </summary>
        /// <param name="request">
        /// The user information.
        /// </param>
        /// <param name="operId">
        /// The user identification who executed the operation.
        /// </param>
        public async Task<AppUser> UpdateIBANAsync(IBANInputParameters request, Guid operId)
        {
            // The manager stays in scope until the awaited update finishes, because the await sits
            // inside the using.
            AppUser resp = null;

            using (ManageUser bll = new ManageUser())
            {
                resp = await bll.UpdateIBANAsync(request, operId);
            }

            return resp;
        }

        #endregion
    }
}
