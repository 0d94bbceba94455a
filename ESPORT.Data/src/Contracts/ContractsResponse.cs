using ESPORT.Contracts;
using ESPORT.Enums;

namespace ESPORT.Data.Contracts
{
    /// <summary>
    /// Represents the response to the contract
    /// </summary>
    public class ContractsResponse : BaseResponse
    {
        #region Public attributes
        /// <summary>
        /// Contract result.
        /// </summary>
        public ContractResult Contract { get; set; }
        #endregion
    }
}
