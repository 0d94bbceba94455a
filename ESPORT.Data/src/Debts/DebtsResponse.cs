using ESPORT.Contracts;

namespace ESPORT.Data.Debts
{
    /// <summary>
    /// Represents a response to the Debts
    /// </summary>
    public class DebtsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// Debts.
        /// </summary>
        public ESPORT.Contracts.Debts Debts { get; set; }
        #endregion
    }
}
