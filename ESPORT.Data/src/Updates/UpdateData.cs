/*
 * Wraps general input parameters, and returns an Update sequence with the base outcome flags.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Updates
{
    public class UpdatesRequest
    {
        public GeneralInputParameters Parameters { get; set; }
    }
    public class UpdatesResponse : BaseResponse
    {
        public IEnumerable<Update> Updates { get; set; }
    }
}
