using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Lookup record for a nationality code and its description, both held as strings.
    /// </summary>
    public class LorririaGrlNaci
    {
        /// <summary>
        /// Gets or sets the "GrlCodNaci"
        /// </summary>
        public string GrlCodNaci { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigNaci"
        /// </summary>
        public string GrlDesigNaci { get; set; }
       
    }
}
