/*
 * Reads a user's schedule for the given group-class parameters. The id string becomes a Guid, or
 * null when it does not parse, and the manager is disposed once the call returns.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class UserScheduleCore
    {
        public IEnumerable<Schedule> Read(string id, GroupClassScheduleInputParameters request)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }
            using (ESPORT.BLLv3.Users.UserSchedule manager = new ESPORT.BLLv3.Users.UserSchedule())
            {
                return manager.GetUserSchedule(userId, request);
            }
        }
    }
}
