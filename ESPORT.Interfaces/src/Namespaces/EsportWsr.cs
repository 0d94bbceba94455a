/*
 * Holds the web service's route strings as compile-time constants, one nested static class per
 * resource, so callers write a name such as EsportWsr.Checkin.CreateCheckin instead of a literal.
 * In every group except Account, each value is already a full relative route of the form
 * "segment/action", with no leading or trailing slash. Account instead keeps its segment in Root
 * and puts bare action names beside it. Nothing here holds state or runs code, so no call order
 * applies. Because these are const fields, each value is copied into the callers' compiled code,
 * so an edit only reaches assemblies rebuilt against this one.
 */
using System.Collections.Generic;

namespace ESPORT.Interfaces.Namespaces
{
    /// <summary>
    /// Static classes can't be created or derived from, so this type only scopes names. The nested
    /// groups are in ordinal, case-sensitive order of class name, which puts SEPA before Schedules
    /// and QRCode before Queries; keep that order when adding one. Being const, any value can also
    /// serve as an attribute argument or a switch case label.
    /// </summary>
    public static class EsportWsr
    {
        public static class AccessControl
        {
            /// <summary>
            /// Like every group below except Account, the value carries both segment and action, so
            /// it is usable as it stands without joining it to a root.
            /// </summary>
            public const string GetAccessControl = "accesscontrol/getaccesscontrol";
        }

        public static class Account
        {
            /// <summary>
            /// Account is the one group that splits its routes: Root is the segment, and every
            /// constant after it is a bare action without a slash. A full route is therefore Root
            /// joined with an action; for example, Root and ChangePassword yield "account" and
            /// "changepassword". The joining, including any separator, is left to whoever reads
            /// these values.
            /// </summary>
            public const string Root = "account";
            public const string AccessFailed = "accessfailed";

            public const string ChangePassword = "changepassword";
            public const string CheckPassword = "checkpassword";
            public const string ConfirmEmail = "confirmemail";
            public const string CountRecoveryCodes = "countrecoverycodes";
            public const string Create = "create";
            public const string FindByEmail = "findbyemail";
            public const string FindById = "findbyid";
            public const string FindByName = "findbyname";
            public const string GenerateEmailConfirmationToken = "generateemailconfirmationtoken";
            public const string GeneratePasswordResetToken = "generatepasswordresettoken";
            public const string GenerateNewTwoFactorRecoveryCodes = "generatenewtwofactorrecoverycodes";
            /// <summary>
            /// Same action text as User.GetAuthenticatorKey, but that one is
            /// "user/getauthenticatorkey" with its segment included, while this one is bare and
            /// needs Root; the two are not interchangeable.
            /// </summary>
            public const string GetAuthenticatorKey = "getauthenticatorkey";
            public const string GetClaims = "getclaims";
            public const string GetEmail = "getemail";
            public const string GetPhoneNumber = "getphonenumber";
            public const string GetRoles = "getroles";
            public const string GetSecurityStamp = "getsecuritystamp";
            public const string GetTwoFactorEnabled = "gettwofactorenabled";
            public const string GetUserId = "getuserid";
            public const string GetUserName = "getusername";
            public const string GetValidTwoFactorProviders = "getvalidtwofactorproviders";            
            public const string HasPassword = "haspassword";
            public const string IsEmailConfirmed = "isemailconfirmed";
            public const string IsPhoneNumberConfirmed = "isphonenumberconfirmed";
            public const string IsLockedOut = "islockedout";            
            public const string ResetAuthenticatorKey = "resetauthenticatorkey";
            public const string ResetPassword = "resetpassword";
            /// <summary>
            /// SendEmail likewise exists in User as "user/sendemail"; choose the class by the route
            /// wanted, since the names match but the values don't.
            /// </summary>
            public const string SendEmail = "sendemail";
            public const string SetTwoFactorEnabled = "settwofactorenabled";
            public const string SetPhoneNumber = "setphonenumber";
            public const string UpdateSecurityStamp = "updatesecuritystamp";
        }

