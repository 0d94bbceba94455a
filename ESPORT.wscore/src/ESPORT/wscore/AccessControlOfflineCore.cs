/*
 * Reads, creates and updates offline access control data. Each method builds a fresh
 * business-layer AccessControlOffline object, forwards the id string and parameters unchanged, and
 * disposes it before returning, so calls share no state.
 */
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class AccessControlOfflineCore
    {
        public AccessControlOffline Read(string id, AccessControlOfflineInputParameters request)
        {
            AccessControlOffline result = null;

            using (ESPORT.BLLv3.AccessControlOffline.AccessControlOffline offline = new ESPORT.BLLv3.AccessControlOffline.AccessControlOffline())
            {
                result = offline.GetAccessControlOffline(id, request);
            }

            return result;
        }

        /// <summary>
        /// Create and Update take the same parameter type as Read. Only the method called differs:
        /// SetAccessControlOffline here and UpdateAccessControlOffline below.
        /// </summary>
        public AccessControlOffline Create(string id, AccessControlOfflineInputParameters request)
        {
            AccessControlOffline result = null;

            using (ESPORT.BLLv3.AccessControlOffline.AccessControlOffline offline = new ESPORT.BLLv3.AccessControlOffline.AccessControlOffline())
            {
                result = offline.SetAccessControlOffline(id, request);
            }

            return result;
        }

        public AccessControlOffline Update(string id, AccessControlOfflineInputParameters request)
        {
            AccessControlOffline result = null;

            using (ESPORT.BLLv3.AccessControlOffline.AccessControlOffline offline = new ESPORT.BLLv3.AccessControlOffline.AccessControlOffline())
            {
                result = offline.UpdateAccessControlOffline(id, request);
            }

            return result;
        }
    }
}
