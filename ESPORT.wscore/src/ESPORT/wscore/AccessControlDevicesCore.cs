/*
 * Fetches access control devices by passing the id string and the request unchanged to a
 * business-layer AccessControlDevices object, which is disposed before the list is returned.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.AccessControlDevices;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class AccessControlDevicesCore
    {
        public IEnumerable<AccessControlDevice> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<AccessControlDevice> result = null;
            
            using (AccessControlDevices devices = new AccessControlDevices())
            {
                result = devices.GetAccessControlDevices(id, request);
            }

            return result;
        }
    }
}
