using System;

namespace ESPORT.Interfaces
{
    public static class Constants
    {
        /// <summary>
        /// Segment (sposegmentos.seg_id) that a person registered through the try-me-free form is
        /// put in. The code shows no other value; the settings data must hold a segment with this id.
        /// </summary>
        public const int TRY_ME_FREE_SEGID = 1;

        /// <summary>
        /// The date that stands for "no end" (an open end date), the last day a database date holds.
        /// </summary>
        public static readonly DateTime MAX_DATE = new DateTime(9999, 12, 31);
    }
}
