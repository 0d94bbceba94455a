using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Parish lookup record. GrlNivelFreg is an int, so it is 0 when not set.
    /// </summary>
    public class LorririaGrlFreg
    {
        /// <summary>
        /// Gets or sets the "GrlFreguesia"
        /// </summary>
        public string GrlFreguesia { get; set; }

        /// <summary>
        /// Gets or sets the "GrlDesigFreg"
        /// </summary>
        public string GrlDesigFreg { get; set; }

        /// <summary>
        /// Gets or sets the "GrlNivelFreg"
        /// </summary>
        public int GrlNivelFreg { get; set; }
        /// <summary>
        /// Gets or sets the "GrlDesigConcFrg"
        /// </summary>
        public string GrlDesigConcFrg { get; set; }
       
    }
}
