using Galtalor.RSA;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security.DataProtection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QRCoder;
using QRCoder.Exceptions;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using ESPORT.BLLv3.Messenger;
using eCom.DataContracts;
using System.Reflection;
using Microsoft.IdentityModel.Tokens;
using System.Runtime.InteropServices;
using Shared.Utils.Extensions;
using System.Web.Mvc;
using System.ServiceModel.Web;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using System.Web;
using Newtonsoft.Json.Serialization;
using ESPORT.BLLv3.RGPD;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Inherits db from BaseManager and uses it for every query and save, except where
    /// GenerateQRCodeIndCard and GenerateQRCodeCompanion receive their own ctx. Public methods
    /// either throw, return null or false, or return an IdentityResult, and the style varies from
    /// method to method.
    /// </summary>
    public class Users : BaseManager
    {
        #region Properties
        /// <summary>
        /// Login-provider key under which both the authenticator key and the recovery codes are
        /// stored in UsersToken, so SetTokenAsync, GetTokenAsync and RemoveTokenAsync must all
        /// receive this same value to find those entries.
        /// </summary>
        private const string AuthenticatorStoreLoginProvider = "[AspNetAuthenticatorStore]";

        private const string AuthenticatorKeyTokenName = "AuthenticatorKey";

        /// <summary>
        /// Shared by NextSecureInt and NewAuthenticatorSecurityStamp, so every PIN, barcode suffix
        /// and authenticator key draws from this one generator.
        /// </summary>
        private static readonly RandomNumberGenerator _rng = RandomNumberGenerator.Create();

        private const string RecoveryCodeTokenName = "RecoveryCodes";

        /// <summary>
        /// The application name is the executing assembly's name, and Generate and Validate both
        /// build protectors from this instance, so a token can only be unprotected by code that
        /// uses the same name and purpose.
        /// </summary>
        private static readonly DpapiDataProtectionProvider DataProtectionProvider = new DpapiDataProtectionProvider(Assembly.GetExecutingAssembly().GetName().Name);

        /// <summary>
        /// Public, static and writable, so a change here alters the expiry check in Validate for
        /// every caller at once; the default gives tokens one day.
        /// </summary>
        public static TimeSpan TokenLifespan = TimeSpan.FromDays(1);

        #endregion

        #region Publics

        /// <summary>
        /// Returns a list even though it filters by a single ind_id. A null indId raises a
        /// WebFaultException with ExpectationFailed, and the message text is localised by
        /// input.Language.
        /// </summary>
        public IEnumerable<User> GetUsers(Guid? indId, Contracts.GeneralInputParameters input)
        {
            if (!indId.HasValue)
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            // Cards and the photo are loaded eagerly here, but the postal-code description is
            // fetched by a separate query inside the loop, once for each individual.
            var data = db.spoindividuos.AsNoTracking().Include(nameof(spoindividuos.spocartoes)).Include(nameof(spoindividuos.spoindfotos)).Where(p => p.ind_id == indId).ToList();

            var users = new List<Contracts.User>();

            foreach (var item in data)
            {
                // Takes the first active card whose type is "U" or "P". When no card matches, the
                // UserCard below is still built, with every field null.
                var card = item.spocartoes.FirstOrDefault(p => (p.car_tipo == "U" || p.car_tipo == "P") && p.car_status == true);

                var zipCode = db.spocodpostal.AsNoTracking().FirstOrDefault(p => p.cp_codigo == item.ind_codpostal);

                string qrCodeCard = null;
                string qrCodeCardC = null;

                if (card != null)
                {
                    var qrCode = new QRGenerator();
                    // The QR code encodes the barcode when it is not blank and falls back to
                    // car_chave otherwise. The companion QR is only produced when car_acompanhante
                    // has text.
                    qrCodeCard = qrCode.QRCodeBase64(string.IsNullOrWhiteSpace(card.car_codbarras) ? card.car_chave : card.car_codbarras);

                    if (!string.IsNullOrWhiteSpace(card.car_acompanhante))
                    {
                        qrCodeCardC = qrCode.QRCodeBase64(card.car_acompanhante);
                    }
                }

                // A null name becomes "", which yields a one-element array. For example, "Ana
                // Maria Silva" becomes "Ana Silva", while "Ana" stays "Ana".
                var arrName = (item.ind_nome ?? "").Split(' ');

                var firstAndLastName = arrName.Length > 1 ? (arrName[0] + " " + arrName[arrName.Length - 1]) : arrName[0];

                users.Add(new Contracts.User
                {
                    Id = item.ind_id,
                    Name = item.ind_nome,
                    IsFamilyHead = item.spoacordofamiliar?.Any() == true ? true : item.spoacordofamiliar1?.Any() == true ? false : (bool?)null,
                    FirstAndLastName = firstAndLastName,
                    DateOfBirth = item.ind_dtnasc,
                    Address = item.ind_morada1,
                    ZipCode = item.ind_codpostal + " " + zipCode?.cp_descricao,
                    Email = item.ind_email,
                    PhoneNumber = item.ind_telemovel1,
                    Since = item.ind_dtinsert,
                    Country = item.ind_pais,
                    VAT = item.ind_ncont,
                    IBAN = item.ind_nib,
                    Gender = item.ind_sexo,
                    SegId = item.ind_segid,
                    CenterId = item.ind_cenidinsc,
                    CenterTitle = item.spocentros.cen_descricao,
                    UlSaldo = item.ind_ulsaldo,
                    Card = new UserCard
                    {
                        Id = card?.car_numero,
                        Barcode = card?.car_codbarras,
                        BarcodeCompanion = card?.car_acompanhante,
                        Key = card?.car_chave,
                        Letter = card?.car_visstr,
                        Number = card?.car_visnum,
                        Type = card?.car_tipo,
                        Image = qrCodeCard,
                        ImageCompanion = qrCodeCardC
                    },
                    Image = new Contracts.UserPhoto
                    {
                        Id = item.spoindfotos?.ifo_id,
                        Image = Shared.Utils.Utilities.FileUtilities.ToBase64(item.spoindfotos?.ifo_foto)
                    }
                });
            }

            return users;
        }

        /// <summary>
        /// Returns null when indId is null or when no individual matches. Unlike GetUsers,
        /// FirstAndLastName here comes from ind_nomecartao and CenterId comes from
        /// ind_cenidreceita.
        /// </summary>
        public async Task<User> GetIndividualCustomerAsync(Guid? indId)
        {
            if (!indId.HasValue)
            {
                return null;
            }

            // The projection runs inside the query, so the photo is fetched as raw bytes and only
            // turned into Base64 after materialization, below.
            var user = await db.spoindividuos.Where(e => e.ind_id == indId).Select(e => new User()
            {
                Id = e.ind_id,
                Name = e.ind_nome,
                Address = e.ind_morada1,
                FirstAndLastName = e.ind_nomecartao,
                ZipCode = e.ind_codpostal,
                PhoneNumber = e.ind_telemovel1,
                Gender = e.ind_sexo,
                SegId = e.ind_segid,
                SegmentDescription = e.sposegmentos != null ? e.sposegmentos.seg_descricao : null,
                Email = e.ind_email,
                Country = e.ind_pais,
                IBAN = e.ind_nib,
                VAT = e.ind_ncont,
                DateOfBirth = e.ind_dtnasc,
                CenterId = e.ind_cenidreceita,
                UlSaldo = e.ind_ulsaldo,
                PartnerLetter = e.ind_sociol,
                PartnerNumber = e.ind_socion,
                State = e.ind_estado,
                Image = new Contracts.UserPhoto
                {
                    Id = e.spoindfotos != null ? (Guid?)e.spoindfotos.ifo_id : null,
                    Bytes = e.spoindfotos != null ? e.spoindfotos.ifo_foto : null
                }
            }).FirstOrDefaultAsync();

            if (user?.Image?.Bytes != null)
            {
                user.Image.Image = FileUtilities.ToBase64(user.Image.Bytes);
            }
            if (user != null)
            {
                // Takes the individual's first card of any type or status, and fills only its
                // number, letter and visible number.
                user.Card = await db.spocartoes.Where(e => e.car_indid == indId).Select(e => new UserCard()
                {
                    Id = e.car_numero,
                    Letter = e.car_visstr,
                    Number = e.car_visnum,
                }).FirstOrDefaultAsync();
            }
            return user;
        }

        /// <summary>
        /// indId is the key used to look up an existing prospect. When none exists, a new prospect
        /// is created with a fresh Guid, and that Guid is what the result returns. The visitor and
        /// visit limits are counted against input.VisitorParent.
        /// </summary>
        public Contracts.User SetUserVisitor(Guid? indId, Contracts.User input)
        {
            if (!indId.HasValue)
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.AIndicacaoDoIdEObrigatoria, "PT"), HttpStatusCode.ExpectationFailed);

            // Both limits are read from spoconf. A missing row falls back to "999999", and any
            // value of 999999 or more switches that check off. A value that is not numeric makes
            // Convert.ToInt32 throw FormatException.
            int maxVisitors = Convert.ToInt32((db.spoconf.FirstOrDefault(p => p.spo_id == 3170)?.spo_valor ?? "999999"));
            int maxVisits = Convert.ToInt32((db.spoconf.FirstOrDefault(p => p.spo_id == 3171)?.spo_valor ?? "999999"));
            var result = new User();
            var newProspect = false;

            var prospect = db.spoprospectind.Find(indId);
            if (prospect == null)
            {
                newProspect = true;
                if (maxVisitors < 999999)
                {
                    // Verify how many prospcts the individual has
                    var visitors = db.spomovvisitas.Where(p => p.vis_indid == input.VisitorParent && p.vis_status != true).Select(p => p.vis_prpid).Distinct().Count();
                    if (visitors + 1 > maxVisitors)
                    {
                        throw new Exception("Numero de visitantes excedido");
                    }
                }
                prospect = new spoprospectind
                {
                    prp_id = Guid.NewGuid(),
                    prp_nome = input.Name,
                    prp_ncont = input.VAT,
                    prp_dtnasc = input.DateOfBirth,
                    prp_telemovel1 = input.PhoneNumber,
                    prp_sexo = input.Gender
                };

                db.spoprospectind.Add(prospect);
            }

            // verify number of visits
            if (maxVisits < 999999)
            {
                // The visit limit applies to both new and existing prospects, and it counts every
                // visit this parent has with this prospect, whatever its status.
                int visits = db.spomovvisitas.Where(p => p.vis_indid == input.VisitorParent && p.vis_prpid == prospect.prp_id).Count();
                if (visits + 1 > maxVisits)
                {
                    throw new Exception("Numero de visitas excedido");
                }
            }

            db.spomovvisitas.Add(new spomovvisitas
            {
                vis_data = DateTime.Now,
                vis_dtinsert = DateTime.Now,
                vis_dtmodified = DateTime.Now,
                vis_indid = input.VisitorParent ?? Guid.Empty,
                vis_opinsert = new Guid(input.UserId ?? Guid.Empty.ToString()),
                vis_opmodified = new Guid(input.UserId ?? Guid.Empty.ToString()),
                vis_status = false,
                vis_prpid = prospect.prp_id,
                vis_scaidentity = input.VisitorPlugin

            });

            // A single save inserts the new prospect, when there is one, together with the visit,
            // because both were added before this call.
            db.SaveChanges();

            if (prospect != null)
            {
                result.NewProspect = newProspect;
                result.Id = prospect.prp_id;
            }

            return result;
        }

        /// <summary>
        /// Only visits with vis_status true are counted. They are grouped by prospect, so
        /// NumberOfRecords holds that prospect's count of such visits.
        /// </summary>
        public IEnumerable<Contracts.User> GetUserVisitors(Guid? indId, Contracts.GeneralInputParameters input)
        {
            if (!indId.HasValue)
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var result = new List<Contracts.User>();

            var visitorsQuery = db.spomovvisitas.AsNoTracking().Where(p => p.vis_indid == indId && p.vis_status == true)
                .GroupBy(p => p.vis_prpid)
                .Select(p => new { Id = p.Key, NumberOfVisits = p.Count() })
                .ToList();

            foreach (var visitor in visitorsQuery)
            {
                // Prospects that no longer exist are skipped, and only those with prp_anonimo
                // equal to 0 are returned.
                var user = db.spoprospectind.Find(visitor.Id);
                if (user == null)
                    continue;

                if (user.prp_anonimo == 0)
                {
                    result.Add(new Contracts.User
                    {
                        Id = user.prp_id,
                        Name = user.prp_nome,
                        Gender = user.prp_sexo,
                        VAT = user.prp_ncont,
                        DateOfBirth = user.prp_dtnasc,
                        PhoneNumber = user.prp_telemovel1,
                        NumberOfRecords = visitor.NumberOfVisits
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Looks at the individual's detail rows from the last two months whose emission file type
        /// is ENV_COB or REC_COB. It returns true only when the one with the highest sdd_nemissao
        /// is ENV_COB, and false when no such row exists.
        /// </summary>
        public bool GetUserSDDInCourse(Guid? indId, Contracts.GeneralInputParameters input)
        {
            if (!indId.HasValue)
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            var date = DateTime.Now.AddMonths(-2);

            return db.spoSDDEmissoesDetalhes.Where(p => p.sed_indid == indId && p.spoSDDEmissoes.sdd_data > date
            && (p.spoSDDEmissoes.sdd_tipoficheiro.Equals("ENV_COB") || p.spoSDDEmissoes.sdd_tipoficheiro.Equals("REC_COB")))
                .OrderByDescending(p => p.spoSDDEmissoes.sdd_nemissao)
                .FirstOrDefault()?.spoSDDEmissoes.sdd_tipoficheiro.Equals("ENV_COB") ?? false;
        }

        /// <summary>
        /// Selects individuals whose ind_anonimo is null or 0 and who have the collaborator flag or
        /// the user flag set. This query has no AsNoTracking, so the loaded entities are tracked.
        /// </summary>
        public IEnumerable<Contracts.User> GetCollaborators(Contracts.GeneralInputParameters input)
        {
            var individuos = db.spoindividuos.Include(nameof(spoindividuos.spocartoes)).Include(nameof(spoindividuos.spoindfotos))
                .Where(u => (u.ind_anonimo == null || u.ind_anonimo == 0) && (u.ind_colaborador == true || u.ind_user == true)).ToList();

            var users = new List<Contracts.User>();

            foreach (var item in individuos)
            {
                var card = item.spocartoes.FirstOrDefault(p => (p.car_tipo == "U" || p.car_tipo == "P") && p.car_status == true);

                var zipCode = db.spocodpostal.FirstOrDefault(p => p.cp_codigo == item.ind_codpostal);

                string qrCodeCard = null;
                string qrCodeCardC = null;

                if (card != null)
                {
                    var qrCode = new QRGenerator();
                    qrCodeCard = qrCode.QRCodeBase64(string.IsNullOrWhiteSpace(card.car_codbarras) ? card.car_chave : card.car_codbarras);

                    if (!string.IsNullOrWhiteSpace(card.car_acompanhante))
                    {
                        qrCodeCardC = qrCode.QRCodeBase64(card.car_acompanhante);
                    }
                }

                var arrName = (item.ind_nome ?? "").Split(' ');

                var firstAndLastName = arrName.Length > 1 ? (arrName[0] + " " + arrName[arrName.Length - 1]) : arrName[0];

                // The first active spoindusers row that has a profile supplies Profile, and its
                // presence alone sets HasIndUser.
                var indInternalUser = db.spoindusers.FirstOrDefault(p => p.inu_indid == item.ind_id && p.inu_status == true && p.spoperfis != null);

                users.Add(new Contracts.User
                {
                    Id = item.ind_id,
                    Name = item.ind_nome,
                    FirstAndLastName = firstAndLastName,
                    DateOfBirth = item.ind_dtnasc,
                    Address = item.ind_morada1,
                    ZipCode = item.ind_codpostal + " " + zipCode?.cp_descricao,
                    Email = item.ind_email,
                    PhoneNumber = item.ind_telemovel1,
                    Profile = indInternalUser != null ? indInternalUser.spoperfis?.prf_nome : null,
                    HasIndUser = indInternalUser != null,
                    Since = item.ind_dtinsert,
                    Card = new UserCard
                    {
                        Id = card?.car_numero,
                        Barcode = card?.car_codbarras,
                        BarcodeCompanion = card?.car_acompanhante,
                        Key = card?.car_chave,
                        Letter = card?.car_visstr,
                        Number = card?.car_visnum,
                        Type = card?.car_tipo,
                        Image = qrCodeCard,
                        ImageCompanion = qrCodeCardC
                    },
                    Image = new Contracts.UserPhoto
                    {
                        Id = item.spoindfotos?.ifo_id,
                        Image = Shared.Utils.Utilities.FileUtilities.ToBase64(item.spoindfotos?.ifo_foto)
                    }
                });
            }

            return users;
        }

        /// <summary>
        /// Reads the sposaft row with saft_id 2 and returns its saft_indid. That row must exist,
        /// because user is dereferenced without a null check.
        /// </summary>
        public Guid FirstUserId()
        {
            var user = db.sposaft.FirstOrDefault(c => c.saft_id == 2);

            return user.saft_indid;
        }

        public async Task<Guid> FirstUserIdAsync()
        {
            var user = await db.sposaft.FirstOrDefaultAsync(c => c.saft_id == 2);

            return user.saft_indid;
        }

        /// <summary>
        /// Returns null when no login user is linked to the individual.
        /// </summary>
        public async Task<DataModel.Users> FirstUserAsync(Guid id)
        {
            return await db.Users.FirstOrDefaultAsync(e => e.IndId == id);
        }

        /// <summary>
        /// When ctx is null it is replaced by db, and because it is passed by ref the caller's
        /// variable then also points at db. Only a card of type "U" is considered. The method
        /// returns false when there is no such card and true after saving.
        /// </summary>
        public bool GenerateQRCodeIndCard(ref ESPORT.DataModel.ESDataModel ctx, Guid indId, int size, bool acompanhante)
        {
            bool result = false;
            spocartoes car = null;

            // Using parameter context
            if (ctx == null)
            {
                ctx = db;
            }

            try
            {
                car = ctx.spocartoes.FirstOrDefault(e => e.car_indid == indId && e.car_tipo == "U");
            }
            catch (Exception)
            {
                throw;
            }

            if (car != null)
            {
                if (string.IsNullOrWhiteSpace(car.car_codbarras))
                {
                    // A blank barcode is built from the visible number followed by random digits
                    // until it is size characters long. For example, visnum 1234 with size 10
                    // gives "1234" plus 6 random digits. If size is smaller than the number of
                    // digits, Enumerable.Repeat throws.
                    car.car_codbarras = (car.car_visnum).ToString() + new string(Enumerable.Repeat(chars, size - car.car_visnum.ToString().Length)
                      .Select(s => s[NextSecureInt(s.Length)]).ToArray());
                }

                if (string.IsNullOrWhiteSpace(car.car_acompanhante))
                {
                    // A companion code that is already set is kept. A blank one gets a new code
                    // only when acompanhante is true, and otherwise it stays null.
                    car.car_acompanhante = acompanhante ? (car.car_visnum).ToString() + new string(Enumerable.Repeat(chars, size - car.car_visnum.ToString().Length)
                      .Select(s => s[NextSecureInt(s.Length)]).ToArray()) : null;
                }

                var qrCode = new QRGenerator();
                string qrCodeCardResult = qrCode.QRCodeBase64(car.car_codbarras);
                string qrCodeCardAccResult = qrCode.QRCodeBase64(car.car_acompanhante);

                try
                {
                    // spocartoes_ext is keyed by the card number as text and is created when
                    // missing. The single SaveChanges stores the card's new codes and the QR
                    // images together.
                    var carExt = ctx.spocartoes_ext.FirstOrDefault(e => e.carx_carnumero == car.car_numero.ToString());
                    if (carExt == null)
                    {
                        carExt = new spocartoes_ext()
                        {
                            carx_carnumero = car.car_numero.ToString()
                        };
                        ctx.spocartoes_ext.Add(carExt);
                    }
                    carExt.carx_carcodbarras64 = qrCodeCardResult;
                    carExt.carx_caracompanhante64 = qrCodeCardAccResult;
                    ctx.SaveChanges();
                }
                catch (Exception)
                {
                    throw;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Always overwrites the companion code of the "U" card, even when one exists, using the
        /// same visible-number-plus-random-digits rule. It updates the existing spocartoes_ext row
        /// and does not create one.
        /// </summary>
        public bool GenerateQRCodeCompanion(ref ESPORT.DataModel.ESDataModel ctx, Guid indId, int size)
        {
            bool result = false;
            spocartoes car = null;

            // Using parameter context
            if (ctx == null)
            {
                ctx = db;
            }

            try
            {
                car = ctx.spocartoes.FirstOrDefault(e => e.car_indid == indId && e.car_tipo == "U");
            }
            catch (Exception)
            {
                throw;
            }

            if (car != null)
            {
                car.car_acompanhante = (car.car_visnum).ToString() + new string(Enumerable.Repeat(chars, size - car.car_visnum.ToString().Length)
                  .Select(s => s[NextSecureInt(s.Length)]).ToArray());

                string qrCodeCardAccResult = new QRGenerator().QRCodeBase64(car.car_acompanhante);

                try
                {
                    var carExt = ctx.spocartoes_ext.FirstOrDefault(e => e.carx_carnumero == car.car_numero.ToString());
                    carExt.carx_caracompanhante64 = qrCodeCardAccResult;
                    ctx.SaveChanges();
                }
                catch (Exception)
                {
                    throw;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Pads the prefix with random digits up to size. For example, prefix 42 with size 6 gives
        /// "42" plus 4 digits. A prefix longer than size is returned unchanged, and one of exactly
        /// size length gets an empty suffix.
        /// </summary>
        public static string GenerateFullCode(int prefix, int size)
        {
            if (prefix.ToString().Length > size)
            {
                return prefix.ToString();
            }
            return prefix.ToString() + GenerateSuffixCode(size - prefix.ToString().Length);
        }

        /// <summary>
        /// Each character is one of the ten digits in chars, picked by NextSecureInt(10). A size of
        /// 0 gives "", and a negative size makes Enumerable.Repeat throw.
        /// </summary>
        public static string GenerateSuffixCode(int size)
        {
            return new string(Enumerable.Repeat(chars, size)
                       .Select(s => s[NextSecureInt(s.Length)]).ToArray());
        }

        private const string chars = "0123456789";

        /// <summary>
        /// Writes the number to both the login user and the linked individual's ind_telemovel1, and
        /// renews the security stamp so that tokens made with the old stamp stop validating.
        /// </summary>
        public async Task<IdentityResult> SetPhoneNumberAsync(string indId, string userId, string phoneNumber)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                user.PhoneNumber = phoneNumber;
                user.SecurityStamp = NewSecurityStamp();

                if (user.spoindividuos != null)
                {
                    user.spoindividuos.ind_telemovel1 = phoneNumber;
                }
                await db.SaveChangesAsync();
                result = true;
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            else
            {
                return IdentityResult.Success;
            }
        }

        /// <summary>
        /// When the old password does not verify, nothing is saved and the method returns Failed
        /// with a null error text. The user-not-found message is only set when there is no user.
        /// </summary>
        public async Task<IdentityResult> UpdatePasswordAsync(string indId, string userId, string oldPassword, string newPassword)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);

            if (user != null)
            {
                // A successful change also renews the stamp and records LastPasswordChangedDate in
                // UTC, and all of this is saved in one call.
                if (CryptoHelper.VerifyHashedPassword(user.PasswordHash, oldPassword))
                {
                    user.PasswordHash = CryptoHelper.HashPassword(newPassword);
                    user.SecurityStamp = NewSecurityStamp();
                    user.LastPasswordChangedDate = DateTime.UtcNow;

                    await db.SaveChangesAsync();
                    result = true;
                }
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// The protected token is Base64, which may contain '+', '/' and '='. It is wrapped again
        /// in Base64Url so it survives inside a link. ConfirmChangeEmailAsync undoes the outer
        /// layer before validating. If no user is found, the result is null. The new address is part
        /// of the token's purpose, so the token confirms that address only.
        /// </summary>
        public async Task<string> GenerateChangeEmailTokenAsync(string indId, string userId, string email)
        {
            string code = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                // The purpose string is the fixed prefix joined to the new address, so
                // ConfirmChangeEmailAsync must rebuild the same string to validate the token.
                code = Generate("ChangeEmailToken" + email, user);

                code = Base64UrlEncoder.Encode(Encoding.UTF8.GetBytes(code));
            }
            return code;
        }

        /// <summary>
        /// Returns null when the user is not found. Duplicate codes are dropped, so the list can be
        /// shorter than number. A negative number makes the List constructor throw.
        /// </summary>
        public async Task<IEnumerable<string>> GenerateNewTwoFactorRecoveryCodesAsync(string indId, string userId, int number)
        {
            IEnumerable<string> codes = null;

            var user = await FindUserAsync(indId, userId);

            if (user != null)
            {
                var newCodes = new List<string>(number);

                for (var i = 0; i < number; i++)
                {
                    newCodes.Add(CreateTwoFactorRecoveryCode());
                }

                codes = newCodes.Distinct().ToList();

                // The distinct codes replace any earlier set in full, because SetTokenAsync
                // overwrites the single stored value.
                await ReplaceCodesAsync(user, newCodes.Distinct());
            }

            return codes;
        }

        private async Task ReplaceCodesAsync(DataModel.Users user, IEnumerable<string> recoveryCodes)
        {
            // Stored as one semicolon-joined string, which CountRecoveryCodesAsync splits again.
            // An empty list is stored as "" and counts as 0.
            var mergedCodes = string.Join(";", recoveryCodes);

            await SetTokenAsync(user, AuthenticatorStoreLoginProvider, RecoveryCodeTokenName, mergedCodes);

            await db.SaveChangesAsync();
        }

        protected virtual string CreateTwoFactorRecoveryCode()
        {
            // Takes the first 11 characters of the Guid's default text: eight hex digits, a
            // hyphen, and two more hex digits.
            return Guid.NewGuid().ToString().Substring(0, 11);
        }

        /// <summary>
        /// Sends the ChangeEmail template with #URL# replaced by callbackUrl. An invalid address or
        /// a send that reports false returns Failed with a null error text, and any exception from
        /// the helper is wrapped and rethrown.
        /// </summary>
        public async Task<IdentityResult> SendEmailTokenAsync(string indId, string userId, string email, string cultureName, string callbackUrl)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                var d = new Dictionary<string, string>
                {
                    { "#URL#", callbackUrl }
                };

                if (StringUtilities.IsValidEmail(email))
                {
                    using (var helper = new MessageHelper())
                    {
                        try
                        {
                            result = await helper.ComposeSendIndEmailMessageAsync((int)ESPORT.Enums.EmailMessage.ChangeEmail, user.IndId.Value, cultureName, email, d);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ComposeSendIndEmailMessageAsync. Exception:", ex);
                        }
                    }
                }
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (result)
            {
                return IdentityResult.Success;
            }
            else
            {
                return IdentityResult.Failed(new string[] { error });
            }
        }

        /// <summary>
        /// Same flow as SendEmailTokenAsync and the same ChangeEmail template, but the placeholder
        /// filled is #CODE#.
        /// </summary>
        public async Task<IdentityResult> SendEmailCodeAsync(string indId, string userId, string email, string cultureName, string code)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                var d = new Dictionary<string, string>
                {
                    { "#CODE#", code }
                };

                if (StringUtilities.IsValidEmail(email))
                {
                    using (var helper = new MessageHelper())
                    {
                        try
                        {
                            result = await helper.ComposeSendIndEmailMessageAsync((int)ESPORT.Enums.EmailMessage.ChangeEmail, user.IndId.Value, cultureName, email, d);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("ComposeSendIndEmailMessageAsync. Exception:", ex);
                        }
                    }
                }
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (result)
            {
                return IdentityResult.Success;
            }
            else
            {
                return IdentityResult.Failed(new string[] { error });
            }
        }

        public async Task<IdentityResult> ConfirmChangeEmailAsync(string indId, string userId, string email, string code)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                // Removes the Base64Url layer added by GenerateChangeEmailTokenAsync, leaving the
                // plain Base64 string that Validate expects.
                code = Base64UrlEncoder.Decode(code);

                // Validation fails if the address differs from the one used when the token was
                // generated, because the address is part of the purpose.
                if (Validate("ChangeEmailToken" + email, code, user))
                {
                    user.Email = email;
                    user.UserName = email;
                    // Renewing the stamp makes this token, and any other token generated with the
                    // old stamp, fail Validate from now on.
                    user.SecurityStamp = NewSecurityStamp();

                    if (user.spoindividuos != null)
                    {
                        user.spoindividuos.ind_email = email;
                    }

                    await db.SaveChangesAsync();
                    result = true;
                }
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Changes only UserName. The individual's e-mail is left untouched.
        /// </summary>
        public async Task<IdentityResult> SetUserNameAsync(string indId, string userId, string email)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                user.UserName = email;
                user.SecurityStamp = NewSecurityStamp();

                await db.SaveChangesAsync();
                result = true;
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Unlike the IdentityResult methods, this throws KeyNotFoundException when the user is
        /// missing. It returns null when no key has been stored.
        /// </summary>
        public virtual async Task<string> GetAuthenticatorKeyAsync(string indId, string userId)
        {
            var user = await FindUserAsync(indId, userId);
            if (user == null)
            {
                throw new KeyNotFoundException("Utilizador não encontrado. indId " + indId + ", userId " + userId);
            }

            return await GetTokenAsync(user, AuthenticatorStoreLoginProvider, AuthenticatorKeyTokenName);
        }

        /// <summary>
        /// Looks the user up by userId alone. It returns 0 when no codes are stored, and empty
        /// segments are not counted.
        /// </summary>
        public virtual async Task<int> CountRecoveryCodesAsync(string userId)
        {
            var user = await db.Users.FindAsync(userId);
            if (user == null)
            {
                throw new KeyNotFoundException("Utilizador não encontrado. userId " + userId);
            }

            var mergedCodes = await GetTokenAsync(user, AuthenticatorStoreLoginProvider, RecoveryCodeTokenName);
            if (mergedCodes == null)
            {
                return 0;
            }

            return mergedCodes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        /// <summary>
        /// The new key replaces any earlier one, and the stamp is renewed. Both changes are only
        /// made in memory until the SaveChangesAsync that follows.
        /// </summary>
        public async Task<IdentityResult> ResetAuthenticatorKeyAsync(string indId, string userId)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                var key = GenerateNewAuthenticatorKey();
                await SetTokenAsync(user, AuthenticatorStoreLoginProvider, AuthenticatorKeyTokenName, key);
                await UpdateSecurityStampInternalAsync(user);

                await db.SaveChangesAsync();

                result = true;
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Sets the flag and renews the stamp, then saves both together.
        /// </summary>
        public async Task<IdentityResult> SetTwoFactorEnabledAsync(string indId, string userId, string provider, bool enable)
        {
            var result = false;
            string error = null;

            var user = await FindUserAsync(indId, userId);

            if (user != null)
            {
                user.TwoFactorEnabled = enable;
                await UpdateSecurityStampInternalAsync(user);

                await db.SaveChangesAsync();

                result = true;
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Sends nothing and returns false unless the phone is not blank, its last 9 characters
        /// pass IsValidPhone, and indId parses as a Guid. The token goes into #CODIGO_ACESSO#, and
        /// the parsed id is passed twice along with the time arguments.
        /// </summary>
        public async Task<bool> SendAuthTokenAsync(string indId, string phoneNumber, string cultureName, string token)
        {
            var result = false;

            Guid indIdAux;

            if (!string.IsNullOrWhiteSpace(phoneNumber) && StringUtilities.IsValidPhone(StringUtilities.GetLast(phoneNumber, 9)) && System.Guid.TryParse(indId, out indIdAux))
            {
                var d = new Dictionary<string, string>();
                d.Add("#CODIGO_ACESSO#", token);

                using (var helper = new MessageHelper())
                {
                    try
                    {
                        result = await helper.ComposeSendSMSMessageAsync((int)ESPORT.Enums.SMSMessage.AuthenticationSMS, indIdAux, indIdAux, cultureName, phoneNumber, d, 0, DateTime.Now, DateTime.Now.AddMinutes(5), "00:01", "23:59");
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error sending SMS", ex);
                    }
                }
            }
            return result;
        }

        public async Task<IdentityResult> UpdateSecurityStampAsync(string indId, string userId)
        {
            var result = false;
            string error = null;
            var user = await FindUserAsync(indId, userId);
            if (user != null)
            {
                await UpdateSecurityStampInternalAsync(user);
                await db.SaveChangesAsync();
                result = true;
            }
            else
            {
                error = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.UtilizadorNaoEncontrado, LanguageTypes.PT.ToString());
            }

            if (!result)
            {
                return IdentityResult.Failed(new string[] { error });
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// A missing user surfaces as the KeyNotFoundException from GetAuthenticatorKeyAsync. A
        /// missing key or a token that is not numeric returns Failed with no errors.
        /// </summary>
        public async Task<IdentityResult> ValidateAuthenticatorTokenAsync(string indId, string userId, string token)
        {
            string key = await GetAuthenticatorKeyAsync(indId, userId);

            int code;

            if (key == null || !int.TryParse(token, out code))
            {
                return IdentityResult.Failed();
            }

            // The stored key is Base32-decoded and used as the HMAC-SHA1 key for the time-based
            // codes.
            using (var hmac = new HMACSHA1(Base32.FromBase32(key)))
            {
                // Steps are 30 seconds long, and codes from two steps before to two steps after
                // are accepted. For example, Unix time 1000 gives step 33, so steps 31 to 35 are
                // tried.
                var unixTimestamp = Convert.ToInt64(Math.Round((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds));
                var timestep = Convert.ToInt64(unixTimestamp / 30);
                for (int i = -2; i <= 2; i++)
                {
                    var expectedCode = AuthenticationService.ComputeTotp(hmac, ((ulong)timestep + (ulong)i), modifier: null);
                    if (expectedCode == code)
                    {
                        return IdentityResult.Success;
                    }
                }

                return IdentityResult.Failed();
            }
        }

        /// <summary>
        /// userId takes precedence. When it is a valid Guid string, only that lookup is used, indId
        /// is ignored and the result may be null. indId is only used when userId is not valid.
        /// </summary>
        public async Task<DataModel.Users> FindUserAsync(string indId, string userId)
        {
            DataModel.Users user = null;
            if (IsValidId(userId))
            {
                user = await db.Users.FindAsync(userId);
            }
            else
            {
                if (IsValidId(indId))
                {
                    user = await FindUserByIndIdAsync(indId);
                }
            }

            return user;
        }

        /// <summary>
        /// Payload order is UTC creation time, user id, purpose, then stamp, and Validate reads the
        /// fields in exactly this order. A null purpose or stamp is written as "".
        /// </summary>
        public string Generate(string purpose, DataModel.Users user)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var ms = new MemoryStream();

            using (var writer = ms.CreateWriter())
            {
                writer.Write(DateTimeOffset.UtcNow);
                writer.Write(Convert.ToString(user.Id, CultureInfo.InvariantCulture));
                writer.Write(purpose ?? "");
                writer.Write(user.SecurityStamp ?? "");
            }

            // The same purpose is used to create the protector and is also stored inside the
            // payload, so Validate checks it twice.
            return Convert.ToBase64String(DataProtectionProvider.Create(purpose).Protect(ms.ToArray()));
        }

        /// <summary>
        /// Every failure, including bad Base64, a failed unprotect or a truncated payload, ends as
        /// false, because the catch swallows all exceptions.
        /// </summary>
        public bool Validate(string purpose, string token, DataModel.Users user)
        {
            try
            {
                var unprotectedData = DataProtectionProvider.Create(purpose).Unprotect(Convert.FromBase64String(token));
                var ms = new MemoryStream(unprotectedData);

                using (var reader = ms.CreateReader())
                {
                    var creationTime = reader.ReadDateTimeOffset();
                    // Expiry is creation time plus TokenLifespan. With the default of one day, a
                    // token made at 10:00 UTC fails at 10:01 UTC the next day.
                    var expirationTime = creationTime + TokenLifespan;
                    if (expirationTime < DateTimeOffset.UtcNow)
                    {
                        return false;
                    }

                    if (!string.Equals(reader.ReadString(), Convert.ToString(user.Id, CultureInfo.InvariantCulture)))
                    {
                        return false;
                    }

                    var purp = reader.ReadString();
                    if (!string.Equals(purp, purpose))
                    {
                        return false;
                    }

                    var stamp = reader.ReadString();

                    // Any bytes left after the stamp mean the payload was not written by Generate
                    // in this layout, so the token is rejected.
                    if (reader.PeekChar() != -1)
                    {
                        return false;
                    }

                    var securityStamp = user.SecurityStamp;

                    // When the user's stamp is blank, only a token whose stamp was written as ""
                    // matches, because Generate writes a null stamp as "".
                    if (!string.IsNullOrWhiteSpace(securityStamp))
                    {
                        return stamp == securityStamp;
                    }

                    return stamp == "";
                }
            }
            catch
            {
                // Do not leak exception
            }

            return false;
        }

        /// <summary>
        /// Returns null for a blank or non-Guid indId, and also when no login user is linked to
        /// that individual.
        /// </summary>
        public async Task<DataModel.Users> FindUserByIndIdAsync(string indId)
        {
            DataModel.Users result = null;
            if (IsValidId(indId))
            {
                var individ = Guid.Parse(indId);
                result = await db.Users.FirstOrDefaultAsync(e => e.IndId == individ);
            }

            return result;
        }

        /// <summary>
        /// This overload saves at once and returns false when the id is not valid or the user is
        /// missing.
        /// </summary>
        public async Task<bool> UpdateSecurityStampInternalAsync(string userId)
        {
            var result = false;

            if (IsValidId(userId))
            {
                var user = await db.Users.FindAsync(userId);
                if (user != null)
                {
                    user.SecurityStamp = NewSecurityStamp();
                    await db.SaveChangesAsync();
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// This overload only sets a new stamp in memory and does not save, so callers such as
        /// ResetAuthenticatorKeyAsync call SaveChangesAsync afterwards.
        /// </summary>
        public Task UpdateSecurityStampInternalAsync(DataModel.Users user)
        {
            if (user != null)
            {
                user.SecurityStamp = NewSecurityStamp();
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Returns null when no user is found. Field values come from the login user and from its
        /// linked individual, and an individual that is absent leaves those fields null.
        /// </summary>
        public async Task<XmlDocument> GetUserXmlData(string indId, string userId)
        {
            ESPORT.DataModel.Users user = await this.FindUserAsync(indId, userId);

            if (user != null)
            {
                spoindividuos entity = user.spoindividuos;
                var dict = new Dictionary<string, string>
                {
                    { "UserName", user.UserName },
                    { "Email", user.Email },
                    { "Email2",  entity?.ind_email1 },
                    { "PhoneNumber", user.PhoneNumber },
                    { "PhoneNumber2", entity?.ind_telemovel2 },
                    { "Address", entity?.ind_morada1 },
                    { "Address2", entity?.ind_morada2 },
                    { "PostalCode", entity?.ind_codpostal },
                    { "ID", entity?.ind_docnum },
                    { "Occupation", entity?.ind_profissao },
                    { "NIB", entity?.ind_nib },
                    { "TwoFactorEnabled", user.TwoFactorEnabled ? "True" : "False" },
                    { "FullName", entity?.ind_nome },
                    { "Gender", entity?.ind_sexo },
                    { "BirthDate", entity?.ind_dtnasc?.ToString("yyyy-MM-dd") },
                    { "CountryId", entity?.ind_pais },
                    { "VatNumber", entity?.ind_ncont },
                };

                // Xml CreateDocument
                var doc = new XmlDocument();
                // The document has a root element DadosPessoais holding one Utilizador element,
                // with one child element per dictionary key that carries its value as text.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
                XmlNode personalDataNode = doc.CreateElement("DadosPessoais");
                doc.AppendChild(personalDataNode);
                XmlNode userNode = doc.CreateElement("Utilizador");
                personalDataNode.AppendChild(userNode);

                foreach (var item in dict)
                {
                    XmlNode node = doc.CreateElement(item.Key);
                    node.AppendChild(doc.CreateTextNode(item.Value));
                    userNode.AppendChild(node);
                }

                return doc;
            }
            return null;
        }

        /// <summary>
        /// Same fields as GetUserXmlData, but null individual fields are written as "" here.
        /// Returns null when no user is found.
        /// </summary>
        public async Task<string> GetUserJsonData(string indId, string userId)
        {
            ESPORT.DataModel.Users user = await this.FindUserAsync(indId, userId);

            if (user != null)
            {
                spoindividuos entity = user.spoindividuos;
                var dict = new Dictionary<string, string>
                {
                    { "UserName", user.UserName },
                    { "Email", user.Email },
                    { "Email2", entity?.ind_email1 ?? string.Empty },
                    { "PhoneNumber", user.PhoneNumber },
                    { "PhoneNumber2", entity?.ind_telemovel2 ?? string.Empty },
                    { "Address", entity?.ind_morada1 ?? string.Empty },
                    { "Address2", entity?.ind_morada2 ?? string.Empty },
                    { "PostalCode", entity?.ind_codpostal ?? string.Empty },
                    { "ID", entity?.ind_docnum ?? string.Empty },
                    { "Occupation", entity?.ind_profissao ?? string.Empty },
                    { "NIB", entity?.ind_nib ?? string.Empty },
                    { "TwoFactorEnabled", user.TwoFactorEnabled ? "True" : "False" },
                    { "FullName", entity?.ind_nome ?? string.Empty },
                    { "Gender", entity?.ind_sexo ?? string.Empty },
                    { "BirthDate", entity?.ind_dtnasc?.ToString("yyyy-MM-dd") ?? string.Empty },
                    { "CountryId", entity?.ind_pais ?? string.Empty },
                    { "VatNumber", entity?.ind_ncont ?? string.Empty },
                };

                return JsonConvert.SerializeObject(dict, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
            }
            return null;
        }

        #endregion

        #region Internals
        /// <summary>
        /// Virtual, so a subclass can change how keys are made. The default returns 20 random bytes
        /// encoded by Base32.ToBase32.
        /// </summary>
        public virtual string GenerateNewAuthenticatorKey()
        {
            return NewAuthenticatorSecurityStamp();
        }

        private static string NewAuthenticatorSecurityStamp()
        {
            var bytes = new byte[20];
            _rng.GetBytes(bytes);
            return Base32.ToBase32(bytes);
        }

        /// <summary>
        /// Matches on name, provider and user id. An existing entry gets its value overwritten, and
        /// a missing one is added to the collection. Nothing is saved here. SingleOrDefault throws
        /// if two entries match.
        /// </summary>
        public Task SetTokenAsync(DataModel.Users user, string loginProvider, string name, string value)
        {
            var token = user.UsersToken.SingleOrDefault(l => l.Name == name && l.LoginProvider == loginProvider && l.UserId == user.Id);

            if (token != null)
            {
                token.Value = value;
            }
            else
            {
                user.UsersToken.Add(new UsersToken { UserId = user.Id, LoginProvider = loginProvider, Name = name, Value = value });
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Removes the entry from the collection only, so callers must save for the removal to
        /// reach the store.
        /// </summary>
        public Task RemoveTokenAsync(DataModel.Users user, string loginProvider, string name)
        {
            var entry = user.UsersToken.SingleOrDefault(l => l.Name == name && l.LoginProvider == loginProvider && l.UserId == user.Id);
            if (entry != null)
            {
                user.UsersToken.Remove(entry);
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// Yields null when there is no matching entry.
        /// </summary>
        public Task<string> GetTokenAsync(DataModel.Users user, string loginProvider, string name)
        {
            var entry = user.UsersToken.SingleOrDefault(l => l.Name == name && l.LoginProvider == loginProvider && l.UserId == user.Id);
            return Task.FromResult(entry?.Value);
        }

        /// <summary>
        /// indId must be Guid text, or the Guid constructor throws. When exportData is set and an
        /// e-mail is given, the XML export is mailed before anonymizing, so it holds the data as it
        /// was before. The return value reflects only the anonymization step.
        /// </summary>
        public async Task<bool> AnonimizeAsync(string indId, string email, string cultureName, bool exportData)
        {
            bool result = false;

            Guid id = new Guid(indId);

            if (exportData && !string.IsNullOrWhiteSpace(email))
            {
                var xmlData = RGPD.RGPD.ExportXML(db, id);

                var bytes = Encoding.UTF8.GetBytes(xmlData);

                List<ComWebAttachment> attachments = new List<ComWebAttachment>();

                ComWebAttachment attachment = new ComWebAttachment();

                attachment.AttachmentBase64 = Convert.ToBase64String(bytes);
                attachment.MimeType = "text/xml";
                attachment.Name = "Exportacao.xml";

                attachments.Add(attachment);

                using (var helper = new MessageHelper())
                {
                    try
                    {
                        await helper.ComposeSendIndEmailMessageAsync((int)ESPORT.Enums.EmailMessage.AnonymizationIndividual, id, cultureName, email, null, attachments);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ComposeSendIndEmailMessageAsync. Exception:", ex);
                    }
                }
            }

            using (var transaction = db.Database.BeginTransaction())
            {
                try
                {
                    // The stored procedure runs inside an explicit transaction. On failure it is
                    // rolled back and the error is wrapped with the id.
                    db.spo_anonymizeIndividuos(id, id, 2);

                    transaction.Commit();

                    result = true;
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw new Exception("Erro ao anonimizar indivídio " + indId, ex);
                }

                // These audit steps run after the commit and use a separate AuditDataModel, so a
                // failure here does not undo the anonymization.
                await UpdatePersonIdLogRecords(indId, " A N O N I M I Z A D O ");

                using (var audit = new AuditDataModel())
                {
                    // Because this entry is written after UpdatePersonIdLogRecords, it keeps the
                    // original id in PersonID.
                    var log = new DataModel.Log()
                    {
                        Timestamp = DateTime.Now,
                        Level = "2",
                        LoggerName = "1",
                        Category = ESPORT.Interfaces.Enums.AuditCategory.INDIVIDUALS.ToString(),
                        Operation = ESPORT.Interfaces.Enums.AuditOperation.ANONYMIZE.ToString(),
                        OriginalData = $"IND_ID:{indId}",
                        ActualData = $"IND_ID:{indId}",
                        PersonID = indId,
                        Message = "Anonimização de Pessoa",
                    };

                    audit.Logs.Add(log);

                    await audit.SaveChangesAsync();
                }
            }

            return result;
        }

        private async Task<bool> UpdatePersonIdLogRecords(string indId, string newId)
        {
            bool result = false;
            try
            {
                using (var auditDB = new AuditDataModel())
                {
                    // Loads each log row for this person, rewrites its PersonID, and saves them
                    // all in one call.
                    await auditDB.Logs.Where(e => e.PersonID == indId).ForEachAsync(e => e.PersonID = newId);

                    await auditDB.SaveChangesAsync();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar id indivídio no log. IndId " + indId, ex);
            }
            return result;
        }

        /// <summary>
        /// True only for text that is not blank and parses as a Guid.
        /// </summary>
        private static bool IsValidId(string userId)
        {
            if (string.IsNullOrWhiteSpace(userId))
            {
                return false;
            }

            if (Guid.TryParse(userId, out _))
            {
                return true;
            }
            return false;
        }

        private static string NewSecurityStamp()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Builds "Totp:purpose:userId". For example, purpose "Phone" and user "abc" give
        /// "Totp:Phone:abc".
        /// </summary>
        public Task<string> GetUserModifierAsync(string purpose, string userId)
        {
            return Task.FromResult($"{"Totp"}:{purpose}:{userId}");
        }

        /// <summary>
        /// Throws when the user is missing. Otherwise it stores a new six-digit PIN with the UTC
        /// time, saves, and returns the PIN.
        /// </summary>
        public async Task<string> GenerateSecurityCodeAsync(string userId)
        {
            var user = await db.Users.FindAsync(userId);
            if (user == null)
            {
                throw new Exception("User not found.");
            }

            user.SecurityCode = GenerateRandomPIN6();
            user.SecurityCodeTimestamp = DateTime.UtcNow;

            try
            {
                await db.SaveChangesAsync();

                return user.SecurityCode;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<bool> CheckSecurityCodeAsync(string userId, string code, int ttl = 5)
        {
            var user = await db.Users.FindAsync(userId);
            if (user == null)
            {
                throw new Exception("User not found.");
            }

            // The code must not be blank, must equal the stored PIN ignoring case, and the stored
            // time plus ttl minutes must be later than now. For example, a PIN issued at 12:00
            // with ttl 5 passes until 12:05. A null timestamp becomes DateTime.MinValue and always
            // fails.
            return !string.IsNullOrWhiteSpace(code) && string.Equals(user.SecurityCode, code, StringComparison.InvariantCultureIgnoreCase) && user.SecurityCodeTimestamp.GetValueOrDefault().AddMinutes(ttl) > DateTime.UtcNow;
        }

        public string GenerateRandomPIN6()
        {
            // Draws a value from 0 to 999998 and pads it with leading zeros to six digits, so 42
            // becomes "000042".
            return NextSecureInt(999999).ToString("D6");
        }

        public string GenerateRandomPIN8()
        {
            // Draws a value from 0 to 99999998 and pads it to eight digits.
            return NextSecureInt(99999999).ToString("D8");
        }

        private static int NextSecureInt(int maxExclusive)
        {
            var bytes = new byte[4];
            _rng.GetBytes(bytes);
            // Reads four random bytes as an unsigned integer and takes the remainder, so the
            // result lies from 0 to maxExclusive minus 1. maxExclusive must be positive, because 0
            // would divide by zero.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxExclusive);
        }

        /// <summary>
        /// Returns false without sending anything when the e-mail is blank. Otherwise indId must
        /// have a value, and the XML export is sent with the same template that AnonimizeAsync
        /// uses.
        /// </summary>
        public async Task<bool> ExportDataAsync(Guid? indId, string email, string cultureName)
        {
            bool result = false;

            if(!string.IsNullOrWhiteSpace(email))
            {
                var bytes = Encoding.UTF8.GetBytes(RGPD.RGPD.ExportXML(db, indId.Value));

                List<ComWebAttachment> attachments = new List<ComWebAttachment>();

                ComWebAttachment attachment = new ComWebAttachment
                {
                    AttachmentBase64 = Convert.ToBase64String(bytes),
                    MimeType = "text/xml",
                    Name = "Exportacao.xml",
                };

                attachments.Add(attachment);

                using (var helper = new MessageHelper())
                {
                    try
                    {
                        result = await helper.ComposeSendIndEmailMessageAsync((int)ESPORT.Enums.EmailMessage.AnonymizationIndividual, indId.Value, cultureName, email, null, attachments);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("ComposeSendIndEmailMessageAsync. Exception:", ex);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only stamps LastPasswordChangedDate in UTC. The hash and the security stamp are left
        /// unchanged.
        /// </summary>
        public async Task<bool> UpdatePasswordInfoAsync(string userId)
        {
            var result = false;

            var user = await db.Users.FindAsync(userId);

            if (user != null)
            {
                user.LastPasswordChangedDate = DateTime.UtcNow;
                await db.SaveChangesAsync();
                result = true;
            }

            return result;
        }


        #endregion
    }
}
