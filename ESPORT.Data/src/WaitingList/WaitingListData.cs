/*
 * Request and response for the waiting list: an Id with waiting-list parameters goes in, and the
 * entries come back as UserActivities items.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.WaitingList
{
    public class WaitingListRequest
    {
        public string Id { get; set; }
        public WaitingListInputParameters Parameters { get; set; }
    }
    public class WaitingListResponse : BaseResponse
    {
        public IEnumerable<UserActivities> WaitingList { get; set; }
    }
}
