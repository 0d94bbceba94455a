/*
 * Reads staff records for an optional staff id. An id string that is null or not a valid Guid
 * becomes a null id rather than an error.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class StaffCore
    {
        public IEnumerable<Staff> Read(string id, GeneralInputParameters request)
        {
            Guid? staffId = null;
            if (Guid.TryParse(id, out Guid guid))
            {
                staffId = guid;
            }
            using (ESPORT.BLLv3.Staff.Staff manager = new ESPORT.BLLv3.Staff.Staff())
            {
                return manager.GetStaff(staffId, request);
            }
        }
    }
}
