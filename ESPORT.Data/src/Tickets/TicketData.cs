/*
 * Two request and response pairs: ticket lists, which take an Id with ticket parameters and return
 * a Ticket sequence, and event capacity, which takes an Id with capacity parameters and returns
 * one EventCapacity object.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Tickets
{
    public class TicketsRequest
    {
        public string Id { get; set; }
        public TicketInputParameters Parameters { get; set; }
    }

    public class EventCapacityRequest
    {
        public string Id { get; set; }
        public EventCapacityInputParameters Parameters { get; set; }
    }
    public class TicketsResponse : BaseResponse
    {
        public IEnumerable<Ticket> Tickets { get; set; }
    }

    public class EventCapacityResponse : BaseResponse
    {
        public EventCapacity EventCapacity { get; set; }
    }
}
