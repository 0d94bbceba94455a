/*
 * Reads and deletes a user's activities through an activities manager that is opened on each call.
 * Both methods first turn the string id into a nullable Guid, so an id that does not parse is
 * passed on as null.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class UserActivitiesCore
    {
        public IEnumerable<UserActivities> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<UserActivities> ret = null;
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }
            using (ESPORT.BLLv3.Users.UserActivities userActivities = new ESPORT.BLLv3.Users.UserActivities())
            {
                ret = userActivities.GetUserActivities(userId, request);
            }
            return ret;
        }

        /// <summary>
        /// Returns whatever activities the manager's delete call yields, and forwards the optional
        /// logger, which is null when none is given.
        /// </summary>
        public IEnumerable<UserActivities> Delete(string id, GeneralInputParameters request, ILogger logger = null)
        {
            Guid? userId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                userId = guid;
            }
            using (ESPORT.BLLv3.Users.UserActivities manager = new ESPORT.BLLv3.Users.UserActivities())
            {
                return manager.DeleteUserActivities(userId, request, logger);
            }
        }
    }
}
