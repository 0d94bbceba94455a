using ESPORT.Contracts;

namespace ESPORT.Data.ParQ
{
    /// <summary>
    /// Represents a request to the ParQ asset function.
    /// </summary>
    public class ParQRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ParQInputParameters Parameters { get; set; }
        #endregion
    }
}
