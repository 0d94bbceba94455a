using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class StaffCore
    {
        /// <summary>
        /// An id that does not parse as a Guid reaches GetStaff as null.
        /// </summary>
        public IEnumerable<Staff> Read(string id, GeneralInputParameters request)
        {
            Guid? idv = null;
            if (Guid.TryParse(id, out Guid idvv))
            {
                idv = idvv;
            }
            using (ESPORT.BLLv3.Staff.Staff manager = new ESPORT.BLLv3.Staff.Staff())
            {
                return manager.GetStaff(idv, request);
            }
        }
    }
}
