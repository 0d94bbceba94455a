using ESPORT.BLLv3.Tickets;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class TicketsCore
    {
        /// <summary>
        /// Retorna a Lista de Tickets.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public List<Ticket> Read(string id, TicketInputParameters request)
        {
            int? ticketId = null;
            if (int.TryParse(id, out int intId))
            {
                ticketId = intId;

            }
            using (Tickets bll = new Tickets())
            {
                return bll.GetTickets(ticketId, request);
            }
        }
    }
}
