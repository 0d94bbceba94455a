/*
 * Lists active segments, optionally narrowed to one id and to self-service ones, ordered by id.
 */
using ESPORT.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLLv3.Segments
{
    public class Segments : BaseManager
    {

        public List<Segment> ListSegments(int? id, SegmentInputParameters input)
        {
            //Create the output list object
            var segmentsList = db.sposegmentos.AsNoTracking().Where(p => (id == null || p.seg_id == id) && p.seg_status == true && (!input.SelfService || p.seg_selfservice == true)).Select(p => new Segment
            {
                Id = p.seg_id,
                Description = p.seg_descricao,
                EntityType = p.seg_tipoentidade,
                SelfService = p.seg_selfservice != null && p.seg_selfservice == true,
                RequiresProof = p.seg_comprovativo != null && p.seg_comprovativo == true
            }).OrderBy(p => p.Id);

            // The query runs here without change tracking. Null self-service or proof flags come
            // out as false.
            return segmentsList.ToList();
        }
    }
}
