/*
 * Returns the portal slides active on a given day, optionally narrowed to one slide, with each
 * stored image also given as Base64 text. One query loads the matching rows into PortalSlide
 * objects, then a loop fills Image in memory from the raw bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using ESPORT.Contracts;
using Shared.Utils.Utilities;
using ESPORT.Enums;

namespace ESPORT.BLLv3.PortalSlides
{
    public class PortalSlides : BaseManager

    {
        public List<PortalSlide> GetPortalSlides(int? id, PortalSlidesInputParameters input)
        {
            // A missing or unparsable Date falls back to the current moment, time of day included,
            // so the date range check uses that exact instant.
            DateTime startDate = DateTime.TryParse(input.Date, out DateTime date_startDate) ? date_startDate : DateTime.Now;

            // An id of null or 0 selects every slide; both bounds are inclusive, so a slide whose
            // end equals startDate is still returned.
            var ret = db.portalslides.Where(p => (id == null || id == 0 || p.sli_id == id)
                                                                              && p.sli_startdate <= startDate && p.sli_enddate >= startDate).Select(p => new PortalSlide()
                                                                              {
                                                                                  Id = p.sli_id,
                                                                                  Title = p.sli_title,
                                                                                  Description = p.sli_description,
                ByteImage = p.sli_slideimage,
                                                                                  Image = null,
                Filename = p.sli_fileName,
                                                                                  MimeType = p.sli_mimetype,
                                                                                  StartDate = p.sli_startdate,
                                                                                  EndDate = p.sli_enddate
                                                                              }).ToList();

            foreach (PortalSlide slide in ret)
            {
                // Slides without stored bytes keep Image as null.
                if (slide.ByteImage != null)
                    slide.Image = FileUtilities.ToBase64(slide.ByteImage);
            }
            return ret;
        }
    }
}
