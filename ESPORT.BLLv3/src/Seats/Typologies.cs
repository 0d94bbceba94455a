/*
 * Returns the seating typology configuration text for an event, given the event id as a string.
 */
using ESPORT.Contracts;
using System;
using System.Linq;

namespace ESPORT.BLLv3.Seats
{
    public class Typologies : BaseManager
    {
        public string GetTypology(int? id, TypologyInputParameters input)
        {
            string outConfig;

            // A value that is not a GUID returns null without a query. A GUID with no matching
            // event also gives null.
            if (Guid.TryParse(input.EventId, out Guid guidKey))
            {
                outConfig = db.bileventos.Where(e => e.bev_id == guidKey)
                    .Select(e => e.bilrectipologias_master.tma_config).SingleOrDefault();
            }
            else
            {
                return null;
            }

            return outConfig;
        }
    }
}
