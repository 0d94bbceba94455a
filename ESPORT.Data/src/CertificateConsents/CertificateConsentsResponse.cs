/*
 * Response wrapping one certificate consents object together with the members inherited from
 * BaseResponse.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.CertificateConsents
{
    /// <summary>
    /// CertificateConsents remains null until assigned.
    /// </summary>
    public class CertificateConsentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of CertificateConsents.
        /// </summary>
        public ESPORT.Contracts.CertificateConsents CertificateConsents { get; set; }
        #endregion
    }
}
