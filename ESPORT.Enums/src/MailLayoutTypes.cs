/*
 * Mail layout kinds numbered in bands: 1 to 3, then 100 and 101, 150, signatures from 1000 to
 * 1007, unsubscribe and data access from 2000 to 2002, warnings from 3000 to 3003, then 4000 and
 * 4100, with PortalUserModels set apart at 10000.
 */
namespace ESPORT.Enums
{
    public enum MailLayoutTypes
    {
        Signature = 1,
        BlackList = 2,
        Disclaimer = 3,
        LegalWarning = 100,
        TermsAndConditions = 101,
        COVIDCertificateConsents = 150,
        /// <summary>
        /// The Ecologic signatures repeat the first four at an offset of 4; for example,
        /// EcologicPTSignature 1007 is PTSignature 1003 plus 4.
        /// </summary>
        CenterSignature = 1000,
        AccountManagerSignature = 1001,
        ProfessorSignature = 1002,
        PTSignature = 1003,
        EcologicCenterSignature = 1004,
        EcologicAccountManagerSignature = 1005,
        EcologicProfessorSignature = 1006,
        EcologicPTSignature = 1007,
        SeparatorUnsubscribe = 2000,
        NoSeparatorUnsubscribe = 2001,
        DataAccess = 2002,
        SeparatorLegalWarning = 3000,
        NoSeparatorLegalWarning = 3001,
        AntiVirusLegalWarning = 3002,
        PrivacySecurity = 3003,
        GeneralPrivacy = 4000,
        PARQ = 4100,

        PortalUserModels = 10000
    }
}
