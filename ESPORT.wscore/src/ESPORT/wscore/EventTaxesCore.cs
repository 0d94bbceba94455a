/*
 * Returns the sector taxes of an event, parsing the id string into an optional integer event id.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Seats;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class EventTaxesCore
    {
        public List<SectorTax> Read(string id, EventTaxesListInputParameters request)
        {
            // "15" becomes event 15, and any id that fails to parse becomes null.
            int? eventId = null;
            
            if (int.TryParse(id, out int intId))
            {
                eventId = intId;
            }

            using (EventTaxes eventTaxes = new EventTaxes())
            {
                return eventTaxes.GetEventTaxes(eventId, request);
            }
        }
    }
}
