using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Postal lookup record. GrlAtivoPost defaults to false, so an unset record reads as inactive.
    /// </summary>
    public class LorririaGrlPostal
    {
        /// <summary>
		/// Gets or sets the "GrlNumPost"
		/// </summary>
        public int GrlNumPost { get; set; }

        /// <summary>
		/// Gets or sets the "GrlCodfPost"
		/// </summary>
        public string GrlCodfPost { get; set; }

        /// <summary>
		/// Gets or sets the "GrlDesigPost"
		/// </summary>
        public string GrlDesigPost { get; set; }

        /// <summary>
		/// Gets or sets the "GrlAtivoPost"
		/// </summary>
        public bool GrlAtivoPost { get; set; }
    }
}
