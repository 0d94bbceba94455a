using Shared.Integration.Interfaces.Data;
using System;

namespace ESPORT.BLLv3.Integration.Data
{
    /// <summary>
    /// Data holder for one consent answer carried by a consents document.
    /// </summary>
    public class DataConsent : IDataConsent
    {
        public int ConsentID { get; set; }
        public bool IsImplicit { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public DateTime? Data { get; set; }
        public DateTime? Expires { get; set; }
        public bool Required { get; set; }
        public bool Value { get; set; }
    }
}
