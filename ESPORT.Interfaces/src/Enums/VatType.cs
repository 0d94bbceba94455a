/*
 * VAT codes stored as a short. Each label is looked up in ESPORT.Resources.External under a key
 * equal to the member name with an upper-case M.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum VatType : short
    {
        /// <summary>
        /// tx = 0 is the default member. Its resource key is IndicarATaxa, not a code, so it stands
        /// apart from the coded members.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "IndicarATaxa")]
        tx = 0,

        /// <summary>
        /// Values m01 to m16 match their numbers exactly, so the stored value equals the digits in
        /// the name.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M01")]
        m01 = 1,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M02")]
        m02 = 2,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M03")]
        m03 = 3,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M04")]
        m04 = 4,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M05")]
        m05 = 5,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M06")]
        m06 = 6,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M07")]
        m07 = 7,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M08")]
        m08 = 8,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M09")]
        m09 = 9,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M10")]
        m10 = 10,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M11")]
        m11 = 11,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M12")]
        m12 = 12,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M13")]
        m13 = 13,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M14")]
        m14 = 14,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M15")]
        m15 = 15,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M16")]
        m16 = 16,

        /// <summary>
        /// The numbering jumps from 16 to 20, so 17, 18 and 19 are not members. Casting one of them
        /// yields an unnamed value for which Enum.IsDefined returns false.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M20")]
        m20 = 20,

        /// <summary>
        /// m99 = 99 is the highest code, and its resource key M99 follows the same pattern as the
        /// others.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "M99")]
        m99 = 99,
    }
}
