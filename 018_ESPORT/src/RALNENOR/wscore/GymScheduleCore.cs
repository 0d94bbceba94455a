using System.Collections.Generic;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Users;

namespace RALNENOR.wscore
{
    public class GymScheduleCore
    {
        /// <summary>
        /// The id is handed over as a string; no Guid conversion happens here.
        /// </summary>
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
