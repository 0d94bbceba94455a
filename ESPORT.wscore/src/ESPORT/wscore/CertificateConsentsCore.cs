/*
 * Reads certificate consents, converting the id string into an optional Guid before asking a
 * business-layer CertificateConsents object.
 */
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.wscore
{
    public class CertificateConsentsCore
    {
        public CertificateConsents Read(string id, CertificateConsentsInputParameters request)
        {
            // An id that is not a valid Guid, null included, becomes null rather than causing an
            // error.
            Guid? certificateConsentId = null;

            if (Guid.TryParse(id, out Guid guid))
            {
                certificateConsentId = guid;
            }

            CertificateConsents result = null;

            using (ESPORT.BLLv3.CertificateConsents.CertificateConsents certificateConsent = new ESPORT.BLLv3.CertificateConsents.CertificateConsents())
            {
                result = certificateConsent.GetCertificateConsents(certificateConsentId, request);
            }

            return result;
        }
    }
}
