/*
 * Enumerations for the code values of the IPDJ_BDU client-access API: civil status, sex,
 * institution and entity-function statuses, coordinate axes, citizen identification number kinds
 * and document states. Their numbering differs from the shared enums in Enums.cs. For example,
 * FEMALE is 1 here but Femail is 2 in GenderType, and WIDOWER is 6 here but Widowed is 3 in
 * MaritalStatusType. Converting between them therefore needs an explicit mapping rather than a
 * cast.
 */
namespace Shared.Integration.IPDJ_BDU.Enums
{
    public enum IPDJ_BDUCivilStatus
    {
        UNDETERMINED = 0,
        SINGLE = 1,
        MARRIED = 2,
        OTHER = 3,
        DIVORCED = 4,
        JUDICIALLY_SEPARATED = 5,
        WIDOWER = 6,
    }

    public enum IPDJ_BDUSex
    {
        UNDEFINED = 0,
        FEMALE = 1,
        MALE = 2,
    }

    public enum IPDJ_BDUInstitutionStatus
    {
        CREATED = 0,
        INSTITUTION_VALIDATION = 1,
        APPROVED = 2,
        REJECTED = 3,
        INACTIVE = 4,
    }

    public enum IPDJ_BDULongitudeAxis
    {
        E = 0,
        O = 1,
    }

    public enum IPDJ_BDULatitudeAxis
    {
        N = 0,
        S = 1,
    }


    public enum IPDJ_BDUEntityFunctionStatus
    {
        ACTIVE = 0,
        INACTIVE = 1,
        REJECTED = 2,
    }

    public enum IPDJ_BDUCitizenIdentificationNumber{
        NIC = 0,
        NIF = 1,
        NISS = 2,
        NSNS = 3,
        NCC = 4,
        PASSPORT = 5
    }

    public enum IPDJ_BDUDocumentState
    {
        MISSING = 0,
        NEW = 1,
        APPROVED = 2,
        EXPIRED = 3,
        REJECTED = 4,
        REQUESTED = 5,
        ERROR = 6,
        PENDING = 7,
    }
}
