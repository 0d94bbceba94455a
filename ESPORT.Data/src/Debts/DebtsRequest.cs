using ESPORT.Contracts;

namespace ESPORT.Data.Debts
{
    /// <summary>
    /// Represents a request to the Debts asset function.
    /// </summary>
    public class DebtsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public DebtsInputParameters Parameters { get; set; }
        #endregion
    }
}