        public static class Activities
        {
            public const string GetActivities = "activities/getactivities";
        }

        public static class Banks
        {
            public const string GetBanks = "banks/getbanks";
        }

        public static class Centers
        {
            public const string GetCenters = "centers/getcenters";
            public const string GetUserCenters = "centers/getusercenters";
            /// <summary>
            /// The only value in this file that isn't all lowercase; it is a plain string, so its
            /// casing is kept exactly as written wherever it is used.
            /// </summary>
            public const string GetCentersProjects = "centers/GetCentersProjects";
        }

        public static class CertificateConsents
        {            
            public const string GetCertificateConsents = "certificateconsents/getcertificateconsents";
        }

        /// <summary>
        /// Both routes sit under changeschedule/ and repeat userschedule in the action; the
        /// similarly named User.GetUserSchedule uses the user segment instead.
        /// </summary>
        public static class ChangeSchedule
        {
            public const string ChangeUserSchedule = "changeschedule/changeuserschedule";
            public const string DeleteUserSchedule = "changeschedule/deleteuserschedule";
        }

        public static class Checkin
        {
            public const string CreateCheckin = "checkin/createcheckin";
            public const string DeleteCheckin = "checkin/deletecheckin";
            public const string GetCheckin = "checkin/getcheckin";
        }

        public static class Company
        {
            public const string GetCompanies = "company/getcompanies";
        }

        public static class Configurations
        {
            public const string GetConfigurations = "configurations/getconfigurations";
            /// <summary>
            /// Both routes share the configurations segment but name different actions, so they are
            /// separate endpoints, not aliases of one another.
            /// </summary>
            public const string List = "configurations/list";
        }

        public static class Consents
        {
            public const string GetConsents = "consents/getconsents";
        }

        public static class Contracts
        {
            /// <summary>
            /// Short names such as Create, Update and Delete recur across groups with different
            /// values; for example, Contracts.Create is "contracts/create" and Family.Create is
            /// "family/create". Always qualify them with their class: importing two groups with
            /// using static makes an unqualified Create ambiguous, and the compiler rejects it.
            /// </summary>
            public const string Create = "contracts/create";
            public const string GetContracts = "contracts/getcontracts";            
            public const string Preview = "contracts/preview";
            public const string Update = "contracts/update";
        }

        public static class Countries
        {
            public const string GetCountries = "countries/getcountries";
            /// <summary>
            /// Two routes under one segment that differ only by the form suffix in the action, so
            /// they are distinct strings.
            /// </summary>
            public const string GetCountriesForm = "countries/getcountriesform";
        }

        public static class Debts
        {
            public const string GetDebts = "debts/getdebts";
        }

        public static class Devices
        {
            public const string GetDevices = "devices/getdevices";
        }

        public static class Documents
        {
            public const string GetDocuments = "documents/getdocuments";
        }

        public static class Enrollments
        {
            public const string GetEnrollments = "enrollments/getenrollments";
        }

        public static class Facilities
        {
            public const string GetFacilities = "facilities/getfacilities";
            public const string ReservationSchedules = "facilities/reservationschedules";
        }

        public static class Family
        {
            public const string Create = "family/create";
            public const string GetFamily = "family/getfamily";
            public const string GetFamilyRelationships = "family/getfamilyrelationships";
            public const string Update = "family/update";
        }

        public static class Forms
        {
            public const string GetForm = "forms/getform";
            public const string EditForm = "forms/editform";
            public const string GetFormDetails = "forms/getformdetails";
        }

        public static class Licenses
        {
            public const string GetLicenses = "licenses/getlicenses";
        }

        public static class ManageProspect
        {
            public const string Create = "manageprospect/create";
            /// <summary>
            /// The getform action recurs in ManageUser, Register, TryMeFree and Forms; with this
            /// one that makes five getform routes, each told apart only by its segment.
            /// </summary>
            public const string GetForm = "manageprospect/getform";
        }

