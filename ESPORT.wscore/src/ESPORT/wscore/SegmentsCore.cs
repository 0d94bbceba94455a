/*
 * Lists segments by handing the nullable int id and the request to a new Segments object; a null
 * id is passed through as is.
 */
using ESPORT.BLLv3.Segments;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class SegmentsCore
    {
        public IEnumerable<Segment> Read(int? id, SegmentInputParameters request)
        {
            IEnumerable<Segment> result = null;

            using (Segments bll = new Segments())
            {
                result = bll.ListSegments(id, request);
            }

            return result;
        }
    }
}
