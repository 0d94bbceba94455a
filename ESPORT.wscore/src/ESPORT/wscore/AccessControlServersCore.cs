/*
 * Saves and lists access control servers through a business-layer AccessControlServers object
 * created for each call. Post writes through SetAccessControlServers and returns the resulting
 * list of servers. Get reads through GetAccessControlServers and takes the same request type.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.AccessControlServers;
using ESPORT.Contracts;
using ESPORT.Data.AccessControlServer;

namespace ESPORT.wscore
{
    public class AccessControlServersCore
    {
        public IEnumerable<AccessControlServer> Post(AccessControlServerRequest request)
        {
            IEnumerable<AccessControlServer> result = null;

            using (AccessControlServers servers = new AccessControlServers())
            {
                result = servers.SetAccessControlServers(request);
            }

            return result;
        }

        public IEnumerable<AccessControlServer> Get(AccessControlServerRequest request)
        {
            IEnumerable<AccessControlServer> result = null;

            using (AccessControlServers servers = new AccessControlServers())
            {
                result = servers.GetAccessControlServers(request);
            }

            return result;
        }
    }
}
