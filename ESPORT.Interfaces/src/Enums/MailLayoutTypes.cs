namespace ESPORT.Interfaces.Enums
{
    public enum MailLayoutTypes : short
    {
        Signature = 1,
        BlackList = 2,
        Disclaimer = 3,
        LegalWarning = 100,
        TermsAndConditions = 101,
        COVIDCertificateConsents = 150,
        /// <summary>
        /// Center signature, the first of the per-role signature sequence, kept apart from
        /// LegalWarning once stored.
        /// </summary>
        CenterSignature = 1000,

        /// <summary>
        /// Values from 1001 up are per-role signatures. The Ecologic variants repeat the sequence
        /// at 1004 to 1007.
        /// </summary>
        AccountManagerSignature = 1001,
        ProfessorSignature = 1002,
        PTSignature = 1003,
        EcologicCenterSignature = 1004,
        EcologicAccountManagerSignature = 1005,
        EcologicProfessorSignature = 1006,
        EcologicPTSignature = 1007,

        ////Unsubscribe
        SeparatorUnsubscribe = 2000,
        NoSeparatorUnsubscribe = 2001,
        DataAccess = 2002,

        SeparatorLegalWarning = 3000,
        NoSeparatorLegalWarning = 3001,
        AntiVirusLegalWarning = 3002,

        ////Privacy - Security
        PrivacySecurity = 3003,

        GeneralPrivacy = 4000,

        ////PARQ
        PARQ = 4100,

        PortalUserModels = 10000,
    }
}
