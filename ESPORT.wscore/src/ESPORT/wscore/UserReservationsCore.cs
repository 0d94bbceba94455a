/*
 * Reads a user's reservations by parsing the string id into an optional user Guid and handing it,
 * with the request, to a manager that lives only for this call.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class UserReservationsCore
    {
        /// <summary>
        /// The result type and the manager share the name UserReservations, hence the full
        /// namespaces.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.UserReservations> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<ESPORT.Contracts.UserReservations> userReservations = null;

            // A missing or malformed id gives a null userId rather than an exception.
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (ESPORT.BLLv3.Users.UserReservations manager = new ESPORT.BLLv3.Users.UserReservations())
            {
                userReservations = manager.GetUserReservations(userId, request);               
            }
            return userReservations;
        }
    }
}
