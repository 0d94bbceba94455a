using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.Contracts
{
    /// <summary>
    /// Represents the request to the contract
    /// </summary>
    public class ContractsRequest
    {
        #region Public attributes

        /// <summary>
        /// Cert data.
        /// </summary>
        public byte[] CertData { get; set; }

        /// <summary>
        /// Cert password.
        /// </summary>
        public string CertPass { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ContractDocsInputParameters Parameters { get; set; }
        #endregion
    }
}
