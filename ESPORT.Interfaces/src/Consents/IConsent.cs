using System;

namespace ESPORT.Interfaces
{
    /// <summary>
    /// A member's consent as the consent lists, reports and integrations read it.
    /// </summary>
    public interface IConsent
    {
        Guid? IndConsentID { get; set; }

        int ConsentID { get; set; }

        bool IsImplicit { get; set; }

        string Title { get; set; }

        string Description { get; set; }

        string Category { get; set; }

        DateTime? Data { get; set; }

        int ValidDays { get; set; }

        DateTime? Expires { get; set; }

        string Operator { get; set; }

        bool Required { get; set; }

        bool Value { get; set; }
    }
}
