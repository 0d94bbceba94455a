/*
 * Request and response for segments. Unlike most request types, the Id here is a nullable int, not
 * a string.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Segments
{
    public class SegmentRequest
    {
        public int? Id { get; set; }
        public SegmentInputParameters Parameters { get; set; }
    }
    public class SegmentResponse : BaseResponse
    {
        public IEnumerable<Segment> Segments { get; set; }
    }
}
