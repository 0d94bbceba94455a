/*
 * Base request and response shapes: requests carry a user Guid, and responses carry success and
 * error flags with a message.
 */
using System;

namespace ESPORT.Data
{
    public class BaseRequest
    {
        public Guid UserId { get; set; }
    }
    public class BaseResponse
    {
        public bool IsSuccess { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
    }
}
