/*
 * Looks up a member by tax number, email plus tax number, card or id, and turns the stored
 * individual or entity data into an AppUser whose State drives the registration steps.
 * GetUserByVAT is the entry point. It sets NIFWithValidEmailOrPhone only when a usable email or
 * phone exists. SendVerificationCode accepts only that state: it stores a PIN in the spoindusers
 * row, sends it by email and/or SMS, and moves the user to NIFWithVCSet. CheckVerificationCode
 * later compares a submitted code with that stored PIN. Every method shares the db context from
 * BaseManager, and the write methods call SaveChanges straight away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Extensions;
using ESPORT.BLLv3.Messenger;
using Msg = ESPORT.Resources;
using eCom.DataContracts;
using Shared.Utils.Interfaces;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        #region 4. Registo (com Introdução de EmailS e NIFs)

        /// <summary>
        /// Estado da PN: POR_IDEN
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AppUser GetUserByVAT(AppUserParameters request)
        {
            // The result starts empty. Each branch below fills only the fields it knows, so a
            // caller must not assume that UserName or IndId is set.
            AppUser output = new AppUser();

            // A null request throws before anything else. request?.Language then passes a null
            // language to the resource lookup.
            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string> { nameof(request) }), HttpStatusCode.ExpectationFailed);
            }

            // An email is required unless SearchOnly is set. For example, SearchOnly true with a
            // blank email passes, while SearchOnly false with "abc" throws.
            if (!StringUtilities.IsValidEmail(request.Email) && !request.SearchOnly)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { nameof(request.Email) }), HttpStatusCode.ExpectationFailed);
            }
            // The tax number is validated only for country "PT", where either an individual or an
            // entity NIF is accepted. Other countries pass unchecked.
            if (request.CountryId == "PT" && !request.VAT.IsValidNIFIndividual() && !request.VAT.IsValidNIFEntity())
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { External.NIF }), HttpStatusCode.ExpectationFailed);
            }

            // Country and VAT are echoed from the request, so the caller gets them back even when
            // no record matches.
            output.Country = request.CountryId;
            output.VAT = request.VAT;

            // The number of individuals sharing this country and VAT picks the branch: zero, more
            // than one, or exactly one.
            List<spoindividuos> res = db.spoindividuos.Where(e => e.ind_pais == request.CountryId && e.ind_ncont == request.VAT).ToList();

            // When no individual matches, the state starts as NIF with the request's email. It is
            // refined only when an entity with the same country and VAT exists.
            if (res.Count < 1)
            {
                output.State = UserState.NIF;
                output.Email = request.Email;
                if (db.spoentidades.Any(e => e.ent_pais == request.CountryId && e.ent_ncont == request.VAT))
                {
                    // First reuses the same filter as the Any check just above, so it reads the
                    // entity that check found.
                    spoentidades ent = db.spoentidades.First(e => e.ent_pais == request.CountryId && e.ent_ncont == request.VAT);
                    output.UserName = ent.ent_nome;
                    output.Country = ent.ent_pais;
                    output.VAT = ent.ent_ncont;
                    output.IndId = ent.ent_id;
                    output.SegId = ent.ent_segid;
                    if (request.FindAddress)
                    {
                        // Locality comes from spocodpostal and stays null when the entity's postal
                        // code has no row there.
                        var cp = db.spocodpostal.FirstOrDefault(c => c.cp_codigo == ent.ent_codpostal);
                        output.Address = new FullAddress { Street = ent.ent_morada1, Code = ent.ent_codpostal, Locality = cp?.cp_localidade };
                    }
                    //check if has any necessary contact
                    var phone = !string.IsNullOrWhiteSpace(ent.ent_telefone) && StringUtilities.IsValidPhone(StringUtilities.GetLast(ent.ent_telefone, 9));
                    var email = StringUtilities.IsValidEmail(ent.ent_email) && !ent.ent_email.StartsWith("naotem@", StringComparison.InvariantCultureIgnoreCase);

                    // With no usable contact there is nothing to send a code to. The state becomes
                    // NIFEmlOrPhoneInvalid, which SendVerificationCode rejects.
                    if (!phone && !email)
                    {
                        //has not contacts
                        output.State = UserState.NIFEmlOrPhoneInvalid;
                        output.Errors = new List<string>
                            {
                                Utilities.GetResourceWithCulture(typeof(Internal), Internal.NIFEncontraseRegistadoMasNaoExistemMeiosDeComunicacaoValiodsEmailTelefoneRegistadosParaEnvioDeCodigoDeVerificacao, request.Language)
                            };
                    }
                    else
                    {
                        //set values and go to Email or SMS
                        if (email)
                        {
                            output.Email = ent.ent_email;
                        }
                        if (phone)
                        {
                            // The phone is stored without whitespace, and SendVerificationCode
                            // validates that stored form again.
                            output.Phone = ent.ent_telefone?.RemoveWhitespace();
                        }
                        // Email and phone can both be set here. SendVerificationCode then tries
                        // both channels.
                        output.State = UserState.NIFWithValidEmailOrPhone;
                    }
                }
            }
            else if (res.Count > 1)
            {
                //Several VATs found
                output.State = UserState.NIFEmlOrPhoneInvalid;
                // When the VAT belongs to several individuals, no member data is copied. The state
                // is the same invalid one as for a missing contact, but the message is different.
                output.Errors = new List<string>
                    {
                        Utilities.GetResourceWithCulture(typeof(Internal), Internal.NifEncontraseRegistadoMaisQueUmaVez, request.Language)
                    };
            }
            else
            {
                //CLIENT FOUND
                spoindividuos ind = res.First();
                // spoindusers is keyed by the same Guid as the individual. A missing row throws
                // instead of returning a partly filled user.
                spoindusers indu = db.spoindusers.Find(ind.ind_id);
                if (indu == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.DadosInconsistentesExisteSpoindividuosRegistadoMasSpoinduserCorrespondenteNaoExisteId_, request.Language, new List<string> { ind.ind_id.ToString() }), HttpStatusCode.ExpectationFailed);
                }
                output.UserName = ind.ind_nome;
                output.Email = ind.ind_email;
                output.Country = ind.ind_pais;
                output.VAT = ind.ind_ncont;
                output.IndId = indu.inu_indid;
                output.SegId = ind.ind_segid;
                // A null gender is reported as "M".
                output.Gender = ind.ind_sexo ?? "M";
                output.DateOfBirth = ind.ind_dtnasc;
                // The address is resolved only on request, and Locality stays null for an unknown
                // postal code, as in the entity branch.
                if (request.FindAddress)
                {
                    var cp = db.spocodpostal.FirstOrDefault(c => c.cp_codigo == ind.ind_codpostal);
                    output.Address = new FullAddress { Street = ind.ind_morada1, Code = ind.ind_codpostal, Locality = cp?.cp_localidade };
                }
                //check if has any necessary contact
                var phone = false;
                // The same "naotem@" exclusion as for entities applies to the individual's stored
                // email.
                var email = StringUtilities.IsValidEmail(ind.ind_email) && !ind.ind_email.StartsWith("naotem@", StringComparison.InvariantCultureIgnoreCase);

                if (!phone && !email)
                {
                    //has not contacts
                    output.State = UserState.NIFEmlOrPhoneInvalid;
                    output.Errors = new List<string>
                        {
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal.NIFEncontraseRegistadoMasNaoExistemMeiosDeComunicacaoValiodsEmailTelefoneRegistadosParaEnvioDeCodigoDeVerificacao, request.Language)
                        };
                }
                else
                {
                    //set values and go to Email or SMS
                    if (email)
                    {
                        // This overwrites the email copied a few lines above with the same value.
                        // It only matters when this branch is reached.
                        output.Email = ind.ind_email;
                    }
                    if (phone)
                    {
                        output.Phone = ind.ind_telemovel1?.RemoveWhitespace();
                    }
                    output.State = UserState.NIFWithValidEmailOrPhone;
                }
            }

            // The caller reads State to choose the next step, and Errors holds the localized
            // reason when no code can be sent.
            return output;
        }
        #endregion

        #region 5.c. Check NIF Exists (Later...) = AnyVAT()


        /// <summary>
        /// Returns null unless exactly one individual has this country and VAT. For "PT", only an
        /// individual NIF is accepted, so an entity NIF that GetUserByVAT allows throws here.
        /// </summary>
        public AppUser FindUserByVAT(AppUserParameters request)
        {
            AppUser output = null;

            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string> { nameof(request) }), HttpStatusCode.ExpectationFailed);
            }
            if (request.CountryId == "PT" && !request.VAT.IsValidNIFIndividual())
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { External.NIF }), HttpStatusCode.ExpectationFailed);
            }

            List<spoindividuos> res = db.spoindividuos.Where(e => e.ind_pais == request.CountryId && e.ind_ncont == request.VAT).ToList();

            // Zero or several matches both leave the result null, so a caller cannot tell the two
            // cases apart.
            if (res.Count == 1)
            {
                output = new AppUser();
                spoindividuos ind = res.First();
                // ActiveUserWithEmail is set whether or not the individual has an email stored.
                output.State = UserState.ActiveUserWithEmail;

                spoindusers indu = db.spoindusers.Find(ind.ind_id);
                if (indu == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.DadosInconsistentesExisteSpoindividuosRegistadoMasSpoinduserCorrespondenteNaoExisteId_, request.Language, new List<string> { ind.ind_id.ToString() }), HttpStatusCode.ExpectationFailed);
                }
                output.IndId = indu.inu_indid;
                output.SegId = ind.ind_segid;

                output.DateOfBirth = ind.ind_dtnasc;
            }

            return output;
        }

        /// <summary>
        /// Get user by Email Or VAT
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public AppUser FindUserByEmailOrVAT(AppUserParameters request)
        {
            // Returns null unless exactly one individual matches either the email or the VAT,
            // across every country.
            AppUser output = null;

            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string> { nameof(request) }), HttpStatusCode.ExpectationFailed);
            }
            if (request.CountryId == "PT" && !request.VAT.IsValidNIFIndividual())
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { External.NIF }), HttpStatusCode.ExpectationFailed);
            }

            // A null email or VAT is replaced by a fixed literal, so that side of the OR matches
            // only rows holding that literal, not rows whose column is null.
            List<spoindividuos> res = db.spoindividuos.Where(p => p.ind_email == (request.Email ?? "&()&/$") || p.ind_ncont == (request.VAT ?? "&()&/$")).ToList();

            // When the email belongs to one individual and the VAT to another, two rows come back
            // and the result is null.
            if (res.Count == 1)
            {
                output = new AppUser();
                spoindividuos ind = res.First();
                output.State = UserState.ActiveUserWithEmail;

                spoindusers indu = db.spoindusers.Find(ind.ind_id);
                if (indu == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.DadosInconsistentesExisteSpoindividuosRegistadoMasSpoinduserCorrespondenteNaoExisteId_, request.Language, new List<string> { ind.ind_id.ToString() }), HttpStatusCode.ExpectationFailed);
                }
                output.IndId = indu.inu_indid;
                output.SegId = ind.ind_segid;
                output.DateOfBirth = ind.ind_dtnasc;
            }

            return output;
        }

        #endregion

        #region 5.d. Check Final Card Card (Check Card)
        /// <summary>
        /// Resolves the card holder. Returns null when no card matches or the matched card has no
        /// linked individual.
        /// </summary>
        public AppUser FindUserByCard(AppUserParameters request)
        {
            AppUser output = null;

            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language,
                        new List<string> { nameof(request) }), HttpStatusCode.ExpectationFailed);
            }

            spoindividuos ind = null;
            // An active card matches on its key, while any card, active or not, matches on its
            // barcode. The first row from either test wins.
            spocartoes card = db.spocartoes.FirstOrDefault(e => (e.car_status == true && e.car_chave == request.CardId) || e.car_codbarras == request.CardId);
            if (card != null)
            {
                // The individual comes from the card's navigation property, and the next check
                // returns null when it is not linked.
                ind = card.spoindividuos;
            }

            if (ind != null)
            {
                // IsCompanion is true only when the submitted id equals the card's companion
                // field. A match on key or barcode alone leaves it false.
                output = new AppUser
                {
                    Country = ind.ind_pais,
                    VAT = ind.ind_ncont,
                    Email = ind.ind_email,
                    State = UserState.ActiveUserWithEmail, //("N","N",1,"SPO")
                    IsCompanion = card.car_acompanhante == request.CardId //Is the Companion Card
                };

                spoindusers indu = db.spoindusers.Find(ind.ind_id);
                if (indu == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.DadosInconsistentesExisteSpoindividuosRegistadoMasSpoinduserCorrespondenteNaoExisteId_, request.Language, new List<string> { ind.ind_id.ToString() }), HttpStatusCode.ExpectationFailed);
                }
                output.IndId = indu.inu_indid;
                output.SegId = ind.ind_segid;
                output.DateOfBirth = ind.ind_dtnasc;
            }

            return output;
        }

        #endregion

        #region 5.d bis.  Find User by IndId - used with Imported Cards (Find results)

        /// <summary>
        /// Unlike the other lookups, this takes the individual id directly and does not check
        /// request. request.Language is read only when the spoindusers row is missing.
        /// </summary>
        public AppUser FindUserByIndId(AppUserParameters request, Guid? indId)
        {
            AppUser output = null;

            spoindividuos ind = db.spoindividuos.FirstOrDefault(e => e.ind_id == indId);
            if (ind != null)
            {
                output = new AppUser
                {
                    State = UserState.ActiveUserWithEmail //("N","N",1,"SPO")
                };

                spoindusers indu = db.spoindusers.Find(ind.ind_id);
                if (indu == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.DadosInconsistentesExisteSpoindividuosRegistadoMasSpoinduserCorrespondenteNaoExisteId_,
                                        request.Language, new List<string> { ind.ind_id.ToString() }), HttpStatusCode.ExpectationFailed);
                }
                // This lookup also returns IBAN, mobile phone and card name, which the other Find
                // methods leave unset.
                output.Country = ind.ind_pais;
                output.VAT = ind.ind_ncont;
                output.Email = ind.ind_email;
                output.IndId = indu.inu_indid;
                output.SegId = ind.ind_segid;

                output.DateOfBirth = ind.ind_dtnasc;
                output.IBAN = ind.ind_nib;
                output.Phone = ind.ind_telemovel1;
                output.FullName = ind.ind_nomecartao;
            }

            return output;
        }


        #endregion

        #region 3.c. Check NIF Exists
        /// <summary>
        /// True when at least one individual has this country and tax number.
        /// </summary>
        public bool IsExistingVAT(string coutryId, string indNcont)
        {
            return db.spoindividuos.FirstOrDefault(e => e.ind_pais == coutryId && e.ind_ncont == indNcont) != null;
        }

        /// <summary>
        /// CHECK NCONT
        /// Devolve True ou False se existe algum ind com o NIF, caso esse ind esteja -1 em segid nao conta como registado senao seria ser registado so em Campanha.
        /// </summary>
        /// <param name="coutryId"></param>
        /// <param name="indNcont"></param>
        /// <returns></returns>
        public bool AnyVAT(string coutryId, string indNcont)
        {
            // Uses the same filter as IsExistingVAT, and any matching individual, whatever its
            // segid, makes this true.
            return db.spoindividuos.Where(e => e.ind_pais == coutryId && e.ind_ncont == indNcont).Any();
        }
        #endregion

        #region 5.a. Update Individual email While confirming code

        /// <summary>
        /// request.IndId must identify an existing individual. Find returns null otherwise, and
        /// reading ind_email then throws.
        /// </summary>
        public bool UpdateIndEmailAndCard(AppUserParameters request, Guid operId, int codeLength)
        {
            var output = false;

            spoindividuos ind = db.spoindividuos.Find(request.IndId);

            if (string.IsNullOrWhiteSpace(ind.ind_email)
                || !ind.ind_email.Equals(request.Email, StringComparison.InvariantCultureIgnoreCase))
            {
                //update the email
                ind.ind_email = request.Email;
                ind.ind_dtmodified = DateTime.Now;
                ind.ind_opmodified = operId;
                // The email change is saved before any card is created, so it stays saved even
                // when card creation fails.
                db.SaveChanges();
                output = true; //Updated
            }
            else
            {
                output = true;
                //No Need to update
            }

            var outputInner = false;
            // if has not card
            if (ind.spocartoes == null || ind.spocartoes.Count < 1)
            {
                // Only an individual with no cards gets one. The result of InsertNewCard then
                // replaces the email result. db is passed by ref so the helper works on this
                // manager's context.
                output = InsertNewCard(ref db, operId, ind.ind_id, ind.ind_cenidreceita, codeLength, request.Language);
            }

            // With no card created, the result is true from the email step.
            return output | outputInner;
        }
        #endregion

        #region 6. Send Verification Code

        /// <summary>
        /// Requires state NIFWithValidEmailOrPhone and an IndId with a spoindusers row. It stores a
        /// fresh PIN, tries email and SMS independently, and returns the same user with masked
        /// contacts and an updated state.
        /// </summary>
        public AppUser SendVerificationCode(AppUser user, string url, Guid operId, string l
            , ILogger logger)
        {
            bool emailSent = false;
            bool smsSent = false;

            //ONLY CONTINUE IF STATE = 3 ("Verificar Contacto do Individuo")
            if (user.State != UserState.NIFWithValidEmailOrPhone)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.OEstadoDoUtilizadorNaoPermiteEnvioDeCodigoDeVerificacao_0_, l, new List<string> { user.State.ToString() }), HttpStatusCode.Unauthorized);
            }

            if (!user.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.ParametroInvalido_0_1_, l, new List<string> { nameof(user.IndId), "null" }), HttpStatusCode.ExpectationFailed);
            }

            // The PIN is stored on this row, which CheckVerificationCode later reads.
            spoindusers indu = db.spoindusers.Find(user.IndId.Value);
            if (indu == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.UtilizadorNaoEncontrado_0_1_, l,
                            new List<string> { "ID", user.IndId?.ToString() ?? "null" }), HttpStatusCode.NotFound);
            }

            //Generate Random Password and save on indu.inu_passwdreg
            string randomPin;
            // The Users helper is disposed right after the PIN is generated.
            using (var users = new Users.Users()) randomPin = users.GenerateRandomPIN6();
            indu.inu_passwdreg = randomPin;
            indu.inu_dtmodified = DateTime.Now;
            indu.inu_opmodified = operId;
            // The PIN is saved before any sending, so it replaces the previous code even when both
            // deliveries fail.
            db.SaveChanges();

            //Send Code with Random Pass to email or sms
            Dictionary<string, string> data = new Dictionary<string, string>();
            // These placeholders are filled in the message templates with the PIN and the caller's
            // link.
            data.Add("#CODIGO_REGISTO#", randomPin);
            data.Add("#LINK_REGISTO#", url);

            //Send Email
            if (StringUtilities.IsValidEmail(user.Email))
            {
                using (MessageHelper msg = new MessageHelper())
                {
                    try
                    {
                        // Message model 1900 is used for both channels. A send exception is logged
                        // when a logger is given and then swallowed, leaving emailSent false.
                        emailSent = msg.ComposeSendIndEmailMessage(1900, user.IndId.Value,
                            operId, l, null, data);
                    }
                    catch (Exception ex)
                    {
                        logger?.LogException(ex);
                    }
                }
                if (emailSent)
                {
                    // The masked email is exposed only after a successful send.
                    user.EmailInfo = MaskUtilities.MaskEmail(user.Email);
                }
            }

            //Send SMS
            if (!string.IsNullOrWhiteSpace(user.Phone) && StringUtilities.IsValidPhone(StringUtilities.GetLast(user.Phone, 9)))
            {
                using (MessageHelper msg = new MessageHelper())
                {
                    try
                    {
                        // SMS is attempted regardless of the email outcome, with the same model
                        // and placeholders.
                        smsSent = msg.ComposeSendSMSMessage(1900, user.IndId.Value, operId, l,
                            null, data);
                    }
                    catch (Exception ex)
                    {
                        logger?.LogException(ex);
                    }
                }
                if (smsSent)
                {
                    // The masked phone is exposed only after a successful send.
                    user.PhoneInfo = MaskUtilities.MaskPhone(user.Phone);
                }
            }
            // One successful channel is enough. For example, a failed email and a sent SMS give
            // Result true and state NIFWithVCSet.
            user.Result = emailSent | smsSent;
            if (user.Result)
            {
                user.State = UserState.NIFWithVCSet;
            }
            else
            {
                // When both channels fail, the state stays NIFWithValidEmailOrPhone, so the caller
                // can call this again.
                user.Errors = new List<string>
                {
                    Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelEnviarOCodigoDeVerificacaoViaEmailOuTelefone, l)
                };
            }

            return user;
        }

        #endregion

        #region 7. Check Verification Code

        /// <summary>
        /// Checks  if the Code is correct or not,  Give the Error code for further analyses
        /// If Correct (State = 6), Give info to create password to continue the register process.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="operId"></param>
        /// <returns></returns>
        public AppUser CheckVerificationCode(AppUserParameters request, Guid operId)
        {
            // IndId is copied with ?. before the null check, so building the result cannot throw
            // on a null request.
            AppUser user = new AppUser { IndId = request?.IndId };

            if (request == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.ParametroInvalido_0_1_, request?.Language, new List<string> { nameof(request), "null" }), HttpStatusCode.ExpectationFailed);
            }
            if (!request.IndId.HasValue)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.ParametroInvalido_0_1_, request.Language, new List<string> { nameof(request.IndId), "null" }), HttpStatusCode.ExpectationFailed);
            }
            if (string.IsNullOrWhiteSpace(request.Code))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.ParametroInvalido_0_1_, request.Language, new List<string> { nameof(request.Code), "null" }), HttpStatusCode.ExpectationFailed);
            }

            // The code is checked against the PIN stored on this spoindusers row by
            // SendVerificationCode.
            spoindusers indu = db.spoindusers.Find(request.IndId.Value);

            if (indu == null)
            {
                // With no row, the flow goes back to the tax-number step instead of throwing.
                user.State = UserState.NIF; //Voltar Atras, Pedir NIF outra vez por alguma razão inicializou a sessão mas foi abortado o processo.
            }
            else if (indu.inu_passwdreg == request.Code)
            {
                // An exact, case-sensitive string match is required. The stored PIN is not
                // cleared, so the same code matches again on a later call.
                user.State = UserState.NIFWithVCConfirmed; //prosseguir para password
            }
            else
            {
                // On a wrong code the stored PIN is kept, so the user can retry without a new code
                // being sent.
                user.State = UserState.NifCodeWrong;
            }

            // Only IndId and State are filled. The caller builds the next step from these.
            return user;
        }
        #endregion
    }
}
