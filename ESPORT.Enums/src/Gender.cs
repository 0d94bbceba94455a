/*
 * Values are implicit: Male is 0 and Female is 1, so default(Gender) is Male.
 */
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum Gender
    {
        Male,
        Female
    }
}
