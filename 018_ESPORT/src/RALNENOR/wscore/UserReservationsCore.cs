using System;
using System.Collections.Generic;
using RALNENOR.Contracts;
using RALNENOR.BLLv3.Users;

namespace RALNENOR.wscore
{
    public class UserReservationsCore
    {
        /// <summary>
        /// The result type and the manager share the name UserReservations, hence the full
        /// namespaces.
        /// </summary>
        public IEnumerable<RALNENOR.Contracts.UserReservations> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<RALNENOR.Contracts.UserReservations> userReservations = null;

            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            using (RALNENOR.BLLv3.Users.UserReservations manager = new RALNENOR.BLLv3.Users.UserReservations())
            {
                userReservations = manager.GetUserReservations(userId, request);               
            }
            return userReservations;
        }
    }
}
