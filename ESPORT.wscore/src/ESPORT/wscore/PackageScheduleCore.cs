/*
 * Reads class schedules through ClassSchedule and passes the raw id string on without parsing.
 * Each method opens its own ClassSchedule in a using block and makes one call, either GetSchedules
 * or GetClasses. They share no state, so they can be called in any order.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class PackageScheduleCore
    {
        public IEnumerable<Schedule> Read(string id, ClassScheduleInputParameters request)
        {
            IEnumerable<Schedule> userSchedules = null;

            using (ClassSchedule manager = new ClassSchedule())
            {
                userSchedules = manager.GetSchedules(id, request);
            }
            return userSchedules;
        }

        public IEnumerable<Schedule> GetClasses(string id, ClassScheduleInputParameters request)
        {
            IEnumerable<Schedule> userSchedules = null;

            using (ClassSchedule manager = new ClassSchedule())
            {
                userSchedules = manager.GetClasses(id, request);
            }
            return userSchedules;
        }
    }
}
