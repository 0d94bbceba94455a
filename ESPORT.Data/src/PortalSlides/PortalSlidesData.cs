/*
 * Request and response for portal slides: a string Id with slide parameters goes in, and a
 * PortalSlide sequence comes back with the outcome flags.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.PortalSlides
{
    public class PortalSlidesRequest
    {
        public string Id { get; set; }
        public PortalSlidesInputParameters Parameters { get; set; }
    }

    public class PortalSlidesResponse : BaseResponse
    {
        public IEnumerable<PortalSlide> PortalSlides { get; set; }
    }
}
