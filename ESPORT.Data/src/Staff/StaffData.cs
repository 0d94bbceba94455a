/*
 * Request and response for staff. The item type is written as ESPORT.Contracts.Staff because,
 * inside this namespace, a bare Staff would name the namespace.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Staff
{
    public class StaffRequest
    {
        public string Id { get; set; }
        public GeneralInputParameters Parameters { get; set; }
    }
    public class StaffResponse : BaseResponse
    {
        public IEnumerable<ESPORT.Contracts.Staff> Staff { get; set; }
    }
}
