/*
 * Reads device messages, either all of them or the one with a given id, and maps them into
 * contract objects within a single projected query.
 */
using ESPORT.Contracts;
using System.Collections.Generic;
using System.Linq;
using ESPORT.COM;
using ESPORT.Data;
using ESPORT.Enums;

namespace ESPORT.BLLv3.AccessControlMessages
{
    public class AccessControlMessages : BaseManager
    {
        public List<Contracts.AccessControlMessages> GetAccessControlMessages(int? id, GeneralInputParameters request)
        {
            // When id is null, the condition compares dmsg_id with itself, so every row matches.
            // Null entry, exit and user-defined flags are reported as false.
            List<Contracts.AccessControlMessages> result =
                db.spodispositivosmensagens.Where(p =>
                        p.dmsg_id == (id ?? p.dmsg_id)
                    )
                    .Select(p => new Contracts.AccessControlMessages()
                    {
                        Id = p.dmsg_id,
                        Code = p.dmsg_cod,
                        Message = p.dmsg_mensagem,
                        AtEntry = p.dmsg_entrada ?? false,
                        AtExit = p.dmsg_saida ?? false,
                        UserDefined = p.dmsg_userdefined ?? false,
                        StartAt = p.dmsg_inicio,
                        EndAt = p.dmsg_termino
                    })
                    .ToList();

            return result;
        }
    }
}
