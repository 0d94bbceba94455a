/*
 * Lists access control movements by forwarding the request to a business-layer
 * AccessControlMovements object, which is disposed before the result is returned.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.Data.AccessControlMovements;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class AccessControlMovementsCore
    {
        public IEnumerable<AccessControlMovements> Get(AccessControlMovementsRequest request)
        {
            IEnumerable<AccessControlMovements> result = null;

            using (var movements = new ESPORT.BLLv3.AccessControlMovement.AccessControlMovements())
            {
                result = movements.GetAccessControlMovements(request);
            }

            return result;
        }
    }
}
