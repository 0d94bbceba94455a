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
            int? _id = null;
            if (int.TryParse(id, out int ID))
            {
                _id = ID;

            }
            using (Tickets bll = new Tickets())
            {
                return bll.GetTickets(_id, request);
            }
        }
    }
}
