using Shared.Integration.Lorriria.Constants;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Data
{
    /// <summary>
    /// Address-type lookup record with an integer code and its description.
    /// </summary>
    public class LorririaGrlTpMor
    {
        /// <summary>
        /// Gets or sets the "GrlTpMorada"
        /// </summary>
        public int GrlTpMorada { get; set; }

        /// <summary>
        /// Gets or sets the "GrlTpMorDesig"
        /// </summary>
        public string GrlTpMorDesig { get; set; }
       
    }
}
