/*
 * Date range from FromDate to ToDate, keyed by a Guid Id.
 */
using System;

namespace Shared.AccessControl.Interfaces
{
    public interface IAccessDetailData
    {
        Guid Id { get; set; }
        DateTime FromDate { get; set; }
        DateTime ToDate { get; set; }
    }
}