        public static class ManageUser
        {
            public const string Create = "manageuser/create";
            public const string GetForm = "manageuser/getform";
            public const string Update = "manageuser/update";
        }

        public static class Mpos
        {
            public const string Create = "mpos/create";
            public const string Update = "mpos/update";
        }

        public static class News
        {
            public const string GetNews = "news/getnews";
        }

        public static class Newsletter
        {
            public const string Create = "newsletter/create";
        }

        public static class PackageChange
        {
            public const string Create = "packagechange/create";
            public const string Delete = "packagechange/delete";
            public const string Update = "packagechange/update";
        }

        public static class ParQ
        {
            public const string Update = "parq/update";
        }

        public static class PaymentMethods
        {
            public const string GetPaymentMethods = "paymentmethods/getpaymentmethods";
        }

        public static class Payments
        {
            public const string Create = "payments/create";
            public const string Update = "payments/update";
        }

        public static class PoliticsAndTerms
        {
            public const string GetPoliticsAndTerms = "politicsandterms/getpoliticsandterms";
        }

        public static class PortalSections
        {
            public const string GetPortalSections = "portalsections/getportalsections";
            /// <summary>
            /// Both constants share the portalsections segment; the constant GetSASections keeps
            /// its mixed-case name, while its value is lowercase.
            /// </summary>
            public const string GetSASections = "portalsections/getsasections";
        }

        public static class PortalSlides
        {
            public const string GetPortalSlides = "portalslides/getportalslides";
        }

        public static class Postal
        {
            public const string GetPostalLocality = "postal/getpostallocality";
        }

        public static class Professionals
        {
            public const string GetProfessionals = "professionals/getprofessionals";
        }

        public static class Projects
        {
            public const string GetProjects = "projects/getprojects";
            public const string GetUserProjects = "projects/getuserprojects";
        }

        /// <summary>
        /// Create and GetQRCode share the qrcode segment; the constant names are mixed case, while
        /// their values are lowercase.
        /// </summary>
        public static class QRCode
        {
            public const string Create = "qrcode/create";
            public const string GetQRCode = "qrcode/getqrcode";
        }

        public static class Queries
        {
            /// <summary>
            /// Although the class is named Queries, the value sits under the forms segment, so a
            /// group's name doesn't always match its route prefix; search by value when tracing a
            /// route.
            /// </summary>
            public const string Dynamic = "forms/getdymanicqueries";
        }

        public static class Register
        {
            public const string Create = "register/create";
            public const string GetForm = "register/getform";
            public const string Update = "register/update";
        }

        /// <summary>
        /// Largest group, with 24 routes, all under reporting/. They run in ordinal order of name
        /// except ReorderCards, which is appended last, so a constant's position says nothing about
        /// its route.
        /// </summary>
        public static class Reporting
        {
            public const string CreateCard = "reporting/createcard";
            public const string CreateCardConfig = "reporting/createcardconfig";
            public const string DeleteCard = "reporting/deletecard";
            public const string EditCardConfig = "reporting/editcardconfig";
            public const string EditConfigFields = "reporting/editconfigfields";
            public const string GetBirthdays = "reporting/getbirthdays";
            public const string GetClassScheduleIds = "reporting/getclassscheduleids";
            public const string GetDataSet = "reporting/getdataset";
            public const string GetFortnights = "reporting/getfortnights";
            public const string GetLTEnrolled = "reporting/getltenrolled";
            public const string GetPTServices = "reporting/getptservices";
            public const string GetReportingConfig = "reporting/getreportingconfig";
            public const string GetReportingConfigCards = "reporting/getreportingconfigcards";
            public const string GetReportingEnrollments = "reporting/getreportingenrollments";
            public const string GetReportingInsuranceCenters = "reporting/getreportinginsurancecenters";
            public const string GetReportingSharedCards = "reporting/getreportingsharedcards";
            public const string GetScheduledCancellations = "reporting/getscheduledcancellations";
            public const string GetSuspensions = "reporting/getsuspensions";
            public const string GetULEnrolled = "reporting/getulenrolled";
            public const string GetUsersStates = "reporting/getusersstates";
            public const string SaveCardName = "reporting/savecardname";
            public const string SaveCardOptions = "reporting/savecardoptions";
            public const string ShareCard = "reporting/sharecard";
            public const string ReorderCards = "reporting/reordercards";
        }

