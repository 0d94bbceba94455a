/*
 * Loads application configuration from the database and exposes it to the rest of the program.
 * Init reads the company with id 1, selected spoconf rows, mailconfig texts and the active SSO
 * integration row, and writes them into the static ESPORT.Interfaces.Config.Preferences object
 * that other code reads. The SSO step parses the integration's parameter string into the static
 * SSOParams dictionary. GetSSOParam reads from that dictionary, and it must be filled before
 * GetSSOProvider builds the provider. Other methods list or cache single spoconf values and
 * compute or check license hashes from a country code, VAT number and product name.
 */
using BLL = ESPORT.BLLv3;
using COM = ESPORT.COM;
using CONTRACTS = ESPORT.Contracts;
using DAT = ESPORT.Data;
using E_ = ESPORT.Enums;
using ENT = ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DM = ESPORT.DataModel;

using System.Web;

using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;

using ESPORT.AUTH.SAML.Helpers;
using UTILS = Shared.Utils.Utilities;
using static Shared.Utils.Utilities.CacheHelper;
using Shared.SSO.SSOInterfaces;

namespace ESPORT.BLLv3.Configurations
{
    /// <summary>
    /// Instance methods query through the db context inherited from BaseManager. SSOParams and the
    /// Preferences values it sets are static, so every instance shares them.
    /// </summary>
    public class Configurations : BaseManager
    {

        /// <summary>
        /// Returns the spoconf value for id, looking first in a cache keyed "spoconf-{id}". For
        /// example, id 2002 uses the key "spoconf-2002". ttlMinutes is passed to the InMemoryCache
        /// constructor.
        /// </summary>
        public string GetCachedConfigValue(int id, int ttlMinutes = 30)
        {
            ICacheService _cacheSvc = new InMemoryCache(ttlMinutes);

            var key = $"spoconf-{id}";
            var cachedValue = _cacheSvc.Get<string>(key);

            // A missing, empty or whitespace cached value is treated as a miss, so such values
            // always cause a database lookup.
            if (string.IsNullOrWhiteSpace(cachedValue))
            {
                // ListConfigurations with a non-null id returns at most the matching rows.
                // FirstOrDefault with ?. gives null when the id does not exist.
                cachedValue = ListConfigurations(id).FirstOrDefault()?.Value;
                // Blank values are not stored, so an unset setting is queried again on every call
                // rather than cached as empty.
                if (!string.IsNullOrWhiteSpace(cachedValue))
                {
                    _cacheSvc.Add(key, cachedValue);
                }
            }
            return cachedValue;

        }
        /// <summary>
        /// Projects spoconf rows into Configuration contracts. A null id returns every row, and a
        /// value returns only rows with that spo_id. When withDescription is false, Description is
        /// left null. ToArray runs the query at once, so the result no longer depends on the
        /// context.
        /// </summary>
        public IEnumerable<CONTRACTS.Configuration> ListConfigurations(int? id, bool withDescription = true)
        {
            return db.spoconf.AsNoTracking().Where(c => id == null || c.spo_id == id).Select(e => new CONTRACTS.Configuration
            {
                Id = e.spo_id,
                Value = e.spo_valor,
                Description = withDescription ? e.spo_desc : null,
            }).ToArray();
        }

        /// <summary>
        /// Returns the spoconf rows whose ids are in the fixed list below, optionally narrowed to
        /// one id. An id outside the list gives an empty result even if the row exists.
        /// </summary>
        public IEnumerable<ENT.spoconf> GetConfigurations(int? id)
        {
            var portalConfIds = new List<int> { 150, 216, 217, 219, 360, 760, 1999, 2000, 2006, 2008, 2010, 2011, 2012, 2013, 2014, 2015, 2016, 2017, 2018, 2020, 2021, 2022, 2023, 2024, 2025, 2026, 2027, 2028, 2030, 2031, 2032, 2033, 2034, 2035, 2036, 2037, 2038, 2050, 3050, 3070, 3081, 3082, 3310, 3700, 4001, 4002, 4003, 4004, 4005, 4006, 4007, 4008, 4011, 4100, 4110, 4200, 4230, 4300, 4400, 4650, 5000, 5001, 5002, 5003, 5004, 5005, 5006, 5007, 5008, 5009, 90104 };
            // The query is not materialised, so it runs each time the caller enumerates it, unlike
            // ListConfigurations.
            return db.spoconf.AsNoTracking().Where(c => portalConfIds.Contains(c.spo_id) && (id == null || c.spo_id == id));
        }

