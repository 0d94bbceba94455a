using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    /// <summary>
    /// Each Description is the key prefix, ending in "=", used when the argument is written into a
    /// scheduling mail string.
    /// </summary>
    public enum SchedulingMailArgsTypes
    {
        [Description("anx=")]
        Attachments = 0,
        [Description("seg=")]
        Segments = 1,
        [Description("status=")]
        Status = 2,
        /// <summary>
        /// The ICS invitation marker: the reminder job reads the files after "ICSFILE", and both writers
        /// put that same marker in front of the invitation, so the three names share one value.
        /// </summary>
        [Description("ICSFILE")]
        ICSFILE = 3,
        [Description("ICSFILE")]
        Attachment = ICSFILE,
        [Description("ICSFILE")]
        SchedulingMailArgsType1 = ICSFILE,
    }
}
