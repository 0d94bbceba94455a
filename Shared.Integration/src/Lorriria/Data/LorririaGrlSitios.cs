using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Site lookup record keyed by GrlFreguesia and GrlSitio, both strings.
    /// </summary>
    public class LorririaGrlSitios
    {
        /// <summary>
		/// Gets or sets the "GrlFreguesia"
		/// </summary>
        public string GrlFreguesia { get; set; }

        /// <summary>
		/// Gets or sets the "GrlSitio"
		/// </summary>
        public string GrlSitio { get; set; }

        /// <summary>
		/// Gets or sets the "GrlDesigSitio"
		/// </summary>
        public string GrlDesigSitio { get; set; }

        /// <summary>
		/// Gets or sets the "GrlInformSitio"
		/// </summary>
        public string GrlInformSitio { get; set; }

        /// <summary>
		/// Gets or sets the "GrlCodIneSitio"
		/// </summary>
        public string GrlCodIneSitio { get; set; }
    }
}
