/*
 * Marked WebServiceIncluded, and Success is 0, so an unset default value reads as success.
 */
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum WebServiceOperationStatus
    {
        Success = 0,
        BusinessError = 1,
        ProgrammingError = 2,
        OtherError = 3
    }
}
