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
        Status = 2
    }
}
