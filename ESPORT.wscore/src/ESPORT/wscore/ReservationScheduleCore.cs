/*
 * Reads facility schedules through ReservationSchedule and passes the id on unparsed. Returning
 * inside the using block still disposes the manager.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.ReservationSchedule;

namespace ESPORT.wscore
{
    public class ReservationScheduleCore
    {
        public List<Facility> Read(string id, ReservationScheduleInputParameters request)
        {

            using (ReservationSchedule manager = new ReservationSchedule())
            {
                return manager.GetFacilitySchedules(id, request);
            }

        }
    }
}
