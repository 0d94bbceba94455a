/*
 * Changes or cancels a user's schedule through a ChangeSchedule object created for each call.
 * Update goes to ChangeUserSchedule and Delete to CancelUserSchedule, and both pass the id string
 * unparsed and return the resulting schedules.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.ChangeSchedule;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class ChangeScheduleCore
    {
        public IEnumerable<Schedule> Update(string id, ChangeScheduleInputParameters request)
        {
            IEnumerable<Schedule> myResult = null;
            using (ChangeSchedule mySchedules = new ChangeSchedule())
            {
                myResult = mySchedules.ChangeUserSchedule(id, request);
            }

            return myResult;
        }

        public IEnumerable<Schedule> Delete(string id, ChangeScheduleInputParameters request)
        {
            IEnumerable<Schedule> myResult = null;
            using (ChangeSchedule mySchedules = new ChangeSchedule())
            {
                myResult = mySchedules.CancelUserSchedule(id, request);
            }

            return myResult;
        }
    }
}
