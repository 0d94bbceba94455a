namespace ESPORT.Interfaces
{
    public static class Constants
    {
        /// <summary>
        /// Segment (sposegmentos.seg_id) that a person registered through the try-me-free form is
        /// put in. The code shows no other value; the settings data must hold a segment with this id.
        /// </summary>
        public const int TRY_ME_FREE_SEGID = 1;
    }
}
