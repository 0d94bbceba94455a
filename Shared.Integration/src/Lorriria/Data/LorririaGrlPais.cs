using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Country lookup record with both the code and the description held as strings.
    /// </summary>
    public class LorririaGrlPais
    {
        /// <summary>
        /// Gets or sets the "GrlCodPais"
        /// </summary>
        public string GrlCodPais { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigPais"
        /// </summary>
        public string GrlDesigPais { get; set; }
       
    }
}
