/*
 * Creates and updates web service statistics records through a business-layer Audit object created
 * for each call.
 */
using ESPORT.BLLv3.Audit;

namespace ESPORT.wscore
{
    public class AuditCore
    {
        /// <summary>
        /// All nine values, nullable ones included, are passed through unchanged, and the int from
        /// CreateWsStat is returned as is.
        /// </summary>
        public int Create(short? appId, string appVersion, string action, string userId, string request, int? devId, int? statusCode, string error, bool? existingMember)
        {
            using (ESPORT.BLLv3.Audit.Audit audit = new ESPORT.BLLv3.Audit.Audit())
            {
                return audit.CreateWsStat(appId, appVersion, action, userId, request, devId, statusCode, error, existingMember);
            }
        }

        /// <summary>
        /// Returns the bool from UpdateWsStat for the given record id, status code and error text.
        /// </summary>
        public bool Update(int id, int statusCode, string error)
        {
            using (ESPORT.BLLv3.Audit.Audit audit = new ESPORT.BLLv3.Audit.Audit())
            {
                return audit.UpdateWsStat(id, statusCode, error);
            }
        }
    }
}
