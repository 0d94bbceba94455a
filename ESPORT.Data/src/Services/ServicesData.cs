/*
 * Request and response for services: an Id with service schedule parameters goes in, and a Service
 * sequence comes back.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Services
{
    public class ServicesRequest
    {
        public string Id { get; set; }
        public ServiceScheduleInputParameters Parameters { get; set; }

    }
    public class ServicesResponse : BaseResponse
    {
        public IEnumerable<Service> Services { get; set; }

    }
}
