/*
 * Forwards check-in reads, creates and deletes to a CheckinManager after turning the string id
 * into a nullable Guid. Each method opens its own manager in a using block, makes one call,
 * disposes the manager when the block ends and returns the result of that call. No state is kept
 * between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using ESPORT.BLLv3.Users;

namespace ESPORT.wscore
{
    public class CheckinCore
    {
        public IEnumerable<Checkin> Read(string id, CheckinInputParameters request)
        {
            Guid? userId = null;
            // An id that does not parse as a Guid, including null or empty, leaves userId null
            // instead of throwing, and the manager receives that null.
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            IEnumerable<Checkin> userCheckins = null;

            using (CheckinManager manager = new CheckinManager())
            {
                userCheckins = manager.GetCheckins(userId, request);
            }

            return userCheckins;
        }
        /// <summary>
        /// Unlike the two-argument Read, this overload calls UserCheckin_Read and passes both
        /// configuration strings through unchanged.
        /// </summary>
        public IEnumerable<Checkin> Read(string id, CheckinInputParameters request ,string conf3070, string conf4300)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            IEnumerable<Checkin> userCheckins = null;

            using (CheckinManager manager = new CheckinManager())
            {
                userCheckins = manager.UserCheckin_Read(userId, request, conf3070, conf4300);
            }

            return userCheckins;
        }
        public IEnumerable<Checkin> Create(string id, CheckinInputParameters request, string conf3070, string conf4300, Guid FirstUser, ILogger Logger)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            IEnumerable<Checkin> userCheckins = null;

            using (CheckinManager manager = new CheckinManager())
            {
                userCheckins = manager.UserCheckin_Create(userId, request, conf3070, conf4300, FirstUser, Logger);
            }

            return userCheckins;
        }
        /// <summary>
        /// Only conf3070 is passed on here; unlike Create, there is no conf4300.
        /// </summary>
        public IEnumerable<Checkin> Delete(string id, CheckinInputParameters request, string conf3070, Guid FirstUser, ILogger Logger)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid convid))
                userId = convid;

            IEnumerable<Checkin> userCheckins = null;

            using (CheckinManager manager = new CheckinManager())
            {
                userCheckins = manager.UserCheckin_Delete(userId, request, conf3070, FirstUser, Logger);
            }

            return userCheckins;
        }
    }
}
