using ESPORT.Contracts;

namespace ESPORT.Data.Financial
{
    /// <summary>
    /// Represents a request to the Financial asset function.
    /// </summary>
    public class FinancialRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public FinancialInputParameters Parameters { get; set; }
        #endregion
    }
}
