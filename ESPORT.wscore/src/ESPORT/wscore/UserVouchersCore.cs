/*
 * Reads or deletes user vouchers through a UserVouchers business object created for each call. The
 * id is read differently depending on the operation and the Validate flag.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;
using ESPORT.Resources;
using System.ServiceModel.Web;

namespace ESPORT.wscore
{
    public class UserVouchersCore
    {
        /// <summary>
        /// Retorna a Lista de Users.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public IEnumerable<UserVoucher> Read(string id, UserVouchersInputParameters request)
        {
            IEnumerable<UserVoucher> ret = null;
            using (UserVouchers bll = new UserVouchers())
            {
                // With Validate false, the id is a user GUID, or null if it cannot be parsed. For
                // any other Validate value, the raw id string goes to GetIssuedVouchers.
                if(request.Validate == false)
                {
                    Guid? userId = null;
                    if (Guid.TryParse(id, out Guid guid))
                    {
                        userId = guid;
                    }                                        

                    ret = bll.GetUserVouchers(userId, request);
                }
                else
                {
                    ret = bll.GetIssuedVouchers(id, request);
                }
            }
            return ret;
        }

        /// <summary>
        /// Delete a Vouchers based on ID.
        /// </summary>
        public IEnumerable<UserVoucher> Delete(string id, UserVouchersInputParameters request, Guid FirstUser)
        {
            using (UserVouchers ut = new UserVouchers())
            {
                int? voucherId = null;
                // Deletion expects a numeric voucher id. Anything else passes null, together with
                // the request and FirstUser.
                if (int.TryParse(id, out int intId))
                {
                    voucherId = intId;

                }
                // Returning from inside the using block still disposes ut after DeleteVoucher
                // produces its result.
                return ut.DeleteVoucher(voucherId, request, FirstUser);
            }                
        }
    }
}
