using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Identity-document type lookup that pairs a numeric code with its description.
    /// </summary>
    public class LorririaGrlIdent
    {
        /// <summary>
        /// Gets or sets the "GrlCodTpIdent"
        /// </summary>
        public int GrlCodTpIdent { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigIdent"
        /// </summary>
        public string GrlDesigIdent { get; set; }
       
    }
}
