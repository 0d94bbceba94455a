/*
 * Reads, saves and releases seat selections through the Seats business object, each call with its
 * own instance. Each method returns the string result from inside the using block, and the
 * instance is still disposed after that value is computed. Only Read parses id, into an int that
 * becomes null when parsing fails. Create and Delete pass the raw string.
 */
using ESPORT.BLLv3.Seats;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class SeatsCore
    {
        public string Read(string id, SectorSeatingInputParameters request)
        {
            int? parqId = null;

            // "15" gives parqId 15; an empty, non-numeric or out-of-range id leaves it null.
            if (int.TryParse(id, out int parsedId))
            {
                parqId = parsedId;
            }

            using (Seats bll = new Seats())
            {
                return bll.GetSeats(parqId, request);
            }
        }

        public string Create(string id, SelectSeatInputParameters request)
        {
            using (Seats bll = new Seats())
            {
                return bll.SaveSeats(id, request);
            }
        }

        public string Delete(string id, SelectSeatInputParameters request)
        {
            using (Seats bll = new Seats())
            {
                return bll.UnsaveSeats(id, request);
            }
        }
    }
}
