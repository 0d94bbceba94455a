/*
 * Lists licenses for an optional integer id parsed from the id string.
 */
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class LicenseCore
    {
        public IEnumerable<License> Read(string id, GeneralInputParameters request)
        {
            int? licenseId = null;

            if (int.TryParse(id, out int intId))
            {
                licenseId = intId;
            }

            using (ESPORT.BLLv3.License.License license = new ESPORT.BLLv3.License.License())
            {
                // A null result from GetLicenses is turned into an empty list, so callers always
                // receive a list.
                return license.GetLicenses(licenseId, request)?.ToList() ?? new List<License>();
            }
        }
    }
}
