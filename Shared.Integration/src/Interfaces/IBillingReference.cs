/*
 * Contract referencing an earlier billing document by Id and an optional issue date.
 */
using System;

namespace Shared.Integration.Interfaces
{
    public interface IBillingReference
    {
        string Id { get; set; }
        DateTime? IssueDate { get; set; }
    }

}
