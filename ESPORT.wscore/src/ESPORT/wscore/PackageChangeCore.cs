/*
 * Maps create, update and delete of a package change onto the matching PackageChange_ call, each
 * on a fresh PackageChange object that is disposed before the method returns. The class holds no
 * fields, so its methods share no state and impose no call order; id, request, user and logger go
 * through untouched.
 */
using ESPORT.BLLv3.Packages;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    /// <summary>
    /// Package changes; every call returns the resulting cart activity items.
    /// </summary>
    public  class PackageChangeCore
    {
        #region Create
        /// <summary>
        /// FirstUser and Logger are forwarded unchanged to the business call.
        /// </summary>
        public List<ShoppingCartActivityItem> Create(string id, PackageChangeInputParameters request, Guid FirstUser, Shared.Utils.Interfaces.ILogger Logger)
        {
            List<ShoppingCartActivityItem> resp = null;

            using (PackageChange bll = new PackageChange())
            {
                // If PackageChange_Create throws, the using still disposes the object and the
                // exception reaches the caller without resp being returned.
                resp = bll.PackageChange_Create(id, request, FirstUser, Logger);
            }

            return resp;
        }
        #endregion

        #region Update
        public List<ShoppingCartActivityItem> Update(string id, PackageChangeInputParameters request, Guid FirstUser, Shared.Utils.Interfaces.ILogger Logger)
        {
            List<ShoppingCartActivityItem> resp = null;

            using (PackageChange bll = new PackageChange())
            {
                // Update differs from Create only in the business method it calls.
                resp = bll.PackageChange_Update(id, request, FirstUser, Logger);
            }

            return resp;
        }
        #endregion

        #region Delete
        public List<ShoppingCartActivityItem> Delete(string id, PackageChangeInputParameters request, Guid FirstUser, Shared.Utils.Interfaces.ILogger Logger)
        {
            List<ShoppingCartActivityItem> resp = null;

            using (PackageChange bll = new PackageChange())
            {
                resp = bll.PackageChange_Delete(id, request, FirstUser, Logger);
            }

            return resp;
        }
        #endregion
       
    }
}
