/*
 * Returns access control information for a request by handing it to a business-layer AccessControl
 * object that is created and disposed within the call.
 */
using ESPORT.BLLv3.AccessControl;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class AccessControlCore
    {
        public ESPORT.Contracts.AccessControl Read(AccessControlInputParameters request)
        {
            ESPORT.Contracts.AccessControl result = null;

            using (ESPORT.BLLv3.AccessControl.AccessControl accessControl = new ESPORT.BLLv3.AccessControl.AccessControl())
            {
                result = accessControl.GetAccessControlInfo(request);
            }

            return result;
        }
    }
}
