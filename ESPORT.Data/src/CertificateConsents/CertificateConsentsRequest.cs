using ESPORT.Contracts;

namespace ESPORT.Data.CertificateConsents
{
    /// <summary>
    /// Represents a request to the CertificateConsents asset function.
    /// </summary>
    public class CertificateConsentsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public CertificateConsentsInputParameters Parameters { get; set; }
        #endregion
    }
}
