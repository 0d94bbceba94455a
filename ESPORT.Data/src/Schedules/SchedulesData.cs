/*
 * Schedule requests: general schedules, class, group class and gym schedules. Each pairs a string
 * Id with its own parameter type, so they cannot be swapped. The one response type in this file
 * returns a Schedule sequence with the outcome flags.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Schedules
{
    public class SchedulesRequest
    {
        public string Id { get; set; }

        public SchedulesInputParameters Parameters { get; set; }
    }
    public class ClassScheduleRequest
    {
        public string Id { get; set; }
        public ClassScheduleInputParameters Parameters { get; set; }
    }

    public class GroupClassScheduleRequest
    {
        public string Id { get; set; }
        public GroupClassScheduleInputParameters Parameters { get; set; }
    }
    public class GymScheduleRequest
    {
        public string Id { get; set; }
        public GymScheduleInputParameters Parameters { get; set; }
    }

    /// <summary>
    /// The only response type declared here; the responses it is used for are decided by code
    /// outside this file.
    /// </summary>
    public class SchedulesResponse : BaseResponse
    {
        public IEnumerable<Schedule> Schedules { get; set; }

    }
}
