/*
 * Reads event capacity. The string id is parsed into a nullable Guid that stays null when the id
 * is not a valid Guid. That value and the request go to a BLL EventCapacity instance, which is
 * disposed afterwards.
 */
using System;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public  class EventCapacityCore
    {
        public EventCapacity Read(string id, EventCapacityInputParameters request)
        {

            Guid? guid = null;

            if (Guid.TryParse(id, out Guid guidvalue))
            {
                guid = guidvalue;
            }

            EventCapacity resp = null;

            using (ESPORT.BLLv3.EventCapacity.EventCapacity bll = new ESPORT.BLLv3.EventCapacity.EventCapacity())
            {
                resp = bll.GetEventCapacity(guid, request);
            }

            return resp;
        }
    }
}
