/*
 * Reads devices by passing the raw id and request to a fresh Devices business object. The using
 * block disposes it after GetDevices returns or throws.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Devices;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class DevicesCore
    {
        public IEnumerable<Device> READ(string id, GeneralInputParameters request)
        {
            IEnumerable<Device> resp = null;

            using (Devices bll = new Devices())
            {
                resp = bll.GetDevices(id, request);
            }

            return resp;
        }
   
    }
}
