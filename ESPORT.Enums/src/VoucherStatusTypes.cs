/*
 * No explicit values are given, so CantUse is 0 and Expired is 3, and reordering changes the
 * stored numbers.
 */
using ESPORT.Resources;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum VoucherStatusTypes
    {
        CantUse,
        CanUse,
        Used,
        Expired
    }
}
