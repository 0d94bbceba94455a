using System.Collections.Generic;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.ServiceSchedule;

namespace RALNENOR.wscore
{
    public class ServiceScheduleCore
    {
        /// <summary>
        /// The raw id string goes straight to the manager, which is disposed on return.
        /// </summary>
        public List<Service> Read(string id, ServiceScheduleInputParameters request)
        {

            using (ServiceSchedule manager = new ServiceSchedule())
            {
                return manager.GetServiceSchedules(id, request);
            }

        }
    }
}
