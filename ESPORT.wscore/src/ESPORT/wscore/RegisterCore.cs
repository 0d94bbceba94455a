/*
 * Registration endpoints that send user creation, lookup, verification and update requests to a
 * ManageUser business object created for each call and disposed at its end. CREATE and FIND choose
 * the business method from an enum in the request. Missing required ids are rejected with a
 * localized HTTP 400 WebFaultException before any business call. SendCode and CheckCode hand off
 * to ManageUser's SendVerificationCode and CheckVerificationCode. The readonly form fields are the
 * only instance data, so nothing is kept between calls.
 */
using ESPORT.BLLv3;
using ESPORT.BLLv3.ManageUser;
using ESPORT.Contracts;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.wscore
{
    public class RegisterCore
    {
        public readonly int formPortal = 50;
        public readonly int formSA = 40;
        public readonly int formFamily = 45;
        public readonly int formEsport = 10;

        /// <summary>
        /// Retorna o formulário de registo.
        /// </summary>
        public RegisterForm READ(RegisterForm request)
        {
            RegisterForm ret = null;
            using (ManageUser bll = new ManageUser())
            {
                ret = bll.GetRegisterForm(request);
            }
            return ret;
        }

        /// <summary>
        /// Retorna o formulário de registo Dinâmico.
        /// </summary>
        public RegisterForm READDyn(RegisterForm request)
        {
            RegisterForm ret = null;
            using (ManageUser bll = new ManageUser())
            {
                ret = bll.GetDynamicForm(request);
            }
            return ret;
        }

        /// <summary>
        /// Criação de novo utilizador do selsavex.
        /// </summary>
        public RegisterForm CREATE(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            RegisterForm ret = null;
            using (ManageUser bll = new ManageUser())
            {
                // Both new-member variants share CreateNewUser, and any difference between them is
                // left to the business layer.
                if (request.UpdateType == RegisterMember.NewMemberForRegister || request.UpdateType == RegisterMember.NewMemberForRegisterWithoutEmail)
                {
                    ret = bll.CreateNewUser(request, operId, codeLength, logger);
                }
                else if (request.UpdateType == RegisterMember.NoMemberForPartner)
                {
                    // A partner-conversion request must carry an IndId. Without it the caller gets
                    // a 400 whose localized message, in the request's language, names the IndId
                    // parameter.
                    if (request.IndId == null)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { nameof(request.IndId) }), HttpStatusCode.BadRequest);
                    }
                    ret = bll.UpdateFreeUser(request, operId, codeLength, logger);
                }
                else
                {
                    // Every UpdateType not matched above is treated as a prospect update and needs
                    // PrpId. The throw happens inside the using block, so the ManageUser object is
                    // still disposed.
                    if (request.PrpId == null)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { nameof(request.PrpId) }), HttpStatusCode.BadRequest);
                    }
                    ret = bll.UpdateFromProspect(request, operId, codeLength, logger);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Criação de novo utilizador do e-learning.
        /// </summary>
        public RegisterForm CREATEDyn(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            RegisterForm ret = null;
            using (ManageUser bll = new ManageUser())
            {
                // The dynamic variant skips the UpdateType routing and always calls
                // CreateNewUserDyn.
                ret = bll.CreateNewUserDyn(request, operId, codeLength, logger);
            }
            return ret;
        }

        /// <summary>
        /// Criação de nova entidade do selsavex.
        /// </summary>
        public RegisterForm CREATEEnt(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            RegisterForm ret = null;
            using (ManageUser bll = new ManageUser())
            {
                // Entity creation likewise has no routing or parameter checks here.
                ret = bll.CreateNewEntity(request, operId, codeLength, logger);
            }
            return ret;
        }

        /// <summary>
        /// Procura pelo User caso exista.
        /// </summary>
        public AppUser FIND(AppUserParameters request, Guid operId, Guid? indID)
        {
            AppUser ret = null;
            // The null check comes before the using block, so no business object is created for a
            // null request. request?.Language then evaluates to null, which is passed as the
            // language.
            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string>() { "Request: null" }), HttpStatusCode.BadRequest);
            }
            using (ManageUser bll = new ManageUser())
            {
                // Each AppUserSearch value listed here maps to one ManageUser lookup. Any other
                // search value leaves the result null until the indID fallback below.
                if (request.Search == AppUserSearch.VatForMember)
                {
                    ret = bll.GetUserByVAT(request);
                }
                
                else if (request.Search == AppUserSearch.VatForRegister)
                {
                    ret = bll.FindUserByVAT(request);
                }
                else if (request.Search == AppUserSearch.VatOrEmailForRegister)
                {
                    ret = bll.FindUserByEmailOrVAT(request);
                }
                else if (request.Search == AppUserSearch.CardForRegister)
                {
                    ret = bll.FindUserByCard(request);
                }

                else if (request.Search == AppUserSearch.VatForPartnerForRegister)
                {
                    // For partner checks no user data is loaded. A match yields a bare AppUser
                    // whose State is Partner; otherwise the result stays null.
                    if (bll.CheckIfPartner(request.VAT, request.MemberNumber))
                    {
                        ret = new AppUser();
                        ret.State = UserState.Partner;
                    }
                }


                // Fallback: when the chosen search found nothing, or no search branch ran, a
                // supplied indID is tried. With indID null the method returns null.
                if (ret == null && indID != null)
                {
                    ret = bll.FindUserByIndId(request, indID);
                }
            }
            return ret;
        }

        /// <summary>
        /// Envia o código de verificação para o mail ou telemovel do utilizador
        /// </summary>
        public bool SendCode(AppUser appUser, string url, Guid operId, string l, ILogger logger)
        {
            using (ManageUser bll = new ManageUser())
            {
                // The parameter is replaced by the object the business layer returns, and only its
                // Result flag reaches the caller.
                appUser = bll.SendVerificationCode(appUser, url, operId, l, logger);
            }
            return appUser.Result;
        }

        /// <summary>
        /// Checka se o código enviado pelo mail ou telemovel é o correto.
        /// </summary>
        public AppUser CheckCode(AppUserParameters request, Guid operId)
        {
            AppUser ret = null;
            using (ManageUser bll = new ManageUser())
            {
                ret = bll.CheckVerificationCode(request, operId);
            }
            return ret;
        }

        /// <summary>
        /// Update o email e o número cartão ao utilizador.
        /// </summary>
        public bool UPDADE(AppUserParameters request, Guid operId, int codeLength)
        {
            bool ret = false;
            using (ManageUser bll = new ManageUser())
            {
                // This overload updates the individual's email and card number, using codeLength
                // as given by the caller.
                ret = bll.UpdateIndEmailAndCard(request, operId, codeLength);
            }
            return ret;
        }

        /// <summary>
        /// Envia o email de registo.
        /// </summary>
        public bool UPDADE(RegisterForm request, Guid operId, ILogger logger)
        {
            bool ret = false;
            using (ManageUser bll = new ManageUser())
            {
                // The second UPDADE overload, chosen by a RegisterForm argument, only triggers the
                // registration email.
                ret = bll.SendRegistrationEmail(request, operId, logger);
            }
            return ret;
        }

        /// <summary>
        /// Verifica se já se encontra algum utilizador registado com a mesma combinação de País e VAT
        /// </summary>
        /// <param name="coutryId"></param>
        /// <param name="indNcont"></param>
        /// <returns></returns>
        public bool IsExistingVAT(string coutryId, string indNcont)
        {
            bool ret = false;
            using (ManageUser bll = new ManageUser())
            {
                // Both VAT checks take the country id and VAT number in the same order, but
                // IsExistingVAT and AnyVAT call separate ManageUser methods.
                ret = bll.IsExistingVAT(coutryId, indNcont);
            }
            return ret;
        }

        /// <summary>
        /// Verifica se já se encontra algum utilizador registado com a mesma combinação de País e VAT
        /// </summary>
        /// <param name="coutryId"></param>
        /// <param name="indNcont"></param>
        /// <returns></returns>
        public bool AnyVAT(string coutryId, string indNcont)
        {
            bool ret = false;
            using (ManageUser bll = new ManageUser())
            {
                ret = bll.AnyVAT(coutryId, indNcont);
            }
            return ret;
        }
    }
}
