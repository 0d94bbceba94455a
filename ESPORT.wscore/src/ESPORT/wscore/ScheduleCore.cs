/*
 * Turns a string id into an optional project Guid and reads schedules through one of two managers.
 * Read uses GroupClassScheduleManager and chooses its query by the request's AppType, while
 * GetSchedulesMaster uses the Schedules manager. Each manager is created per call and disposed
 * when its using block ends, even though the result is returned from inside that block.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.BLLv3.Users;
using ESPORT.BLLv3.Schedules;

namespace ESPORT.wscore
{
    public class ScheduleCore
    {
        public IEnumerable<Schedule> Read(string id, GroupClassScheduleInputParameters request)
        {
            // Null, empty or malformed ids all leave projectId null instead of throwing, so the
            // manager is called without a project.
            Guid? projectId = null;
            if (Guid.TryParse(id, out Guid convid))
                projectId = convid;

            IEnumerable<Schedule> schedules = null;

            using (GroupClassScheduleManager manager = new GroupClassScheduleManager())
            {
                // AppType 3 or higher uses the mobile query; lower values use the standard one.
                if (request.AppType >= 3)
                {
                    schedules = manager.GetSchedulesMobile(projectId, request);
                }
                else
                {
                    schedules = manager.GetSchedules(projectId, request);
                }
                return schedules;
            }
        }
        /// <summary>
        /// Uses the Schedules manager, not GroupClassScheduleManager; an invalid id becomes a null
        /// projectId.
        /// </summary>
        public IEnumerable<Schedule> GetSchedulesMaster(string id, SchedulesInputParameters request)
        {

            Guid? projectId = null;
            if (Guid.TryParse(id, out Guid convid))
                projectId = convid;

            using (Schedules manager = new Schedules())
            {
                return manager.GetSchedulesMaster(projectId, request);
            }
        }
    }
}
