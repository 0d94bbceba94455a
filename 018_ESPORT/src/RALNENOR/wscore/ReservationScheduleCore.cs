using System.Collections.Generic;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.ReservationSchedule;

namespace RALNENOR.wscore
{
    public class ReservationScheduleCore
    {
        public List<Facility> Read(string id, ReservationScheduleInputParameters request)
        {

            // Returning inside using still disposes the manager after the result is obtained.
            using (ReservationSchedule manager = new ReservationSchedule())
            {
                return manager.GetFacilitySchedules(id, request);
            }

        }
    }
}