        public static class SEPA
        {
            public const string GetSEPAInfo = "sepa/getsepainfo";
        }

        public static class Schedules
        {
            public const string GetClassSchedule = "schedules/getclassschedule";
            public const string GetGroupClassSchedule = "schedules/getgroupclassschedule";
            public const string GetGymSchedule = "schedules/getgymschedule";
            public const string GetSchedulesMaster = "schedules/getschedulesmaster";
        }

        public static class Segments
        {
            /// <summary>
            /// The action here is just "get", not "getsegments" as the getters of most other groups
            /// would suggest, so the route is "segments/get".
            /// </summary>
            public const string GetSegments = "segments/get";
        }

        public static class Services
        {
            public const string GetServiceSchedules = "services/getserviceschedules";
        }

        public static class ShoppingCart
        {
            public const string Create = "shoppingcart/create";
            public const string Delete = "shoppingcart/delete";
            /// <summary>
            /// With Create, Delete and Update, this group covers all four operations on one
            /// segment; the read route spells out getshoppingcart rather than a bare get.
            /// </summary>
            public const string GetShoppingCart = "shoppingcart/getshoppingcart";
            public const string Update = "shoppingcart/update";
        }

        public static class Staff
        {
            public const string GetStaff = "staff/getstaff";
        }

        public static class Taxes
        {
            public const string GetTaxes = "taxes/gettaxes";
        }

        public static class Tickets
        {
            public const string GetEventCapacity = "tickets/geteventcapacity";
            public const string GetTickets = "tickets/gettickets";
        }

        public static class TryMeFree
        {
            public const string Create = "trymefree/create";
            public const string GetForm = "trymefree/getform";
        }

        public static class Updates
        {
            public const string GetUpdates = "updates/getupdates";
        }

        /// <summary>
        /// Eighteen routes under user/, not kept in alphabetical order. Several echo Account action
        /// names, such as getauthenticatorkey and sendemail, but here each includes its segment, so
        /// they form different routes from Account's.
        /// </summary>
        public static class User
        {
            public const string CreateUserCertificate = "user/createusercertificate";
            public const string DeleteUserActivities = "user/deleteuseractivities";
            public const string DeleteUserVouchers = "user/deleteuservouchers";
            public const string GetCollaborators = "user/getcollaborators";
            public const string GetAuthenticatorKey = "user/getauthenticatorkey";
            public const string GetUserActivities = "user/getuseractivities";
            public const string GetUserCertificate = "user/getusercertificate";
            public const string GetUserPhoto = "user/getuserphoto";
            public const string GetUserReservations = "user/getuserreservations";
            public const string GetUserShopping = "user/getusershopping";
            public const string GetUsers = "user/getusers";
            public const string GetIndCustomer = "user/getindcustomer";
            public const string GetUserServices = "user/getuserservices";
            public const string GetUserVouchers = "user/getuservouchers";
            public const string GetUserSchedule = "user/getuserschedule";
            public const string GetUserAccesses = "user/getuseraccesses";
            public const string SendEmail = "user/sendemail";
            public const string UpdateUserCardTag = "user/updateusercardtag";
        }

        public static class Vouchers
        {
            public const string Create = "vouchers/create";
            public const string GetVouchers = "vouchers/getvouchers";
        }

        public static class WaitingList
        {
            public const string Create = "waitinglist/create";
            public const string Delete = "waitinglist/delete";
            /// <summary>
            /// Create, Delete and GetWaitingList share the waitinglist segment; the group has no
            /// Update route.
            /// </summary>
            public const string GetWaitingList = "waitinglist/getwaitinglist";
        }
    }
}
