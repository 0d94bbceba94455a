/*
 * Contract for one consent entry: its identity, text, category, dates, whether it is required, and
 * its value. Data and Expires are nullable, so a consent may have neither date.
 */
using System;

namespace Shared.Integration.Interfaces.Data
{
    public interface IDataConsent
    {
        /// <summary>
        /// Unique identification or unsetted when new
        /// </summary>
        int ConsentID { get; set; }
        bool IsImplicit { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        DateTime? Data { get; set; }
        DateTime? Expires { get; set; }
        bool Required { get; set; }
        bool Value { get; set; }
    }
}
