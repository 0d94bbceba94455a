/*
 * Reads service schedules by passing the unparsed id and the request to GetServiceSchedules, and
 * disposes the manager once the call returns.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.ServiceSchedule;

namespace ESPORT.wscore
{
    public class ServiceScheduleCore
    {
        public List<Service> Read(string id, ServiceScheduleInputParameters request)
        {

            using (ServiceSchedule manager = new ServiceSchedule())
            {
                return manager.GetServiceSchedules(id, request);
            }

        }
    }
}
