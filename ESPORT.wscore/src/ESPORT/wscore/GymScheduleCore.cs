/*
 * Reads gym schedules through a GymSchedule instance that is disposed after one GetSchedules call.
 * The id string is passed on as it is, without parsing it into a Guid.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class GymScheduleCore
    {
        public IEnumerable<Schedule> Read(string id, GymScheduleInputParameters request)
        {
            IEnumerable<Schedule> userSchedules = null;

            using (GymSchedule manager = new GymSchedule())
            {
                userSchedules = manager.GetSchedules(id, request);
            }
            return userSchedules;
        }
    }
}