        /// <summary>
        /// Get the properties of SSO definitions
        /// </summary>
        public ESPORT.Interfaces.Config.Integration GetSSO()
        {
            // Returns whatever Init or an earlier assignment stored. It stays unset until Init
            // finds an active SSO row.
            return ESPORT.Interfaces.Config.Preferences.SSO;
        }

        /// <summary>
        /// Fill the configuration bag from the database settings
        /// </summary>
        public void Init(Action<Exception> logger)
        {
            // EMPRESA CONFIGURATION
            DM.empresa company;
            // A database failure is handed to the optional logger and then rethrown unchanged, so
            // the caller still sees it.
            try
            {
                company = db.empresa.FirstOrDefault(e => e.emp_id == 1);

            }
            catch (Exception ex)
            {
                logger?.Invoke(ex);
                throw;
            }

            // Init cannot continue without the company row, so a missing row stops it before any
            // Preferences value is written.
            if (company == null)
            {
                throw new Exception("Configuração inválida. Empresa inexistente");
            }

            // ID and Name
            ESPORT.Interfaces.Config.Preferences.CompanyId = company.emp_id;
            // A null or whitespace company name is replaced with a fixed placeholder text, so
            // CompanyName is never blank.
            ESPORT.Interfaces.Config.Preferences.CompanyName = string.IsNullOrWhiteSpace(company.emp_companyname) ? ("<Não especificada>") : company.emp_companyname;
            ESPORT.Interfaces.Config.Preferences.CompanyBusinessName = company.emp_businessname;

            // Location
            ESPORT.Interfaces.Config.Preferences.CompanyCountry = company.emp_taxregistrationcountry;
            ESPORT.Interfaces.Config.Preferences.CompanyAddressDetail = company.emp_addressdetail;
            ESPORT.Interfaces.Config.Preferences.CompanyPostalCode = company.emp_postalcode;
            ESPORT.Interfaces.Config.Preferences.CompanyVatNo = company.emp_taxregistrationnumber;

            // SAF-T
            ESPORT.Interfaces.Config.Preferences.CompanySoftwareCertificateNumber = company.emp_softwarecertificatenumber;

            // Location info
            ESPORT.Interfaces.Config.Preferences.CompanyRegion = company.emp_region;
            ESPORT.Interfaces.Config.Preferences.CompanyCity = company.emp_city;

            // Contact
            ESPORT.Interfaces.Config.Preferences.CompanyEmail = company.emp_email;
            ESPORT.Interfaces.Config.Preferences.CompanyPhone = company.emp_telephone;
            ESPORT.Interfaces.Config.Preferences.CompanyFax = company.emp_fax;
            ESPORT.Interfaces.Config.Preferences.CompanyWebSite = company.emp_website;

            // Geo Location
            ESPORT.Interfaces.Config.Preferences.CompanyLatitude = company.emp_latitude.HasValue ? company.emp_latitude.Value.ToString() : null;
            // Latitude and longitude become null when unset, otherwise the default ToString text
            // of the value.
            ESPORT.Interfaces.Config.Preferences.CompanyLongitude = company.emp_longitude.HasValue ? company.emp_longitude.Value.ToString() : null;

            // Price and Discounts
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscounts = company.emp_descfam.GetValueOrDefault(false);

            // The five numbered family discount levels (0 to 4) and the "more than four" level are
            // copied as stored, with no checks on the values.
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscount0 = company.emp_descfam0;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountPercentage0 = company.emp_percfam0;

            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscount1 = company.emp_descfam1;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountPercentage1 = company.emp_percfam1;

            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscount2 = company.emp_descfam2;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountPercentage2 = company.emp_percfam2;

            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscount3 = company.emp_descfam3;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountPercentage3 = company.emp_percfam3;

            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscount4 = company.emp_descfam4;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountPercentage4 = company.emp_percfam4;

            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountMoreThenFour = company.emp_descfammaisde4;
            ESPORT.Interfaces.Config.Preferences.CompanyFamilyDiscountMoreThenFourPercentage = company.emp_percfammaisde4;

            // Products
            ESPORT.Interfaces.Config.Preferences.CompanyEcomProduct = 300;

            // Social Networks Links
            var ecomerceConfigs = db.spoconf
                .AsNoTracking()
                .Where(e => e.spo_id >= 2000 && e.spo_id <= 2038)
                .ToList();

            // Ids 2000 to 2038 are loaded in a single query, and each setting below is then picked
            // from that list in memory. Any id without a row yields an empty string rather than
            // null.
            ESPORT.Interfaces.Config.Preferences.CompanyWebmaster = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2002)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanySMSOriginator = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2004)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyUnsubscribeLink = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2005)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyPrivacyPolicyLink = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2006)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyTermsAndConditionsLink = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2008)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyFacebook = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2010)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyTwitter = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2011)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyGooglePlus = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2012)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyPinterest = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2013)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyVimeo = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2014)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyLinkedin = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2015)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyYoutube = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2016)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyInstagram = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2017)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyMicrosoft = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2018)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyFacebookID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2020)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyTwitterID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2021)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyGoogleID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2022)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyPinterestID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2023)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyVimeoID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2024)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyLinkedinID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2025)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyYoutubeID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2026)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyInstagramID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2027)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyMicrosoftID = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2028)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyFacebookSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2030)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyTwitterSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2031)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyGoogleSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2032)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyPinterestSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2033)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyVimeoSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2034)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyLinkedinSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2035)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyYoutubeSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2036)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyInstagramSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2037)?.spo_valor ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyMicrosoftSecret = ecomerceConfigs.FirstOrDefault(e => e.spo_id == 2038)?.spo_valor ?? string.Empty;

            // Mail Texts
            ESPORT.Interfaces.Config.Preferences.CompanyMailSignature = db.mailconfig.FirstOrDefault(e => e.mail_id == (int)E_.MailLayoutTypes.Signature)?.mail_text ?? string.Empty;
            // Each mail text is read by its MailLayoutTypes id in a separate query. A missing row
            // gives an empty string.
            ESPORT.Interfaces.Config.Preferences.CompanyMailUnsubscribe = db.mailconfig.FirstOrDefault(e => e.mail_id == (int)E_.MailLayoutTypes.BlackList)?.mail_text ?? string.Empty;
            ESPORT.Interfaces.Config.Preferences.CompanyMailDisclaimer = db.mailconfig.FirstOrDefault(e => e.mail_id == (int)E_.MailLayoutTypes.Disclaimer)?.mail_text ?? string.Empty;

            // Reads mailconfig id 100 and splits it into text and link. The split only happens
            // when mail_description contains ",Link" and mail_text contains ";;". Text is then the
            // part before the first ";;" and Link is the part after it, up to any second ";;". For
            // example, "Policy;;target" gives Text "Policy" and Link "target", while "a;;b;;c"
            // gives Link "b". Otherwise Text is the whole mail_text and Link is "".
            var cpp = db.mailconfig.AsNoTracking().FirstOrDefault(e => e.mail_id == 100);
            // Each translation is split the same way, but only if the main record qualifies and
            // the translation text itself contains ";;". Otherwise the translation keeps its full
            // text and an empty link. IsLink reflects only the main record. With no row, the
            // result has empty Text and Link, an empty translation list and a default Id.
            ESPORT.Interfaces.Config.Preferences.CompanyPrivacyPolicy =
                cpp != null
                ? new ESPORT.Interfaces.Config.MailConfig { Id = cpp.mail_id
                    , Text = string.IsNullOrEmpty(cpp.mail_description) || !cpp.mail_description.Contains(",Link") || !(cpp.mail_text?.Contains(";;") ?? false)
                    ? cpp.mail_text
                    : cpp.mail_text.Split(new string[] { ";;" }, StringSplitOptions.None)[0]
                    , IsLink = !string.IsNullOrEmpty(cpp.mail_description) && cpp.mail_description.Contains(",Link") && (cpp.mail_text?.Contains(";;") ?? false)
                    , Link = string.IsNullOrEmpty(cpp.mail_description) || !cpp.mail_description.Contains(",Link") || !(cpp.mail_text?.Contains(";;") ?? false)
                    ? ""
                    : cpp.mail_text.Split(new string[] { ";;" }, StringSplitOptions.None)[1]
                    , Translations = cpp.mailconfigtranslations != null ?
                        cpp.mailconfigtranslations.Select( mct => new ESPORT.Interfaces.Config.MailConfigTranslation {
                            LanguageCode = mct.mcf_countryid
                            , Link = string.IsNullOrEmpty(cpp.mail_description) || !cpp.mail_description.Contains(",Link") || !(cpp.mail_text?.Contains(";;") ?? false) || !(mct.mcf_text?.Contains(";;") ?? false)
                            ? ""
                            : mct.mcf_text.Split(new string[] { ";;" }, StringSplitOptions.None)[1]
                            , Text = string.IsNullOrEmpty(cpp.mail_description) || !cpp.mail_description.Contains(",Link") || !(cpp.mail_text?.Contains(";;") ?? false) || !(mct.mcf_text?.Contains(";;") ?? false)
                            ? mct.mcf_text
                            : mct.mcf_text.Split(new string[] { ";;" }, StringSplitOptions.None)[0]
                        }).ToList()
                    : new List<ESPORT.Interfaces.Config.MailConfigTranslation>()
                }
                : new ESPORT.Interfaces.Config.MailConfig { Text = "", Link = "", Translations = new List<ESPORT.Interfaces.Config.MailConfigTranslation>() };

            // The terms and conditions text is read from a fixed mailconfig id, and an empty
            // string is used when the row is missing.
            ESPORT.Interfaces.Config.Preferences.CompanyTermsAndConditions = db.mailconfig.AsNoTracking().FirstOrDefault(e => e.mail_id == 3004)?.mail_text ?? string.Empty;

            // SSO Integration settings
            var sso = db.spointegracoes.AsNoTracking().FirstOrDefault(c => c.int_tipo == 12 && c.int_ativo == true);
            // Only the first active integration row of type 12 is used. When none exists, nothing
            // is assigned, so any earlier SSO, SSOParams and SSOProvider values are kept.
            if (sso != null)
            {
                // Every field of the row is copied into a new Integration object, so later reads
                // do not depend on the database entity.
                ESPORT.Interfaces.Config.Preferences.SSO = new ESPORT.Interfaces.Config.Integration()
                {
                    int_id = sso.int_id,
                    int_tipo = sso.int_tipo,
                    int_ativo = sso.int_ativo,
                    int_configuracao = sso.int_configuracao,
                    int_descricao = sso.int_descricao,
                    int_dtinserted = sso.int_dtinserted,
                    int_dtmodified = sso.int_dtmodified,
                    int_endpoint3 = sso.int_endpoint3,
                    int_endpointGET = sso.int_endpointGET,
                    int_endpointSET = sso.int_endpointSET,
                    int_hash = sso.int_hash,
                    int_opinserted = sso.int_opinserted,
                    int_opmodified = sso.int_opmodified,
                    int_parametros = sso.int_parametros,
                    int_password = sso.int_password,
                    int_seed = sso.int_seed,
                    int_username = sso.int_username
                };

                // InitSSOParams must run before GetSSOProvider because the provider name is read
                // from SSOParams. A duplicate key in int_parametros makes Dictionary.Add throw,
                // and that exception leaves Init uncaught.
                InitSSOParams(logger);

                ESPORT.Interfaces.Config.Preferences.SSOProvider = GetSSOProvider();
            }
        }

        /// <summary>
        /// Holds the name/value pairs parsed from the SSO row's int_parametros. It is static, so it
        /// is shared process-wide. It stays null until InitSSOParams finds a parameter string.
        /// </summary>
        public static Dictionary<string, string> SSOParams { get; set; }

        /// <summary>
        /// Reads an SSO setting converted to T. A blank key, no SSO row, no parsed parameters or an
        /// unexpected exception all return default(T), not fallback. A missing or blank value, or a
        /// failed conversion, returns fallback.
        /// </summary>
        public static T GetSSOParam<T>(string key, T fallback, Action<Exception> logger)
        {
            if (string.IsNullOrWhiteSpace(key)) return default(T);

            if (ESPORT.Interfaces.Config.Preferences.SSO != null)
            {
                try
                {
                    string value = null;

                    // Fills the dictionary on first use. This does not recurse, because
                    // InitSSOParams only calls back here after it has assigned SSOParams.
                    if (SSOParams == null)
                    {
                        InitSSOParams(logger);
                    }

                    if (SSOParams == null)
                    {
                        return default(T);
                    }

                    // Three keys, matched ignoring case, are served from the integration's
                    // endpoint fields rather than from the parameter string.
                    if (string.Compare(key, "IdPMetadata", true) == 0)
                    {
                        value = ESPORT.Interfaces.Config.Preferences.SSO.int_endpointGET;
                    }
                    else if (string.Compare(key, "SingleSignOnDestination", true) == 0)
                    {
                        value = ESPORT.Interfaces.Config.Preferences.SSO.int_endpointSET;
                    }
                    else if (string.Compare(key, "SingleLogoutDestination", true) == 0)
                    {
                        value = ESPORT.Interfaces.Config.Preferences.SSO.int_endpoint3;
                    }
                    else if (!SSOParams.TryGetValue(key, out value) && !SSOParams.TryGetValue(key.ToLower(), out value))
                    {
                        SSOParams.TryGetValue(key.ToUpper(), out value);
                    }

                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        // Conversion uses the TypeDescriptor converter for T with invariant
                        // culture. For example, "10" becomes 10.0 for double?, and "1" becomes 1
                        // for short.
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                        object retVal = null;
                        try
                        {
                            retVal = converter.ConvertFromInvariantString(value);
                        }
                        catch (Exception ex)
                        {
                            logger?.Invoke(ex);
                            return fallback;
                        }
                        return (T)retVal;
                    }

                    return fallback;

                }
                catch (Exception ex)
                {
                    logger?.Invoke(ex);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Splits int_parametros on ';' and each piece on '='. Only pieces with exactly one '=' are
        /// kept, so empty segments and values containing '=' are dropped. It then pushes two
        /// settings into SamlAssertionAlgorithms.
        /// </summary>
        private static void InitSSOParams(Action<Exception> logger)
        {
            if (ESPORT.Interfaces.Config.Preferences.SSO != null)
            {
                var pairs = ESPORT.Interfaces.Config.Preferences.SSO.int_parametros?.Split(';');

                // The Length check never fails for a non-null string, because Split returns at
                // least one element. A null parameter string leaves SSOParams unchanged.
                if (pairs != null && pairs.Length > 0)
                {
                    // A new dictionary replaces any earlier one, so keys added later by
                    // GetSSOProvider are discarded on re-initialisation.
                    SSOParams = new Dictionary<string, string>();

                    foreach (var p in pairs)
                    {
                        var par = p.Split('=');
                        if (par != null && par.Length == 2)
                        {
                            SSOParams.Add(par[0], par[1]);
                        }
                    }

                    try
                    {
                        // A missing NotOrAfter setting falls back to 5. NotOrAfter is left
                        // unchanged only when the lookup returns null, for example when no SSO row
                        // is set.
                        var notOrAfter = GetSSOParam<double?>("NotOrAfter", 5, logger);
                        if (notOrAfter.HasValue)
                        {
                            SamlAssertionAlgorithms.NotOrAfter = notOrAfter.Value;
                        }

                    }
                    catch (Exception ex)
                    {
                        logger?.Invoke(ex);
                    }

                    try
                    {
                        // Any positive short turns the flag on. "1" gives true, and a missing
                        // value gives 0 and therefore false. Each setting has its own try so one
                        // failure does not skip the other.
                        SamlAssertionAlgorithms.IgnoreNotOrAfter = GetSSOParam<short>("IgnoreNotOrAfter", 0, logger) > 0;
                    }
                    catch (Exception ex)
                    {
                        logger?.Invoke(ex);
                    }

                }

            }
        }

        /// <summary>
        /// Gets a SSO Provider instance
        /// </summary>
        private static ISSO GetSSOProvider()
        {
            // The lookup is by exact, case-sensitive key "Provider". When the key is absent,
            // FirstOrDefault returns a default pair whose Value is null.
            var provider = SSOParams?.FirstOrDefault(p => p.Key.Equals("Provider"))
                .Value;

            ISSO retVal = null;

            // The value is compared in upper case, so its case does not matter. Only one provider
            // value is recognised, and any other value returns null.
            if (provider?.ToUpper() == "TECHNOGYM")
            {
                retVal = new Shared.SSO.SSOInterfaces.SSO.SSOTechnogym();
                retVal.Provider = ESPORT.Interfaces.Config.Preferences.SSO.int_descricao;

                // The endpoint and credentials are appended to the shared SSOParams, which the
                // provider then receives. Add throws if the parameter string already defined any
                // of these keys.
                SSOParams.Add("Url", ESPORT.Interfaces.Config.Preferences.SSO.int_endpointGET);
                SSOParams.Add("Username", ESPORT.Interfaces.Config.Preferences.SSO.int_username);
                SSOParams.Add("Password", ESPORT.Interfaces.Config.Preferences.SSO.int_password);
                SSOParams.Add("Hash", ESPORT.Interfaces.Config.Preferences.SSO.int_hash);

                retVal.ProviderParameters = SSOParams;
            }

            return retVal;
        }
        /// <summary>
        /// A null or blank license is rejected without hashing. Otherwise the expected hash is
        /// computed with the same arguments as ComputeLicense and compared with string.Equals,
        /// which is ordinal and case-sensitive. Exceptions from HashLicense are not caught here.
        /// </summary>
        public bool CheckLicense(string countryCode, string vatNo, string productCode, string license)
        {
            if (string.IsNullOrWhiteSpace(license)) return false;
            var hash = galtalor.pt.secure.HashCoder.HashLicense(countryCode, vatNo, productCode, "-", 5, 5);
            return license.Equals(hash);
        }
        /// <summary>
        /// Any exception from HashLicense is swallowed and null is returned, so callers must treat
        /// null as failure.
        /// </summary>
        public string ComputeLicense(string countryCode, string vatNo, string productCode)
        {
            string license = null;
            try
            {
                license = galtalor.pt.secure.HashCoder.HashLicense(countryCode, vatNo, productCode, "-", 5, 5);
            }
            catch { }
            return license;
        }

        /// <summary>
        /// Resolves the product name from the licenciamento row and hashes it as the string
        /// overload does. An unknown licId passes a null product name on to HashLicense. Any
        /// exception still yields null.
        /// </summary>
        public string ComputeLicense(string countryCode, string vatNo, int licId)
        {
            string license = null;
            try
            {
                var productCode = GetLicenseProductName(licId);
                license = galtalor.pt.secure.HashCoder.HashLicense(countryCode, vatNo, productCode, "-", 5, 5);
            }
            catch { }
            return license;
        }

        public string GetLicenseProductName(int id)
        {
            // Returns null when no licenciamento row has the given id.
            return db.licenciamento.AsNoTracking().FirstOrDefault(c => c.lic_id == id)?.lic_nomeproduto;
        }

        public string GetPortalUrl()
        {
            // Reads the link of a fixed licenciamento row, and returns null when that row is
            // absent.
            return this.db.licenciamento.AsNoTracking().FirstOrDefault(e => e.lic_id == 1400)?.lic_link;
        }

    }
}
