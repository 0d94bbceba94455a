/*
 * Process-wide settings held in static properties with public setters. Preferences holds company
 * details, social-login ids and secrets, mail texts, family-discount tiers, the privacy policy
 * text and the SSO integration. Nothing in this code fills them, so any reader that runs before
 * they are assigned sees the type defaults: null, 0 or false. Integration mirrors an integration
 * row. MailConfig and MailConfigTranslation hold a text and a link, with versions per language.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.Interfaces
{
    /// <summary>
    /// Settings bag filled once from the database by Configurations.Init (company row 1, spoconf,
    /// mailconfig and the active SSO integration) and read by the managers.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Every member is static, so one assignment is seen by every caller in the process and
        /// replaces the value for all of them.
        /// </summary>
        public static class Preferences
        {
            public static int CompanyId { get; set; }
            public static string CompanyName { get; set; }
            public static string CompanyBusinessName { get; set; }
            public static string CompanyCountry { get; set; }
            public static string CompanyAddressDetail { get; set; }
            public static string CompanyPostalCode { get; set; }
            public static string CompanyVatNo { get; set; }
            public static string CompanySoftwareCertificateNumber { get; set; }
            public static string CompanyRegion { get; set; }
            public static string CompanyCity { get; set; }
            public static string CompanyEmail { get; set; }
            public static string CompanyPhone { get; set; }
            public static string CompanyFax { get; set; }
            public static string CompanyWebSite { get; set; }
            public static string CompanyLatitude { get; set; }
            public static string CompanyLongitude { get; set; }
            public static string CompanyWebmaster { get; set; }
            public static string CompanySMSOriginator { get; set; }
            public static string CompanyUnsubscribeLink { get; set; }
            public static string CompanyPrivacyPolicyLink { get; set; }
            public static string CompanyTermsAndConditionsLink { get; set; }
            public static string CompanyFacebook { get; set; }
            public static string CompanyTwitter { get; set; }
            public static string CompanyGooglePlus { get; set; }
            public static string CompanyPinterest { get; set; }
            public static string CompanyVimeo { get; set; }
            public static string CompanyLinkedin { get; set; }
            public static string CompanyYoutube { get; set; }
            public static string CompanyInstagram { get; set; }
            public static string CompanyMicrosoft { get; set; }
            public static string CompanyFacebookID { get; set; }
            public static string CompanyTwitterID { get; set; }
            public static string CompanyGoogleID { get; set; }
            public static string CompanyPinterestID { get; set; }
            public static string CompanyVimeoID { get; set; }
            public static string CompanyLinkedinID { get; set; }
            public static string CompanyYoutubeID { get; set; }
            public static string CompanyInstagramID { get; set; }
            public static string CompanyMicrosoftID { get; set; }
            public static string CompanyFacebookSecret { get; set; }
            public static string CompanyTwitterSecret { get; set; }
            public static string CompanyGoogleSecret { get; set; }
            public static string CompanyPinterestSecret { get; set; }
            public static string CompanyVimeoSecret { get; set; }
            public static string CompanyLinkedinSecret { get; set; }
            public static string CompanyYoutubeSecret { get; set; }
            public static string CompanyInstagramSecret { get; set; }
            public static string CompanyMicrosoftSecret { get; set; }
            public static string CompanyMailSignature { get; set; }
            public static string CompanyMailUnsubscribe { get; set; }
            public static string CompanyMailDisclaimer { get; set; }
            public static string CompanyTermsAndConditions { get; set; }
            /// <summary>
            /// Plain bool, so it reads false until it is assigned. The tier counts and percentages
            /// below are nullable and read null when absent.
            /// </summary>
            public static bool CompanyFamilyDiscounts { get; set; }
            /// <summary>
            /// The tiers come in pairs, a count CompanyFamilyDiscountN and a percentage
            /// CompanyFamilyDiscountPercentageN for N from 0 to 4, plus a last pair for more than
            /// four. Nothing here ties the two values of a pair together, so either one can be null
            /// on its own.
            /// </summary>
            public static int? CompanyFamilyDiscount0 { get; set; }
            public static decimal? CompanyFamilyDiscountPercentage0 { get; set; }
            public static int? CompanyFamilyDiscount1 { get; set; }
            public static decimal? CompanyFamilyDiscountPercentage1 { get; set; }
            public static int? CompanyFamilyDiscount2 { get; set; }
            public static decimal? CompanyFamilyDiscountPercentage2 { get; set; }
            public static int? CompanyFamilyDiscount3 { get; set; }
            public static decimal? CompanyFamilyDiscountPercentage3 { get; set; }
            public static int? CompanyFamilyDiscount4 { get; set; }
            public static decimal? CompanyFamilyDiscountPercentage4 { get; set; }
            public static int? CompanyFamilyDiscountMoreThenFour { get; set; }
            public static decimal? CompanyFamilyDiscountMoreThenFourPercentage { get; set; }
            public static int CompanyEcomProduct { get; set; }
            /// <summary>
            /// Typed as MailConfig, which holds Text, Link, IsLink and Translations. It is not a
            /// mail server setting.
            /// </summary>
            public static MailConfig CompanyPrivacyPolicy { get; set; }
            /// <summary>
            /// The integration row for SSO. SSOProvider is kept beside it as an object, so readers
            /// must cast it to the provider type they expect.
            /// </summary>
            public static Integration SSO { get; set; }
            /// <summary>The single sign-on provider (Shared.SSO.SSOInterfaces.ISSO) built for SSO.</summary>
            public static object SSOProvider { get; set; }
        }

        /// <summary>
        /// Mirrors an integration row. int_ativo and the two operator Guids are non-nullable, while
        /// int_tipo and both dates are nullable.
        /// </summary>
        public class Integration
        {
            public int int_id { get; set; }
            public short? int_tipo { get; set; }
            public bool int_ativo { get; set; }
            public string int_descricao { get; set; }
            public string int_endpointGET { get; set; }
            public string int_endpointSET { get; set; }
            public string int_endpoint3 { get; set; }
            public string int_username { get; set; }
            public string int_password { get; set; }
            public string int_seed { get; set; }
            public string int_hash { get; set; }
            public string int_parametros { get; set; }
            public string int_configuracao { get; set; }
            public Guid int_opinserted { get; set; }
            public DateTime? int_dtinserted { get; set; }
            public Guid int_opmodified { get; set; }
            public DateTime? int_dtmodified { get; set; }
        }

        /// <summary>
        /// Has no constructor or initializer, so Translations is null until something assigns a
        /// list.
        /// </summary>
        public class MailConfig
        {
            public int Id { get; set; }
            public string Text { get; set; }
            public bool IsLink { get; set; }
            public string Link { get; set; }
            /// <summary>
            /// May be null. A lookup by language has to check for null first.
            /// </summary>
            public List<MailConfigTranslation> Translations { get; set; }
        }

        public class MailConfigTranslation
        {
            /// <summary>
            /// Code that picks this translation. Nothing here enforces one entry per code, so a
            /// list can hold duplicates.
            /// </summary>
            public string LanguageCode { get; set; }
            public string Text { get; set; }
            public string Link { get; set; }
        }
    }
}
