/*
 * Fetches access control messages, turning the string id into an optional integer before querying
 * a business-layer object created for the call.
 */
using System.Collections.Generic;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class AccessControlMessagesCore
    {
        public IEnumerable<AccessControlMessages> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<AccessControlMessages> result = null;

            using (var messages = new ESPORT.BLLv3.AccessControlMessages.AccessControlMessages())
            {
                // An id that does not parse, such as "abc" or null, is sent as null, while "42" is
                // sent as 42.
                int? myId = null;

                if (int.TryParse(id, out int intId))
                {
                    myId = intId;
                }

                result = messages.GetAccessControlMessages(myId, request);
            }

            return result;
        }
    }
}
