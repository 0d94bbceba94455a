/*
 * Turns payment-method configuration records into provider objects for three channels: MB
 * references, MB WAY and card (Visa) payments. Each section upper-cases the record's mpo_provider,
 * picks the matching case, copies record columns into the provider's configuration objects and
 * constructs the provider class. An unknown name, a disabled record or a missing record yields
 * null. InitPaymentInterface does this per centre and publishes three centre-keyed dictionaries in
 * ASP.NET application state. InitMBPaymentInterface does it for a single record, and
 * InitMBPaymentInterfaceTestGaltalor builds the same shapes mostly from literal values.
 */
using ESPORT.DataModel;
using Shared.Pagamentos.EasyPay;
using Shared.Pagamentos.HiPay;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.MEO;
using Shared.Pagamentos.SIBS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ESPORT.BLLv3.PaymentsMethods
{
    /// <summary>
    /// Holds only static builders and no fields. Each call therefore starts from freshly created
    /// configuration objects and shares nothing with earlier calls, except what
    /// InitPaymentInterface writes into application state.
    /// </summary>
    public class Initialization
    {
        /// <summary>
        /// Builds one MB, one MB WAY and one card entry for every centre in lstCens. Each entry is
        /// chosen by the record whose mpo_id equals the centre's cen_MBmpoid, cen_MBWaympoid or
        /// cen_Visampoid. All three ref arguments are replaced with new dictionaries, and every
        /// centre gets a key in each one, even when the value is null. The three loops are
        /// independent, so a centre can have an MB provider and no card provider. The method ends
        /// by writing the dictionaries to HttpContext.Current.Application, so it must run where a
        /// current HTTP context exists.
        /// </summary>
        public static void InitPaymentInterface(List<spomeiospagamento_online> LstMeiosPagamento, List<spocentros> lstCens, ref Dictionary<string, IMBPaymentsReferenceRequest> MBProvider, ref Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProvider, ref Dictionary<string, IVisaPaymentsReferenceRequest> VisaProvider)
        {
            #region MB

            // Assigning through the ref parameter updates the caller's variable at once, so the
            // caller now sees this new, empty dictionary. A dictionary the caller held before is
            // not cleared or changed; that variable simply no longer points at it.
            MBProvider = new Dictionary<string, IMBPaymentsReferenceRequest>();

            // One pass per centre; an empty lstCens leaves the dictionary empty. Each cen_id
            // becomes a key through Add. Add throws ArgumentException when two centres share a
            // cen_id and ArgumentNullException when cen_id is null, which stops the method before
            // application state is written.
            foreach (spocentros cen in lstCens)
            {
                IMBPaymentsReferenceRequest MBPaymentReference;
                // The five configuration objects are created anew on every iteration. Values set
                // for one centre's provider therefore never carry over to the next centre, even
                // when both centres use the same provider name.
                MBReferenceRequestObject ReferenceRequestObject = new MBReferenceRequestObject();
                MBReferenceDeleteObject ReferenceDeleteObject = new MBReferenceDeleteObject();
                MBNotificationObject NotificationObject = new MBNotificationObject();
                MBNotificationFinishObject NotificationFinishObject = new MBNotificationFinishObject();
                MBListRequestObject ListRequestObject = new MBListRequestObject();

                // Starting values that every MB branch inherits: notifications do not keep the raw
                // JSON, and references may be deleted. Only the MEO branch turns SaveJSON on. MEO,
                // both HiPay branches and SIBS CHECKDIGIT turn CanDelete off.
                NotificationObject.SaveJSON = false;
                ReferenceRequestObject.CanDelete = true;

                // List starting values: no day limit (int.MaxValue), listing enabled, and paid and
                // unpaid entries alike. SIBS, HiPay and SIBS CHECKDIGIT switch HasList off. Both
                // EasyPay branches set OnlyPaid, and EasyPay V2 also narrows MaximoDias to 30. MEO
                // keeps all three starting values.
                ListRequestObject.MaximoDias = int.MaxValue;
                ListRequestObject.HasList = true;
                ListRequestObject.OnlyPaid = false;

                // Finds the record configured as this centre's MB method. If several records share
                // the mpo_id, FirstOrDefault returns the first of them. If none matches it returns
                // null, which leads to the null entry in the outer else.
                var MeioPag = LstMeiosPagamento.FirstOrDefault(c => c.mpo_id == cen.cen_MBmpoid);
                if (MeioPag != null)
                {
                    // A null mpo_status counts as enabled. Only an explicit false disables the
                    // record, which gives the centre a null entry.
                    if (MeioPag.mpo_status ?? true)
                    {
                        // Upper-casing makes the match case-insensitive, so a stored name such as
                        // 'Easypay MB V2' still selects the EASYPAY MB V2 case; the case labels
                        // therefore have to stay upper-case. Spaces and underscores must match
                        // exactly, so 'SIBS_MB' and 'SIBS MB SPG V2' are distinct names. An
                        // enabled, matched record needs a non-null mpo_provider, because ToUpper
                        // is called on it directly.
                        switch (MeioPag.mpo_provider.ToUpper())
                        {
                            // SIBS column mapping: mpo_pspid_tpa becomes EntityID, mpo_userid the
                            // Entity, mpo_hashautorizacao the Authorization header,
                            // mpo_hashoperacoes the OperationType and mpo_nomecertificado the
                            // PaymentMethod. Other providers read the same columns into different
                            // properties, so a column's meaning depends on the provider name the
                            // record carries.
                            case "SIBS_MB":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.Entity = MeioPag.mpo_userid;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                // Every MB branch in this loop writes the fixed MP_ID 6 and copies
                                // the record's id and description. Each provider therefore carries
                                // both the channel value and the configuration record it was built
                                // from.
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;

                                // The delete object repeats the request's endpoint, entity and
                                // header. A reference created through this provider can thus be
                                // removed through the same account.
                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_userid;

                                // mpo_hashretorno is handed over as the notification Secret
                                // together with the Entity and the record id. The SIBS provider
                                // receives everything it needs for incoming notifications from
                                // this one record.
                                NotificationObject.Entity = MeioPag.mpo_userid;
                                NotificationObject.Secret = MeioPag.mpo_hashretorno;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                // SIBS overrides only HasList; the list object is still passed to
                                // the constructor with its other starting values.
                                ListRequestObject.HasList = false;
                                MBPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // SIBS SPG V2 uses the SIBS_MB mapping plus mpo_password as ApiKey on
                            // the request and delete objects, and constructs
                            // Shared_Pagamentos_SIBS_SPG instead.
                            case "SIBS MB SPG V2":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_password;
                                ReferenceRequestObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.Entity = MeioPag.mpo_userid;
                                // When mpo_hashoperacoes is null, OperationType falls back to
                                // 'REFERENCE'. An empty string is kept as it is, because ?? only
                                // replaces null. PaymentMethod has no fallback in this builder.
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes ?? "REFERENCE";
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;

                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.ApiKey = MeioPag.mpo_password;
                                ReferenceDeleteObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_userid;

                                NotificationObject.Entity = MeioPag.mpo_userid;
                                NotificationObject.Secret = MeioPag.mpo_hashretorno;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                ListRequestObject.HasList = false;
                                MBPaymentReference = new Shared_Pagamentos_SIBS_SPG(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // EasyPay V1 spreads its endpoints over four URL columns: creation on
                            // mpo_urlautorizacao, deletion on mpo_urloperacoes2, notification on
                            // mpo_urloperacoes and listing on mpo_urloperacoes3. Here
                            // mpo_pspid_tpa is the CIN, mpo_userid the UserID, mpo_password the
                            // Password and mpo_nomecertificado the Entity.
                            case "EASYPAY MB":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.CIN = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.UserID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;

                                // Deletion goes to mpo_urloperacoes2, not to the creation URL,
                                // with the same CIN, user, password and entity as the request.
                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urloperacoes2;
                                ReferenceDeleteObject.CIN = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.UserID = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Password = MeioPag.mpo_password;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_nomecertificado;

                                // The notification object carries the same CIN, user and password
                                // as the request, because every EasyPay V1 object here
                                // authenticates with the record's single account.
                                NotificationObject.RequestUrl = MeioPag.mpo_urloperacoes;
                                NotificationObject.CIN = MeioPag.mpo_pspid_tpa;
                                NotificationObject.UserID = MeioPag.mpo_userid;
                                NotificationObject.Password = MeioPag.mpo_password;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                // EasyPay V1 is the only MB branch that fills
                                // NotificationFinishObject. Every other branch passes it on with
                                // the values it was created with.
                                NotificationFinishObject.CIN = MeioPag.mpo_pspid_tpa;
                                NotificationFinishObject.UserID = MeioPag.mpo_userid;
                                NotificationFinishObject.Password = MeioPag.mpo_password;

                                // EasyPay V1 listing returns only paid entries and keeps the
                                // unlimited MaximoDias starting value. The list object has its own
                                // EasypayV1_ prefixed credential properties, filled from the same
                                // columns as the request.
                                ListRequestObject.RequestUrl = MeioPag.mpo_urloperacoes3;
                                ListRequestObject.EasypayV1_CIN = MeioPag.mpo_pspid_tpa;
                                ListRequestObject.EasypayV1_UserID = MeioPag.mpo_userid;
                                ListRequestObject.EasypayV1_Password = MeioPag.mpo_password;
                                ListRequestObject.EasypayV1_Entity = MeioPag.mpo_nomecertificado;
                                ListRequestObject.OnlyPaid = true;
                                MBPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // EasyPay V2 maps columns differently from V1: mpo_pspid_tpa is the
                            // AccountId and mpo_userid is the ApiKey. mpo_password serves only as
                            // the notification HeaderCode.
                            case "EASYPAY MB V2":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.AccountId = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_userid;
                                ReferenceRequestObject.Entity = MeioPag.mpo_nomecertificado;
                                // For EasyPay V2, OperationType comes from mpo_hashretorno and
                                // PaymentMethod from mpo_hashautorizacao. SIBS branches use these
                                // same columns for the notification Secret and the Authorization
                                // header, so a record's column values only make sense for its own
                                // provider family.
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashretorno;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;

                                // The delete object uses the same endpoint and AccountId/ApiKey
                                // pair as the request. No password is involved for EasyPay V2
                                // deletion.
                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.AccountId = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.ApiKey = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_nomecertificado;

                                // The notification object reuses the creation endpoint. Only the
                                // list object below points at a different URL column,
                                // mpo_urloperacoes.
                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.HeaderCode = MeioPag.mpo_password;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                // The list gets the same AccountId/ApiKey pair as the request
                                // under its EasypayV2_ prefixed properties. Of all MB branches,
                                // only this one replaces the unlimited MaximoDias with 30,
                                // alongside OnlyPaid.
                                ListRequestObject.RequestUrl = MeioPag.mpo_urloperacoes;
                                ListRequestObject.EasypayV2_AccountId = MeioPag.mpo_pspid_tpa;
                                ListRequestObject.EasypayV2_ApiKey = MeioPag.mpo_userid;
                                ListRequestObject.MaximoDias = 30;
                                ListRequestObject.OnlyPaid = true;

                                MBPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // MEO reads its key from mpo_hashautorizacao, its OperationType from
                            // mpo_hashoperacoes and its PaymentMethod from mpo_hashretorno. It
                            // uses mpo_urlautorizacao for the request, notification and list
                            // alike. The delete object is passed with its starting values, since
                            // CanDelete is turned off below.
                            case "MEO MB":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_hashretorno;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;

                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                // MEO is the only MB provider whose notification object has
                                // SaveJSON switched on; the same mpo_hashautorizacao value serves
                                // as its ApiKey.
                                NotificationObject.SaveJSON = true;
                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;

                                // MEO keeps HasList true, so it is built with listing enabled. The
                                // list is authenticated by mpo_hashautorizacao, passed as
                                // MEO_AuthorizationHeader.
                                ListRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ListRequestObject.MEO_AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                MBPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // HiPay swaps the SIBS entity columns: mpo_userid becomes EntityID and
                            // mpo_pspid_tpa the Entity, with mpo_password as the Password.
                            case "HIPAY MB":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_pspid_tpa;
                                // Opens a short-lived data context only to read the licensing
                                // link. The using block disposes it before the branch continues. A
                                // context is opened once for each centre whose MB record is HiPay.
                                using (ESDataModel DataModel = EFLoader.LoadInstance())
                                {
                                    // Takes lic_link from the first licensed row whose lic_id is
                                    // 100, 120 or 140. There is no ordering, so with several
                                    // matching rows the database decides which comes first. At
                                    // least one such row must exist, with a non-null lic_link.
                                    // Otherwise FirstOrDefault returns null, reading lic_link or
                                    // calling EndsWith throws, and the exception leaves the
                                    // method.
                                    var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                    // Appends the notification path with exactly one separating
                                    // slash, whatever the stored link ends with. A link 'abc'
                                    // becomes 'abc/Payments/PayNotifications', and 'abc/' gives
                                    // the same result instead of a double slash.
                                    ReferenceRequestObject.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                                }
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;
                                // AllowsHours is set only by HiPay, HiPay V1 and SIBS CHECKDIGIT
                                // in this section, and each of them sets it to false.
                                ReferenceRequestObject.AllowsHours = false;

                                // The HiPay notification object reuses the request endpoint and
                                // takes mpo_hashautorizacao as ApiKey. The delete object is passed
                                // with its starting values, since CanDelete is false.
                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;

                                ListRequestObject.HasList = false;
                                MBPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // SIBS CHECKDIGIT needs only an endpoint and the Entity from
                            // mpo_pspid_tpa, and carries no credentials. Its notification object
                            // receives just the record id, and its delete and finish objects keep
                            // their starting values.
                            case "SIBS CHECKDIGIT":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.Entity = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;
                                ReferenceRequestObject.AllowsHours = false;

                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                ListRequestObject.HasList = false;
                                MBPaymentReference = new Shared_Pagamentos_SIBS_CHECKDIGIT(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // HiPay V1 reads mpo_userid as UserID rather than EntityID and adds
                            // Currency. Unlike HiPay, it makes no licensing lookup and needs no
                            // database access.
                            case "HIPAY MB V1":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.UserID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;
                                ReferenceRequestObject.AllowsHours = false;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;

                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;

                                // The delete object receives the same endpoint and user
                                // credentials as the request, even though CanDelete is false for
                                // this provider.
                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.UserID = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Password = MeioPag.mpo_password;


                                ListRequestObject.HasList = false;
                                MBPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                            // Any other provider name lands here. The centre still receives a key
                            // with a null value, so the dictionary ends up with exactly one entry
                            // per centre in lstCens.
                            default:
                                MBPaymentReference = null;
                                ReferenceRequestObject = null;
                                ReferenceDeleteObject = null;
                                NotificationObject = null;
                                NotificationFinishObject = null;
                                ListRequestObject = null;
                                MBProvider.Add(cen.cen_id, MBPaymentReference);
                                break;
                        }
                    }
                    else
                    {
                        // A disabled record produces the same null entry as an unknown name, so
                        // the dictionary alone does not tell a disabled method apart from an
                        // unrecognised one.
                        MBPaymentReference = null;
                        ReferenceRequestObject = null;
                        ReferenceDeleteObject = null;
                        NotificationObject = null;
                        NotificationFinishObject = null;
                        ListRequestObject = null;
                        MBProvider.Add(cen.cen_id, MBPaymentReference);
                    }
                }
                else
                {
                    // No record carries the centre's MB id, including the case where
                    // LstMeiosPagamento is empty; the centre again gets a null entry.
                    MBPaymentReference = null;
                    ReferenceRequestObject = null;
                    ReferenceDeleteObject = null;
                    NotificationObject = null;
                    NotificationFinishObject = null;
                    ListRequestObject = null;
                    MBProvider.Add(cen.cen_id, MBPaymentReference);
                }
            }
            #endregion

            #region MBWay

            // MB WAY pass, built like the MB loop but keyed from cen_MBWaympoid and using the MB
            // WAY object types. It again replaces the caller's second dictionary with a new one.
            MBWayProvider = new Dictionary<string, IMBWayPaymentsReferenceRequest>();

            foreach (spocentros cen in lstCens)
            {
                IMBWayPaymentsReferenceRequest MBWayPaymentReference;
                MBWayReferenceRequestObject ReferenceRequestObject = new MBWayReferenceRequestObject();
                MBWayReferenceDeleteObject ReferenceDeleteObject = new MBWayReferenceDeleteObject();
                MBWayNotificationObject NotificationObject = new MBWayNotificationObject();
                MBWayNotificationFinishObject NotificationFinishObject = new MBWayNotificationFinishObject();
                MBWayListRequestObject ListRequestObject = new MBWayListRequestObject();
                // MB WAY adds a check-notification object. Only the SIBS MB WAY SPG V2 branch
                // fills it and passes it on; SIBS_MB_WAY passes null in its place, and the other
                // provider constructors here do not take it.
                MBWayCheckNotificationObject CheckNotificationObject = new MBWayCheckNotificationObject();

                NotificationObject.SaveJSON = false;
                ReferenceRequestObject.CanDelete = true;

                ListRequestObject.MaximoDias = int.MaxValue;
                ListRequestObject.HasList = true;
                ListRequestObject.OnlyPaid = false;

                // Same lookup rule as the MB loop: the first record with the centre's MB WAY id,
                // or a null entry when none exists.
                var MeioPag = LstMeiosPagamento.FirstOrDefault(c => c.mpo_id == cen.cen_MBWaympoid);
                if (MeioPag != null)
                {
                    // As before, a null mpo_status counts as enabled, and an upper-cased name that
                    // matches no case gives a null entry.
                    if (MeioPag.mpo_status ?? true)
                    {
                        switch (MeioPag.mpo_provider.ToUpper())
                        {
                            // Same SIBS column mapping as the MB branch, with MP_ID 33 and two MB
                            // WAY flags added.
                            case "SIBS_MB_WAY":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.Entity = MeioPag.mpo_userid;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 33;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                // SendSMS is the only value taken from the centre rather than the
                                // record, so two centres sharing one MB WAY record can differ
                                // here. A null cen_MBWaySMS means no SMS.
                                ReferenceRequestObject.SendSMS = cen.cen_MBWaySMS ?? false;
                                // A null mpo_recorrente means non-recurring; every MB WAY branch
                                // in this loop applies the same fallback.
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_userid;

                                NotificationObject.Entity = MeioPag.mpo_userid;
                                NotificationObject.Secret = MeioPag.mpo_hashretorno;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                ListRequestObject.HasList = false;
                                // The sixth constructor argument is the check-notification object,
                                // which this SIBS provider receives as null.
                                MBWayPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject, null);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // SPG V2 adds mpo_password as ApiKey on the request, delete,
                            // notification and check objects, on top of the SIBS mapping.
                            case "SIBS MB WAY SPG V2":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_userid;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes;
                                // With a null mpo_nomecertificado, the payment method falls back
                                // to 'MBWAY'; an empty string is kept.
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado ?? "MBWAY";
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 33;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.ApiKey = MeioPag.mpo_password;
                                ReferenceDeleteObject.EntityID = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_userid;

                                NotificationObject.Entity = MeioPag.mpo_userid;
                                NotificationObject.Secret = MeioPag.mpo_hashretorno;
                                NotificationObject.ApiKey = MeioPag.mpo_password;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                // Status checks go to mpo_urloperacoes with the same entity,
                                // header and key as the request.
                                CheckNotificationObject.RequestUrl = MeioPag.mpo_urloperacoes;
                                CheckNotificationObject.EntityID = MeioPag.mpo_pspid_tpa;
                                CheckNotificationObject.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                CheckNotificationObject.ApiKey = MeioPag.mpo_password;
                                // This branch leaves HasList at its starting value true, whereas
                                // SIBS_MB_WAY switches it off.
                                MBWayPaymentReference = new Shared_Pagamentos_SIBS_SPG(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject, CheckNotificationObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // EasyPay V1 MB WAY uses the EasyPay MB mapping and adds
                            // mpo_urloperacoes as RequestUrl2 on both the request and the delete
                            // objects, plus the centre's SMS flag and the recurring flag.
                            case "EASYPAY MB WAY":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.RequestUrl2 = MeioPag.mpo_urloperacoes;
                                ReferenceRequestObject.CIN = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.UserID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 33;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.SendSMS = cen.cen_MBWaySMS ?? false;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                // As in the MB branch, deletion goes to mpo_urloperacoes2, here
                                // with mpo_urloperacoes as a second address.
                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urloperacoes2;
                                ReferenceDeleteObject.RequestUrl2= MeioPag.mpo_urloperacoes;
                                ReferenceDeleteObject.CIN = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.UserID = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Password = MeioPag.mpo_password;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_nomecertificado;

                                NotificationObject.RequestUrl = MeioPag.mpo_urloperacoes;
                                NotificationObject.CIN = MeioPag.mpo_pspid_tpa;
                                NotificationObject.UserID = MeioPag.mpo_userid;
                                NotificationObject.Password = MeioPag.mpo_password;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                // The finish object is filled only here and in the EasyPay MB
                                // branch, with the same CIN, user and password as every other
                                // object of this provider.
                                NotificationFinishObject.CIN = MeioPag.mpo_pspid_tpa;
                                NotificationFinishObject.UserID = MeioPag.mpo_userid;
                                NotificationFinishObject.Password = MeioPag.mpo_password;

                                ListRequestObject.RequestUrl = MeioPag.mpo_urloperacoes3;
                                ListRequestObject.EasypayV1_CIN = MeioPag.mpo_pspid_tpa;
                                ListRequestObject.EasypayV1_UserID = MeioPag.mpo_userid;
                                ListRequestObject.EasypayV1_Password = MeioPag.mpo_password;
                                ListRequestObject.EasypayV1_Entity = MeioPag.mpo_nomecertificado;
                                ListRequestObject.OnlyPaid = true;
                                MBWayPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // EasyPay V2 MB WAY mirrors the MB V2 mapping, including the 30-day,
                            // paid-only list, and adds the centre's SMS flag and the recurring
                            // flag.
                            case "EASYPAY MB WAY V2":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.AccountId = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_userid;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashretorno;
                                ReferenceRequestObject.Entity = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 33;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.SendSMS = cen.cen_MBWaySMS ?? false;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.AccountId = MeioPag.mpo_pspid_tpa;
                                ReferenceDeleteObject.ApiKey = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Entity = MeioPag.mpo_nomecertificado;

                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.HeaderCode = MeioPag.mpo_password;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;

                                ListRequestObject.RequestUrl = MeioPag.mpo_urloperacoes;
                                ListRequestObject.EasypayV2_AccountId = MeioPag.mpo_pspid_tpa;
                                ListRequestObject.EasypayV2_ApiKey = MeioPag.mpo_userid;
                                ListRequestObject.MaximoDias = 30;
                                ListRequestObject.OnlyPaid = true;

                                MBWayPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // MEO MB WAY mirrors MEO MB: deletion is off, the notifications have
                            // SaveJSON on, and listing is enabled with the same key. It also adds
                            // the SMS and recurring flags.
                            case "MEO MB WAY":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.ApiKey = MeioPag.mpo_hashautorizacao;
                                ReferenceRequestObject.OperationType = MeioPag.mpo_hashoperacoes;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_hashretorno;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.Language = MeioPag.mpo_language;
                                ReferenceRequestObject.MP_ID = 33;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.SendSMS = cen.cen_MBWaySMS ?? false;
                                ReferenceRequestObject.CanDelete = false;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;
                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                NotificationObject.SaveJSON = true;

                                ListRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ListRequestObject.MEO_AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                MBWayPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // HiPay MB WAY uses the HiPay MB mapping plus PaymentMethod from
                            // mpo_nomecertificado. Both HiPay MB WAY branches write MP_ID 6,
                            // whereas the other MB WAY branches write 33.
                            case "HIPAY MBWAY":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.EntityID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado;
                                // Runs the same licensing lookup as the HiPay MB branch and needs
                                // the same matching licensed row with a non-null link.
                                using (ESDataModel DataModel = EFLoader.LoadInstance())
                                {
                                    var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                    ReferenceRequestObject.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                                }
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;

                                ListRequestObject.HasList = false;
                                MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // HiPay V1 MB WAY follows the HiPay V1 mapping with PaymentMethod and
                            // the recurring flag. Like HiPay MB WAY, it does not set SendSMS, so
                            // that flag keeps the request object's starting value.
                            case "HIPAY MBWAY V1":
                                ReferenceRequestObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceRequestObject.UserID = MeioPag.mpo_userid;
                                ReferenceRequestObject.Password = MeioPag.mpo_password;
                                ReferenceRequestObject.Entity = MeioPag.mpo_pspid_tpa;
                                ReferenceRequestObject.PaymentMethod = MeioPag.mpo_nomecertificado;
                                ReferenceRequestObject.MP_ID = 6;
                                ReferenceRequestObject.MPO_ID = MeioPag.mpo_id;
                                ReferenceRequestObject.MPO_Descricao = MeioPag.mpo_descricao;
                                ReferenceRequestObject.CanDelete = false;
                                ReferenceRequestObject.Currency = MeioPag.mpo_currency;
                                ReferenceRequestObject.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                NotificationObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                NotificationObject.MPO_ID = MeioPag.mpo_id;
                                NotificationObject.ApiKey = MeioPag.mpo_hashautorizacao;

                                ReferenceDeleteObject.RequestUrl = MeioPag.mpo_urlautorizacao;
                                ReferenceDeleteObject.UserID = MeioPag.mpo_userid;
                                ReferenceDeleteObject.Password = MeioPag.mpo_password;

                                ListRequestObject.HasList = false;
                                MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                            // An unrecognised MB WAY name still adds the centre with a null value,
                            // keeping one key per centre.
                            default:
                                MBWayPaymentReference = null;
                                ReferenceRequestObject = null;
                                ReferenceDeleteObject = null;
                                NotificationObject = null;
                                NotificationFinishObject = null;
                                ListRequestObject = null;
                                MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                                break;
                        }
                    } else
                    {
                        // A disabled MB WAY record gives the same null entry as an unknown name.
                        MBWayPaymentReference = null;
                        ReferenceRequestObject = null;
                        ReferenceDeleteObject = null;
                        NotificationObject = null;
                        NotificationFinishObject = null;
                        ListRequestObject = null;
                        MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                    }
                }
                else
                {
                    // No record matches the centre's MB WAY id, so the centre gets a null entry.
                    MBWayPaymentReference = null;
                    ReferenceRequestObject = null;
                    ReferenceDeleteObject = null;
                    NotificationObject = null;
                    NotificationFinishObject = null;
                    ListRequestObject = null;
                    MBWayProvider.Add(cen.cen_id, MBWayPaymentReference);
                }
            }
            #endregion

            #region Visa

            // Card pass, keyed from cen_Visampoid, which replaces the caller's third dictionary
            // with a new one.
            VisaProvider = new Dictionary<string, IVisaPaymentsReferenceRequest>();

            foreach (spocentros cen in lstCens)
            {
                IVisaPaymentsReferenceRequest VisaReference;
                // Card providers take only a request object and a status object; cards have no
                // delete, notification or list configuration.
                VisaRequestObject VisaRequest = new VisaRequestObject();
                VisaOperationstatusObject VisaResult = new VisaOperationstatusObject();

                // Same first-match lookup rule; a missing record gives a null entry.
                var MeioPag = LstMeiosPagamento.FirstOrDefault(c => c.mpo_id == cen.cen_Visampoid);
                if (MeioPag != null)
                {
                    if (MeioPag.mpo_status ?? true)
                    {
                        switch (MeioPag.mpo_provider.ToUpper())
                        {
                            // SIBS 3-D Secure card: checkout creation goes to mpo_urlautorizacao,
                            // mpo_urloperacoes becomes the CheckoutUrl and mpo_nomecertificado the
                            // PaymentType. Every card branch writes the fixed MP_ID 30.
                            case "SIBS (3DSECURE)":
                                VisaRequest.RequestUrl = MeioPag.mpo_urlautorizacao;
                                VisaRequest.CheckoutUrl = MeioPag.mpo_urloperacoes;
                                VisaRequest.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaRequest.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                VisaRequest.PaymentType = MeioPag.mpo_nomecertificado;
                                VisaRequest.Currency = MeioPag.mpo_currency;
                                VisaRequest.MP_ID = 30;
                                VisaRequest.MPO_ID = MeioPag.mpo_id;
                                VisaRequest.MPO_Descricao = MeioPag.mpo_descricao;
                                VisaRequest.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                // Status queries go to mpo_urloperacoes2, with the same entity and
                                // Authorization header as the request.
                                VisaResult.RequestUrl = MeioPag.mpo_urloperacoes2;
                                VisaResult.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaResult.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                VisaReference = new Shared_Pagamentos_SIBS(VisaRequest, VisaResult);
                                VisaProvider.Add(cen.cen_id, VisaReference);
                                break;
                            // SIBS SPG V2 card adds the Entity from mpo_userid, the OperationType
                            // from mpo_hashoperacoes and mpo_password as ApiKey to the SIBS card
                            // mapping.
                            case "SIBS VISA SPG V2":
                                VisaRequest.RequestUrl = MeioPag.mpo_urlautorizacao;
                                VisaRequest.CheckoutUrl = MeioPag.mpo_urloperacoes;
                                VisaRequest.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaRequest.Entity = MeioPag.mpo_userid;
                                VisaRequest.OperationType = MeioPag.mpo_hashoperacoes;
                                VisaRequest.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                VisaRequest.ApiKey = MeioPag.mpo_password;
                                VisaRequest.PaymentType = MeioPag.mpo_nomecertificado;
                                VisaRequest.Currency = MeioPag.mpo_currency;
                                VisaRequest.MP_ID = 30;
                                VisaRequest.MPO_ID = MeioPag.mpo_id;
                                VisaRequest.MPO_Descricao = MeioPag.mpo_descricao;
                                VisaRequest.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                // In this builder, the SPG V2 status object uses
                                // mpo_urlautorizacao, the same endpoint as the request, together
                                // with the same entity, header and key.
                                VisaResult.RequestUrl = MeioPag.mpo_urlautorizacao;
                                VisaResult.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaResult.AuthorizationHeader = MeioPag.mpo_hashautorizacao;
                                VisaResult.ApiKey = MeioPag.mpo_password;
                                VisaReference = new Shared_Pagamentos_SIBS_SPG(VisaRequest, VisaResult);
                                VisaProvider.Add(cen.cen_id, VisaReference);
                                break;
                            // EasyPay V2 card follows the EasyPay V2 column mapping, but stores
                            // mpo_pspid_tpa as EntityID rather than AccountId.
                            case "EASYPAY VISA V2":
                                VisaRequest.RequestUrl = MeioPag.mpo_urlautorizacao;
                                VisaRequest.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaRequest.ApiKey = MeioPag.mpo_userid;
                                VisaRequest.Entity = MeioPag.mpo_nomecertificado;
                                VisaRequest.OperationType = MeioPag.mpo_hashretorno;
                                VisaRequest.PaymentType = MeioPag.mpo_hashautorizacao;
                                VisaRequest.Currency = MeioPag.mpo_currency;
                                // For this card provider, mpo_language is passed on as the Country
                                // rather than as a language.
                                VisaRequest.Country = MeioPag.mpo_language;
                                VisaRequest.MP_ID = 30;
                                VisaRequest.MPO_ID = MeioPag.mpo_id;
                                VisaRequest.MPO_Descricao = MeioPag.mpo_descricao;
                                VisaRequest.IsReccuring = MeioPag.mpo_recorrente ?? false;

                                // The status object shares the request endpoint and the
                                // EntityID/ApiKey pair.
                                VisaResult.RequestUrl = MeioPag.mpo_urlautorizacao;
                                VisaResult.EntityID = MeioPag.mpo_pspid_tpa;
                                VisaResult.ApiKey = MeioPag.mpo_userid;
                                VisaReference = new Shared_Pagamentos_EasyPayV2(VisaRequest, VisaResult);
                                VisaProvider.Add(cen.cen_id, VisaReference);
                                break;
                            // Any other card provider name still adds the centre with a null
                            // value.
                            default:
                                VisaReference = null;
                                VisaRequest = null;
                                VisaResult = null;
                                VisaProvider.Add(cen.cen_id, VisaReference);
                                break;
                        }
                    } else
                    {
                        // A disabled card record gives the same null entry as an unknown name.
                        VisaReference = null;
                        VisaRequest = null;
                        VisaResult = null;
                        VisaProvider.Add(cen.cen_id, VisaReference);
                    }
                }
                else
                {
                    // No record matches the centre's card id, so the centre gets a null entry.
                    VisaReference = null;
                    VisaRequest = null;
                    VisaResult = null;
                    VisaProvider.Add(cen.cen_id, VisaReference);
                }

            }

            #endregion

            // Publishes the three dictionaries under fixed keys in application-wide state,
            // replacing any earlier entries for every request of the application. This runs only
            // after all three loops finish. An exception in any loop therefore leaves the previous
            // application entries unchanged, while the caller's ref variables already point at the
            // new, partly filled dictionaries. HttpContext.Current must be non-null here.
            HttpContext.Current.Application["MBProvider"] = MBProvider;
            HttpContext.Current.Application["MBWayProvider"] = MBWayProvider;
            HttpContext.Current.Application["VisaProvider"] = VisaProvider;
        }

        /// <summary>
        /// Builds providers from a single record with no centre involved: the record passes through
        /// the MB, MB WAY and card switches in turn. No provider name appears in more than one
        /// switch, so at most one output is non-null. For example, 'easypay mb v2' yields an
        /// EasyPayV2 MBProvider, while MBWayProvider and VisaProvider become null. On normal return
        /// all three outputs are assigned, overwriting whatever the caller passed in. Nothing is
        /// written to application state.
        /// </summary>
        public static void InitMBPaymentInterface(spomeiospagamento_online Pag, ref IMBPaymentsReferenceRequest MBProvider, ref IMBWayPaymentsReferenceRequest MBWayProvider, ref IVisaPaymentsReferenceRequest VisaProvider)
        {
            #region MB

            IMBPaymentsReferenceRequest MBPaymentReference;
            MBReferenceRequestObject ReferenceRequestObject = new MBReferenceRequestObject();
            MBReferenceDeleteObject ReferenceDeleteObject = new MBReferenceDeleteObject();
            MBNotificationObject NotificationObject = new MBNotificationObject();
            MBNotificationFinishObject NotificationFinishObject = new MBNotificationFinishObject();
            MBListRequestObject ListRequestObject = new MBListRequestObject();

            // The same starting values as in the per-centre builder; the branches below override
            // them in the same way.
            NotificationObject.SaveJSON = false;
            ReferenceRequestObject.CanDelete = true;

            ListRequestObject.MaximoDias = int.MaxValue;
            ListRequestObject.HasList = true;
            ListRequestObject.OnlyPaid = false;

            // A null record sets all three outputs to null, the same as a disabled record.
            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    // Same provider names and case-insensitive match as the per-centre builder.
                    // mpo_provider is upper-cased once per section, three times in all, and must
                    // not be null for an enabled record.
                    switch (Pag.mpo_provider.ToUpper())
                    {
                        case "SIBS_MB":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject.Entity = Pag.mpo_userid;
                            ReferenceRequestObject.OperationType = Pag.mpo_hashoperacoes;
                            ReferenceRequestObject.PaymentMethod = Pag.mpo_nomecertificado;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;
                            ReferenceRequestObject.Language = Pag.mpo_language;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;


                            ReferenceDeleteObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceDeleteObject.Entity = Pag.mpo_userid;

                            NotificationObject.Entity = Pag.mpo_userid;
                            NotificationObject.Secret = Pag.mpo_hashretorno;
                            NotificationObject.MPO_ID = Pag.mpo_id;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            // Assigning the ref parameter hands the provider straight to the
                            // caller's variable.
                            MBProvider = MBPaymentReference;
                            break;
                        case "SIBS MB SPG V2":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.ApiKey = Pag.mpo_password;
                            ReferenceRequestObject.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject.Entity = Pag.mpo_userid;
                            ReferenceRequestObject.OperationType = Pag.mpo_hashoperacoes ?? "REFERENCE";
                            // In this builder, PaymentMethod also falls back to 'REFERENCE' when
                            // mpo_nomecertificado is null, alongside the OperationType fallback.
                            ReferenceRequestObject.PaymentMethod = Pag.mpo_nomecertificado ?? "REFERENCE";
                            ReferenceRequestObject.Currency = Pag.mpo_currency;
                            ReferenceRequestObject.Language = Pag.mpo_language;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;


                            ReferenceDeleteObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject.ApiKey = Pag.mpo_password;
                            ReferenceDeleteObject.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceDeleteObject.Entity = Pag.mpo_userid;

                            NotificationObject.Entity = Pag.mpo_userid;
                            NotificationObject.Secret = Pag.mpo_hashretorno;
                            NotificationObject.MPO_ID = Pag.mpo_id;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared_Pagamentos_SIBS_SPG(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // The EasyPay V1 mapping, with its four URL columns, is identical to the
                        // per-centre builder.
                        case "EASYPAY MB":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.CIN = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.UserID = Pag.mpo_userid;
                            ReferenceRequestObject.Password = Pag.mpo_password;
                            ReferenceRequestObject.Entity = Pag.mpo_nomecertificado;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;
                            ReferenceRequestObject.Language = Pag.mpo_language;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject.RequestUrl = Pag.mpo_urloperacoes2;
                            ReferenceDeleteObject.CIN = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject.UserID = Pag.mpo_userid;
                            ReferenceDeleteObject.Password = Pag.mpo_password;
                            ReferenceDeleteObject.Entity = Pag.mpo_nomecertificado;

                            NotificationObject.RequestUrl = Pag.mpo_urloperacoes;
                            NotificationObject.CIN = Pag.mpo_pspid_tpa;
                            NotificationObject.UserID = Pag.mpo_userid;
                            NotificationObject.Password = Pag.mpo_password;
                            NotificationObject.MPO_ID = Pag.mpo_id;

                            NotificationFinishObject.CIN = Pag.mpo_pspid_tpa;
                            NotificationFinishObject.UserID = Pag.mpo_userid;
                            NotificationFinishObject.Password = Pag.mpo_password;

                            ListRequestObject.RequestUrl = Pag.mpo_urloperacoes3;
                            ListRequestObject.EasypayV1_CIN = Pag.mpo_pspid_tpa;
                            ListRequestObject.EasypayV1_UserID = Pag.mpo_userid;
                            ListRequestObject.EasypayV1_Password = Pag.mpo_password;
                            ListRequestObject.EasypayV1_Entity = Pag.mpo_nomecertificado;
                            ListRequestObject.OnlyPaid = true;
                            MBPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // EasyPay V2 again caps listing at 30 days and returns paid entries only.
                        case "EASYPAY MB V2":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.AccountId = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.ApiKey = Pag.mpo_userid;
                            ReferenceRequestObject.Entity = Pag.mpo_nomecertificado;
                            ReferenceRequestObject.OperationType = Pag.mpo_hashretorno;
                            ReferenceRequestObject.PaymentMethod = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;
                            ReferenceRequestObject.Language = Pag.mpo_language;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject.AccountId = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject.ApiKey = Pag.mpo_userid;
                            ReferenceDeleteObject.Entity = Pag.mpo_nomecertificado;

                            NotificationObject.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject.HeaderCode = Pag.mpo_password;
                            NotificationObject.MPO_ID = Pag.mpo_id;

                            ListRequestObject.RequestUrl = Pag.mpo_urloperacoes;
                            ListRequestObject.EasypayV2_AccountId = Pag.mpo_pspid_tpa;
                            ListRequestObject.EasypayV2_ApiKey = Pag.mpo_userid;
                            ListRequestObject.MaximoDias = 30;
                            ListRequestObject.OnlyPaid = true;

                            MBPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // MEO keeps deletion off, notification JSON saved and listing enabled, as
                        // in the per-centre builder.
                        case "MEO MB":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.ApiKey = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject.OperationType = Pag.mpo_hashoperacoes;
                            ReferenceRequestObject.PaymentMethod = Pag.mpo_hashretorno;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;
                            ReferenceRequestObject.Language = Pag.mpo_language;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;

                            NotificationObject.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject.MPO_ID = Pag.mpo_id;
                            NotificationObject.SaveJSON = true;
                            NotificationObject.ApiKey = Pag.mpo_hashautorizacao;

                            ListRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ListRequestObject.MEO_AuthorizationHeader = Pag.mpo_hashautorizacao;
                            MBPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        case "HIPAY MB":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.EntityID = Pag.mpo_userid;
                            ReferenceRequestObject.Password = Pag.mpo_password;
                            ReferenceRequestObject.Entity = Pag.mpo_pspid_tpa;

                            // The same licensing lookup: it opens its own data context and needs a
                            // licensed row with lic_id 100, 120 or 140 and a non-null lic_link.
                            using (ESDataModel DataModel = EFLoader.LoadInstance())
                            {
                                var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                ReferenceRequestObject.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                            }
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;

                            NotificationObject.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject.MPO_ID = Pag.mpo_id;
                            NotificationObject.ApiKey = Pag.mpo_hashautorizacao;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // SIBS CHECKDIGIT uses only the endpoint and the Entity from the record,
                        // with no credentials.
                        case "SIBS CHECKDIGIT":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.Entity = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;

                            NotificationObject.MPO_ID = Pag.mpo_id;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared_Pagamentos_SIBS_CHECKDIGIT(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        case "HIPAY MB V1":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.UserID = Pag.mpo_userid;
                            ReferenceRequestObject.Password = Pag.mpo_password;
                            ReferenceRequestObject.Entity = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;

                            NotificationObject.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject.MPO_ID = Pag.mpo_id;
                            NotificationObject.ApiKey = Pag.mpo_hashautorizacao;

                            ReferenceDeleteObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject.UserID = Pag.mpo_userid;
                            ReferenceDeleteObject.Password = Pag.mpo_password;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // An unmatched name sets MBProvider to null. This is the normal outcome
                        // when the record is an MB WAY or card method, because those names are
                        // handled by the later sections.
                        default:
                            MBPaymentReference = null;
                            ReferenceRequestObject = null;
                            ReferenceDeleteObject = null;
                            NotificationObject = null;
                            NotificationFinishObject = null;
                            ListRequestObject = null;
                            MBProvider = null;
                            break;
                    }
                } else
                {
                    MBPaymentReference = null;
                    ReferenceRequestObject = null;
                    ReferenceDeleteObject = null;
                    NotificationObject = null;
                    NotificationFinishObject = null;
                    ListRequestObject = null;
                    MBProvider = null;
                }
            }
            else
            {
                MBPaymentReference = null;
                ReferenceRequestObject = null;
                ReferenceDeleteObject = null;
                NotificationObject = null;
                NotificationFinishObject = null;
                ListRequestObject = null;
                MBProvider = null;
            }
            #endregion

            #region MBWay

            // The MB WAY locals carry a '2' suffix because the MB section's local names are still
            // in scope within this method.
            IMBWayPaymentsReferenceRequest MBWayPaymentReference;
            MBWayReferenceRequestObject ReferenceRequestObject2 = new MBWayReferenceRequestObject();
            MBWayReferenceDeleteObject ReferenceDeleteObject2 = new MBWayReferenceDeleteObject();
            MBWayNotificationObject NotificationObject2 = new MBWayNotificationObject();
            MBWayNotificationFinishObject NotificationFinishObject2 = new MBWayNotificationFinishObject();
            MBWayListRequestObject ListRequestObject2 = new MBWayListRequestObject();
            MBWayCheckNotificationObject CheckNotificationObject = new MBWayCheckNotificationObject();

            NotificationObject2.SaveJSON = false;
            ReferenceRequestObject2.CanDelete = true;

            ListRequestObject2.MaximoDias = int.MaxValue;
            ListRequestObject2.HasList = true;
            ListRequestObject2.OnlyPaid = false;

            // The same null-record and disabled-record handling as the MB section, now applied to
            // MBWayProvider.
            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    switch (Pag.mpo_provider.ToUpper())
                    {
                        // With no centre there is no SMS flag, and this builder sets no recurring
                        // flag either. Both therefore keep the MB WAY request object's starting
                        // values.
                        case "SIBS_MB_WAY":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject2.Entity = Pag.mpo_userid;
                            ReferenceRequestObject2.OperationType = Pag.mpo_hashoperacoes;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_nomecertificado;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;
                            ReferenceRequestObject2.Language = Pag.mpo_language;
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject2.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject2.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceDeleteObject2.Entity = Pag.mpo_userid;

                            NotificationObject2.Entity = Pag.mpo_userid;
                            NotificationObject2.Secret = Pag.mpo_hashretorno;
                            NotificationObject2.MPO_ID = Pag.mpo_id;

                            ListRequestObject2.HasList = false;
                            MBWayPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2, null);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // This SPG V2 branch builds the check-notification object from
                        // mpo_urloperacoes, the entity and the header. It assigns no ApiKey to any
                        // of its MB WAY objects, and HasList keeps its starting value true.
                        case "SIBS MB WAY SPG V2":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject2.Entity = Pag.mpo_userid;
                            ReferenceRequestObject2.OperationType = Pag.mpo_hashoperacoes;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_nomecertificado ?? "MBWAY";
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;
                            ReferenceRequestObject2.Language = Pag.mpo_language;
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject2.EntityID = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject2.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            ReferenceDeleteObject2.Entity = Pag.mpo_userid;

                            NotificationObject2.Entity = Pag.mpo_userid;
                            NotificationObject2.Secret = Pag.mpo_hashretorno;
                            NotificationObject2.MPO_ID = Pag.mpo_id;

                            CheckNotificationObject.RequestUrl = Pag.mpo_urloperacoes;
                            CheckNotificationObject.EntityID = Pag.mpo_pspid_tpa;
                            CheckNotificationObject.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            MBWayPaymentReference = new Shared_Pagamentos_SIBS_SPG(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2, CheckNotificationObject);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // EasyPay V1 MB WAY uses the same columns and URLs as the per-centre
                        // branch, including RequestUrl2 on the request and delete objects.
                        case "EASYPAY MB WAY":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.RequestUrl2 = Pag.mpo_urloperacoes;
                            ReferenceRequestObject2.CIN = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.UserID = Pag.mpo_userid;
                            ReferenceRequestObject2.Password = Pag.mpo_password;
                            ReferenceRequestObject2.Entity = Pag.mpo_nomecertificado;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;
                            ReferenceRequestObject2.Language = Pag.mpo_language;
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject2.RequestUrl = Pag.mpo_urloperacoes2;
                            ReferenceDeleteObject2.RequestUrl2= Pag.mpo_urloperacoes;
                            ReferenceDeleteObject2.CIN = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject2.UserID = Pag.mpo_userid;
                            ReferenceDeleteObject2.Password = Pag.mpo_password;
                            ReferenceDeleteObject2.Entity = Pag.mpo_nomecertificado;

                            NotificationObject2.RequestUrl = Pag.mpo_urloperacoes;
                            NotificationObject2.CIN = Pag.mpo_pspid_tpa;
                            NotificationObject2.UserID = Pag.mpo_userid;
                            NotificationObject2.Password = Pag.mpo_password;
                            NotificationObject2.MPO_ID = Pag.mpo_id;

                            NotificationFinishObject2.CIN = Pag.mpo_pspid_tpa;
                            NotificationFinishObject2.UserID = Pag.mpo_userid;
                            NotificationFinishObject2.Password = Pag.mpo_password;

                            ListRequestObject2.RequestUrl = Pag.mpo_urloperacoes3;
                            ListRequestObject2.EasypayV1_CIN = Pag.mpo_pspid_tpa;
                            ListRequestObject2.EasypayV1_UserID = Pag.mpo_userid;
                            ListRequestObject2.EasypayV1_Password = Pag.mpo_password;
                            ListRequestObject2.EasypayV1_Entity = Pag.mpo_nomecertificado;
                            ListRequestObject2.OnlyPaid = true;
                            MBWayPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // EasyPay V2 MB WAY uses the paid-only, 30-day list, as in the MB V2
                        // branch.
                        case "EASYPAY MB WAY V2":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.AccountId = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.ApiKey = Pag.mpo_userid;
                            ReferenceRequestObject2.OperationType = Pag.mpo_hashretorno;
                            ReferenceRequestObject2.Entity = Pag.mpo_nomecertificado;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;
                            ReferenceRequestObject2.Language = Pag.mpo_language;
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            ReferenceDeleteObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject2.AccountId = Pag.mpo_pspid_tpa;
                            ReferenceDeleteObject2.ApiKey = Pag.mpo_userid;
                            ReferenceDeleteObject2.Entity = Pag.mpo_nomecertificado;

                            NotificationObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject2.HeaderCode = Pag.mpo_password;
                            NotificationObject2.MPO_ID = Pag.mpo_id;

                            ListRequestObject2.RequestUrl = Pag.mpo_urloperacoes;
                            ListRequestObject2.EasypayV2_AccountId = Pag.mpo_pspid_tpa;
                            ListRequestObject2.EasypayV2_ApiKey = Pag.mpo_userid;
                            ListRequestObject2.MaximoDias = 30;
                            ListRequestObject2.OnlyPaid = true;

                            MBWayPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        case "MEO MB WAY":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.ApiKey = Pag.mpo_hashautorizacao;
                            ReferenceRequestObject2.OperationType = Pag.mpo_hashoperacoes;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_hashretorno;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;
                            ReferenceRequestObject2.Language = Pag.mpo_language;
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;

                            NotificationObject2.ApiKey = Pag.mpo_hashautorizacao;
                            NotificationObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject2.MPO_ID = Pag.mpo_id;
                            NotificationObject2.SaveJSON = true;

                            ListRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ListRequestObject2.MEO_AuthorizationHeader = Pag.mpo_hashautorizacao;
                            MBWayPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // HiPay MB WAY runs the licensing lookup again and, like the per-centre
                        // branch, writes MP_ID 6.
                        case "HIPAY MBWAY":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.EntityID = Pag.mpo_userid;
                            ReferenceRequestObject2.Password = Pag.mpo_password;
                            ReferenceRequestObject2.Entity = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_nomecertificado;
                            using (ESDataModel DataModel = EFLoader.LoadInstance())
                            {
                                var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                ReferenceRequestObject2.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                            }
                            ReferenceRequestObject2.MP_ID = 6;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;

                            NotificationObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject2.MPO_ID = Pag.mpo_id;
                            NotificationObject2.ApiKey = Pag.mpo_hashautorizacao;

                            ListRequestObject2.HasList = false;
                            MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // HiPay V1 MB WAY needs no database access; the request and delete objects
                        // share the record's user and password.
                        case "HIPAY MBWAY V1":
                            ReferenceRequestObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject2.UserID = Pag.mpo_userid;
                            ReferenceRequestObject2.Password = Pag.mpo_password;
                            ReferenceRequestObject2.Entity = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject2.PaymentMethod = Pag.mpo_nomecertificado;
                            ReferenceRequestObject2.MP_ID = 6;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;

                            NotificationObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject2.MPO_ID = Pag.mpo_id;
                            NotificationObject2.ApiKey = Pag.mpo_hashautorizacao;

                            ReferenceDeleteObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceDeleteObject2.UserID = Pag.mpo_userid;
                            ReferenceDeleteObject2.Password = Pag.mpo_password;

                            ListRequestObject2.HasList = false;
                            MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // Reached for every MB and card provider name, which leaves MBWayProvider
                        // null.
                        default:
                            MBWayPaymentReference = null;
                            ReferenceRequestObject2 = null;
                            ReferenceDeleteObject2 = null;
                            NotificationObject2 = null;
                            NotificationFinishObject2 = null;
                            ListRequestObject2 = null;
                            MBWayProvider = null;
                            break;
                    }
                } else
                {
                    MBWayPaymentReference = null;
                    ReferenceRequestObject2 = null;
                    ReferenceDeleteObject2 = null;
                    NotificationObject2 = null;
                    NotificationFinishObject2 = null;
                    ListRequestObject2 = null;
                    MBWayProvider = null;
                }
            }
            else
            {
                MBWayPaymentReference = null;
                ReferenceRequestObject2 = null;
                ReferenceDeleteObject2 = null;
                NotificationObject2 = null;
                NotificationFinishObject2 = null;
                ListRequestObject2 = null;
                MBWayProvider = null;
            }

            #endregion

            #region Visa

            // The card section reuses the names VisaReference, VisaRequest and VisaResult, which
            // no earlier section of this method declares.
            IVisaPaymentsReferenceRequest VisaReference;
            VisaRequestObject VisaRequest = new VisaRequestObject();
            VisaOperationstatusObject VisaResult = new VisaOperationstatusObject();

            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    switch (Pag.mpo_provider.ToUpper())
                    {
                        // SIBS 3-D Secure card with the same mapping as the per-centre builder,
                        // except that no recurring flag is set.
                        case "SIBS (3DSECURE)":
                            VisaRequest.RequestUrl = Pag.mpo_urlautorizacao;
                            VisaRequest.CheckoutUrl = Pag.mpo_urloperacoes;
                            VisaRequest.EntityID = Pag.mpo_pspid_tpa;
                            VisaRequest.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            VisaRequest.PaymentType = Pag.mpo_nomecertificado;
                            VisaRequest.Currency = Pag.mpo_currency;
                            VisaRequest.MP_ID = 30;
                            VisaRequest.MPO_ID = Pag.mpo_id;
                            VisaRequest.MPO_Descricao = Pag.mpo_descricao;

                            VisaResult.RequestUrl = Pag.mpo_urloperacoes2;
                            VisaResult.EntityID = Pag.mpo_pspid_tpa;
                            VisaResult.AuthorizationHeader = Pag.mpo_hashautorizacao;

                            VisaReference = new Shared_Pagamentos_SIBS(VisaRequest, VisaResult);
                            VisaProvider = VisaReference;
                            break;
                        // SIBS SPG V2 card: request mapping as in the per-centre builder, also
                        // without a recurring flag.
                        case "SIBS VISA SPG V2":
                            VisaRequest.RequestUrl = Pag.mpo_urlautorizacao;
                            VisaRequest.CheckoutUrl = Pag.mpo_urloperacoes;
                            VisaRequest.EntityID = Pag.mpo_pspid_tpa;
                            VisaRequest.Entity = Pag.mpo_userid;
                            VisaRequest.OperationType = Pag.mpo_hashoperacoes;
                            VisaRequest.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            VisaRequest.ApiKey = Pag.mpo_password;
                            VisaRequest.PaymentType = Pag.mpo_nomecertificado;
                            VisaRequest.Currency = Pag.mpo_currency;
                            VisaRequest.MP_ID = 30;
                            VisaRequest.MPO_ID = Pag.mpo_id;
                            VisaRequest.MPO_Descricao = Pag.mpo_descricao;

                            // In this builder, the SPG V2 status object uses mpo_urloperacoes2
                            // with mpo_password as ApiKey.
                            VisaResult.RequestUrl = Pag.mpo_urloperacoes2;
                            VisaResult.EntityID = Pag.mpo_pspid_tpa;
                            VisaResult.AuthorizationHeader = Pag.mpo_hashautorizacao;
                            VisaResult.ApiKey = Pag.mpo_password;
                            VisaReference = new Shared_Pagamentos_SIBS_SPG(VisaRequest, VisaResult);
                            VisaProvider = VisaReference;
                            break;
                        // EasyPay V2 card with mpo_language passed on as the Country; it shares
                        // the request endpoint with the status object.
                        case "EASYPAY VISA V2":
                            VisaRequest.RequestUrl = Pag.mpo_urlautorizacao;
                            VisaRequest.EntityID = Pag.mpo_pspid_tpa;
                            VisaRequest.ApiKey = Pag.mpo_userid;
                            VisaRequest.Entity = Pag.mpo_nomecertificado;
                            VisaRequest.OperationType = Pag.mpo_hashretorno;
                            VisaRequest.PaymentType = Pag.mpo_hashautorizacao;
                            VisaRequest.Currency = Pag.mpo_currency;
                            VisaRequest.Country = Pag.mpo_language;
                            VisaRequest.MP_ID = 30;
                            VisaRequest.MPO_ID = Pag.mpo_id;
                            VisaRequest.MPO_Descricao = Pag.mpo_descricao;
                            VisaResult.RequestUrl = Pag.mpo_urlautorizacao;
                            VisaResult.EntityID = Pag.mpo_pspid_tpa;
                            VisaResult.ApiKey = Pag.mpo_userid;
                            VisaReference = new Shared_Pagamentos_EasyPayV2(VisaRequest, VisaResult);
                            VisaProvider = VisaReference;
                            break;
                        // Reached for every MB and MB WAY provider name, which leaves VisaProvider
                        // null.
                        default:
                            VisaReference = null;
                            VisaRequest = null;
                            VisaResult = null;
                            VisaProvider = null;
                            break;
                    }
                } else
                {
                    VisaReference = null;
                    VisaRequest = null;
                    VisaResult = null;
                    VisaProvider = null;
                }
            }
            else
            {
                VisaReference = null;
                VisaRequest = null;
                VisaResult = null;
                VisaProvider = null;
            }
            #endregion
        }

        /// <summary>
        /// Same three-section shape and outputs as InitMBPaymentInterface, but most branches write
        /// literal endpoints, entities and credentials instead of reading the record. From Pag they
        /// keep mpo_id and mpo_descricao and, in some branches, mpo_currency and
        /// mpo_hashautorizacao. Fewer names are handled: the SPG V2 names, and every card name
        /// except SIBS (3DSECURE), end with a null output. The HiPay branches still query the
        /// licensing table, so this variant also needs the database.
        /// </summary>
        public static void InitMBPaymentInterfaceTestGaltalor(spomeiospagamento_online Pag, ref IMBPaymentsReferenceRequest MBProvider, ref IMBWayPaymentsReferenceRequest MBWayProvider, ref IVisaPaymentsReferenceRequest VisaProvider)
        {
            #region MB

            IMBPaymentsReferenceRequest MBPaymentReference;
            MBReferenceRequestObject ReferenceRequestObject = new MBReferenceRequestObject();
            MBReferenceDeleteObject ReferenceDeleteObject = new MBReferenceDeleteObject();
            MBNotificationObject NotificationObject = new MBNotificationObject();
            MBNotificationFinishObject NotificationFinishObject = new MBNotificationFinishObject();
            MBListRequestObject ListRequestObject = new MBListRequestObject();

            // The same starting values as in the other builders. Most branches here fill only the
            // request object, so these values reach the provider unchanged.
            NotificationObject.SaveJSON = false;
            ReferenceRequestObject.CanDelete = true;

            ListRequestObject.MaximoDias = int.MaxValue;
            ListRequestObject.HasList = true;
            ListRequestObject.OnlyPaid = false;

            // A null or disabled record still nulls all three outputs, as in the other builders.
            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    switch (Pag.mpo_provider.ToUpper())
                    {
                        // SIBS_MB fills only the request object. The delete, notification and list
                        // objects keep their starting values, including HasList true, because this
                        // branch does not override them.
                        case "SIBS_MB":
                            ReferenceRequestObject.RequestUrl = "https://test.oppwa.com/v1/payments";
                            ReferenceRequestObject.EntityID = "<SIBS_TEST_ENTITY_ID>";
                            ReferenceRequestObject.AuthorizationHeader = "Bearer <SIBS_TEST_ACCESS_TOKEN>";
                            ReferenceRequestObject.Entity = "25002";
                            ReferenceRequestObject.OperationType = "SIBS_MULTIBANCO";
                            ReferenceRequestObject.PaymentMethod = "PA";
                            ReferenceRequestObject.Currency = "EUR";
                            ReferenceRequestObject.Language = "PT";
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;

                            MBPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // EasyPay V1 fills only the request object; the delete, notification,
                        // finish and list objects are passed with their starting values.
                        case "EASYPAY MB":
                            ReferenceRequestObject.RequestUrl = "https://test.easypay.pt/_s/api_easypay_01BG.php";
                            ReferenceRequestObject.CIN = "<EASYPAY_TEST_CIN>";
                            ReferenceRequestObject.UserID = "<EASYPAY_TEST_USER>";
                            ReferenceRequestObject.Password = "<EASYPAY_TEST_PASSWORD>";
                            ReferenceRequestObject.Entity = "10111";
                            ReferenceRequestObject.Currency = "EUR";
                            ReferenceRequestObject.Language = "PT";
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;

                            MBPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // EasyPay V2 sets no Currency or Language, so these keep the request
                        // object's starting values, and the other objects are passed unfilled.
                        case "EASYPAY MB V2":
                            ReferenceRequestObject.RequestUrl = "https://api.test.easypay.pt/2.0/single";
                            ReferenceRequestObject.AccountId = "<EASYPAY_V2_TEST_ACCOUNT_ID>";
                            ReferenceRequestObject.ApiKey = "<EASYPAY_V2_TEST_API_KEY>";
                            ReferenceRequestObject.Entity = "<EASYPAY_V2_TEST_ENTITY>";
                            ReferenceRequestObject.OperationType = "sale";
                            ReferenceRequestObject.PaymentMethod = "mb";
                            ReferenceRequestObject.OperationType = "sale";
                            ReferenceRequestObject.PaymentMethod = "mb";
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;

                            MBPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // MEO fills the request object with literals and turns CanDelete off; its
                        // notification object keeps SaveJSON false.
                        case "MEO MB":
                            ReferenceRequestObject.RequestUrl = "https://services.sandbox.meowallet.pt/api/v2/";
                            ReferenceRequestObject.ApiKey = "WalletPT <MEO_TEST_API_KEY>";
                            ReferenceRequestObject.OperationType = "PAYMENT";
                            ReferenceRequestObject.PaymentMethod = "MB";
                            ReferenceRequestObject.Currency = "EUR";
                            ReferenceRequestObject.Language = "PT";
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;

                            MBPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // Literal user, password, entity and payment method replace the record's
                        // columns. The notification address still comes from the licensing table,
                        // which needs the same matching licensed row.
                        case "HIPAY MB":
                            ReferenceRequestObject.RequestUrl = "https://comprafacil2.hipay.pt/webservice-test/comprafacilWS.asmx?WSDL";
                            ReferenceRequestObject.EntityID = "<HIPAY_TEST_USER>";
                            ReferenceRequestObject.Password = "<HIPAY_TEST_PASSWORD>";
                            ReferenceRequestObject.Entity = "11249";
                            ReferenceRequestObject.PaymentMethod = "96";
                            using (ESDataModel DataModel = EFLoader.LoadInstance())
                            {
                                var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                ReferenceRequestObject.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                            }
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;

                            MBPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // SIBS CHECKDIGIT is handled exactly as in InitMBPaymentInterface and
                        // reads its endpoint and Entity from the record.
                        case "SIBS CHECKDIGIT":
                            ReferenceRequestObject.RequestUrl = Pag.mpo_urlautorizacao;
                            ReferenceRequestObject.Entity = Pag.mpo_pspid_tpa;
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;

                            NotificationObject.MPO_ID = Pag.mpo_id;

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared_Pagamentos_SIBS_CHECKDIGIT(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // HiPay V1 uses literal endpoint and credential values, shared by the
                        // request, notification and delete objects. Entity is not set, while
                        // Currency and the notification ApiKey still come from the record.
                        case "HIPAY MB V1":
                            ReferenceRequestObject.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            ReferenceRequestObject.UserID = "<HIPAY_V1_TEST_USER>";
                            ReferenceRequestObject.Password = "<HIPAY_V1_TEST_PASSWORD>";
                            ReferenceRequestObject.MP_ID = 6;
                            ReferenceRequestObject.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject.CanDelete = false;
                            ReferenceRequestObject.AllowsHours = false;
                            ReferenceRequestObject.Currency = Pag.mpo_currency;

                            NotificationObject.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            NotificationObject.MPO_ID = Pag.mpo_id;
                            NotificationObject.ApiKey = Pag.mpo_hashautorizacao;

                            ReferenceDeleteObject.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            ReferenceDeleteObject.UserID = "<HIPAY_V1_TEST_USER>";
                            ReferenceDeleteObject.Password = "<HIPAY_V1_TEST_PASSWORD>";

                            ListRequestObject.HasList = false;
                            MBPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject, ReferenceDeleteObject, NotificationObject, NotificationFinishObject, ListRequestObject);
                            MBProvider = MBPaymentReference;
                            break;
                        // SIBS MB SPG V2 and every MB WAY or card name end here with a null
                        // MBProvider.
                        default:
                            MBPaymentReference = null;
                            ReferenceRequestObject = null;
                            ReferenceDeleteObject = null;
                            NotificationObject = null;
                            NotificationFinishObject = null;
                            ListRequestObject = null;
                            MBProvider = null;
                            break;
                    }
                }
                else
                {
                    MBPaymentReference = null;
                    ReferenceRequestObject = null;
                    ReferenceDeleteObject = null;
                    NotificationObject = null;
                    NotificationFinishObject = null;
                    ListRequestObject = null;
                    MBProvider = null;
                }
            }
            else
            {
                MBPaymentReference = null;
                ReferenceRequestObject = null;
                ReferenceDeleteObject = null;
                NotificationObject = null;
                NotificationFinishObject = null;
                ListRequestObject = null;
                MBProvider = null;
            }
            #endregion

            #region MBWay


            // This MB WAY section has no check-notification object, because none of its branches
            // builds an SPG V2 provider.
            IMBWayPaymentsReferenceRequest MBWayPaymentReference;
            MBWayReferenceRequestObject ReferenceRequestObject2 = new MBWayReferenceRequestObject();
            MBWayReferenceDeleteObject ReferenceDeleteObject2 = new MBWayReferenceDeleteObject();
            MBWayNotificationObject NotificationObject2 = new MBWayNotificationObject();
            MBWayNotificationFinishObject NotificationFinishObject2 = new MBWayNotificationFinishObject();
            MBWayListRequestObject ListRequestObject2 = new MBWayListRequestObject();


            NotificationObject2.SaveJSON = false;
            ReferenceRequestObject2.CanDelete = true;

            ListRequestObject2.MaximoDias = int.MaxValue;
            ListRequestObject2.HasList = true;
            ListRequestObject2.OnlyPaid = false;

            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    switch (Pag.mpo_provider.ToUpper())
                    {
                        // SIBS_MB_WAY fills only the request object and passes null as the
                        // check-notification argument.
                        case "SIBS_MB_WAY":
                            ReferenceRequestObject2.RequestUrl = "https://test.oppwa.com/v1/payments";
                            ReferenceRequestObject2.EntityID = "<SIBS_TEST_ENTITY_ID>";
                            ReferenceRequestObject2.AuthorizationHeader = "Bearer <SIBS_TEST_ACCESS_TOKEN>";
                            ReferenceRequestObject2.Entity = "25002";
                            ReferenceRequestObject2.OperationType = "MBWAY";
                            ReferenceRequestObject2.PaymentMethod = "DB";
                            ReferenceRequestObject2.Currency = "EUR";
                            ReferenceRequestObject2.Language = "PT";
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            MBWayPaymentReference = new Shared_Pagamentos_SIBS(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2, null);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // EasyPay V1 MB WAY sets two literal request endpoints, RequestUrl and
                        // RequestUrl2; the delete, notification, finish and list objects stay
                        // unfilled.
                        case "EASYPAY MB WAY":
                            ReferenceRequestObject2.RequestUrl = "https://test.easypay.pt/_s/api_easypay_01BG.php";
                            ReferenceRequestObject2.RequestUrl2 = "https://test.easypay.pt/_s/api_easypay_05AG.php";
                            ReferenceRequestObject2.CIN = "<EASYPAY_TEST_CIN>";
                            ReferenceRequestObject2.UserID = "<EASYPAY_TEST_USER>";
                            ReferenceRequestObject2.Password = "<EASYPAY_TEST_PASSWORD>";
                            ReferenceRequestObject2.Entity = "10111";
                            ReferenceRequestObject2.Currency = "EUR";
                            ReferenceRequestObject2.Language = "PT";
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            MBWayPaymentReference = new Shared_Pagamentos_EasyPayV1(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // EasyPay V2 MB WAY is built from literals, with a request endpoint that
                        // differs from the MB V2 branch; the other objects keep their starting
                        // values.
                        case "EASYPAY MB WAY V2":
                            ReferenceRequestObject2.RequestUrl = "https://api.test.easypay.pt/2.0/report/transactions";
                            ReferenceRequestObject2.AccountId = "<EASYPAY_V2_TEST_ACCOUNT_ID>";
                            ReferenceRequestObject2.ApiKey = "<EASYPAY_V2_TEST_API_KEY>";
                            ReferenceRequestObject2.Entity = "<EASYPAY_V2_TEST_ENTITY>";
                            ReferenceRequestObject2.OperationType = "sale";
                            ReferenceRequestObject2.PaymentMethod = "mbw";
                            ReferenceRequestObject2.Currency = "EUR";
                            ReferenceRequestObject2.Language = "PT";
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;

                            MBWayPaymentReference = new Shared_Pagamentos_EasyPayV2(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // MEO MB WAY fills only the request object, with CanDelete off, like the
                        // MB branch.
                        case "MEO MB WAY":
                            ReferenceRequestObject2.RequestUrl = "https://services.sandbox.meowallet.pt/api/v2/";
                            ReferenceRequestObject2.ApiKey = "WalletPT <MEO_TEST_API_KEY>";
                            ReferenceRequestObject2.OperationType = "PAYMENT";
                            ReferenceRequestObject2.PaymentMethod = "MBWAY";
                            ReferenceRequestObject2.Currency = "EUR";
                            ReferenceRequestObject2.Language = "PT";
                            ReferenceRequestObject2.MP_ID = 33;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;

                            MBWayPaymentReference = new Shared_Pagamentos_MEO(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // Literal credentials go into the request, but the notification object
                        // still takes mpo_urlautorizacao and mpo_hashautorizacao from the record,
                        // and the licensing lookup still runs.
                        case "HIPAY MBWAY":
                            ReferenceRequestObject2.RequestUrl = "https://mbway.hipay.pt/MBWayWebservice-test/MBWayV2.svc?singleWsdl";
                            ReferenceRequestObject2.EntityID = "<HIPAY_TEST_USER>";
                            ReferenceRequestObject2.Password = "<HIPAY_TEST_PASSWORD>";
                            ReferenceRequestObject2.Entity = "11249";
                            ReferenceRequestObject2.PaymentMethod = "96";
                            using (ESDataModel DataModel = EFLoader.LoadInstance())
                            {
                                var lic = DataModel.licenciamento.Where(c => c.lic_licenciado == true && (c.lic_id == 100 || c.lic_id == 120 || c.lic_id == 140)).FirstOrDefault().lic_link;
                                ReferenceRequestObject2.RequestUrl2 = lic + (lic.EndsWith("/") ? "" : "/") + "Payments/PayNotifications";
                            }
                            ReferenceRequestObject2.MP_ID = 6;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;

                            NotificationObject2.RequestUrl = Pag.mpo_urlautorizacao;
                            NotificationObject2.MPO_ID = Pag.mpo_id;
                            NotificationObject2.ApiKey = Pag.mpo_hashautorizacao;

                            ListRequestObject2.HasList = false;
                            MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPay(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // HiPay V1 MB WAY shares one literal endpoint and credential pair across
                        // the request, notification and delete objects; Currency and the
                        // notification ApiKey come from the record.
                        case "HIPAY MBWAY V1":
                            ReferenceRequestObject2.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            ReferenceRequestObject2.UserID = "<HIPAY_V1_TEST_USER>";
                            ReferenceRequestObject2.Password = "<HIPAY_V1_TEST_PASSWORD>";
                            ReferenceRequestObject2.MP_ID = 6;
                            ReferenceRequestObject2.MPO_ID = Pag.mpo_id;
                            ReferenceRequestObject2.MPO_Descricao = Pag.mpo_descricao;
                            ReferenceRequestObject2.CanDelete = false;
                            ReferenceRequestObject2.Currency = Pag.mpo_currency;

                            NotificationObject2.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            NotificationObject2.MPO_ID = Pag.mpo_id;
                            NotificationObject2.ApiKey = Pag.mpo_hashautorizacao;

                            ReferenceDeleteObject2.RequestUrl = "https://secure-gateway.hipay-tpp.com/rest/v1";
                            ReferenceDeleteObject2.UserID = "<HIPAY_V1_TEST_USER>";
                            ReferenceDeleteObject2.Password = "<HIPAY_V1_TEST_PASSWORD>";

                            ListRequestObject2.HasList = false;
                            MBWayPaymentReference = new Shared.Pagamentos.HiPay.HiPayV1(ReferenceRequestObject2, ReferenceDeleteObject2, NotificationObject2, NotificationFinishObject2, ListRequestObject2);
                            MBWayProvider = MBWayPaymentReference;
                            break;
                        // Every unhandled name, including SIBS MB WAY SPG V2 and all MB and card
                        // names, leaves MBWayProvider null.
                        default:
                            MBWayPaymentReference = null;
                            ReferenceRequestObject2 = null;
                            ReferenceDeleteObject2 = null;
                            NotificationObject2 = null;
                            NotificationFinishObject2 = null;
                            ListRequestObject2 = null;
                            MBWayProvider = null;
                            break;
                    }
                }
                else
                {
                    MBWayPaymentReference = null;
                    ReferenceRequestObject2 = null;
                    ReferenceDeleteObject2 = null;
                    NotificationObject2 = null;
                    NotificationFinishObject2 = null;
                    ListRequestObject2 = null;
                    MBWayProvider = null;
                }
            }
            else
            {
                MBWayPaymentReference = null;
                ReferenceRequestObject2 = null;
                ReferenceDeleteObject2 = null;
                NotificationObject2 = null;
                NotificationFinishObject2 = null;
                ListRequestObject2 = null;
                MBWayProvider = null;
            }

            #endregion

            #region Visa

            // The card locals carry a '2' suffix; this is the only provider this section can
            // build.
            IVisaPaymentsReferenceRequest VisaReference2;
            VisaRequestObject VisaRequest2 = new VisaRequestObject();
            VisaOperationstatusObject VisaResult2 = new VisaOperationstatusObject();

            if (Pag != null)
            {
                if (Pag.mpo_status ?? true)
                {
                    // Only SIBS (3DSECURE) is recognised here, and it is checked with an if rather
                    // than a switch. The SPG V2 and EasyPay card names give a null VisaProvider.
                    if (Pag.mpo_provider.ToUpper() == "SIBS (3DSECURE)")
                    {
                        VisaRequest2.RequestUrl = "https://test.oppwa.com/v1/checkouts";
                        VisaRequest2.CheckoutUrl = "https://test.oppwa.com/v1/paymentWidgets.js";
                        VisaRequest2.EntityID = "<SIBS_TEST_ENTITY_ID>";
                        VisaRequest2.AuthorizationHeader = "Bearer <SIBS_TEST_ACCESS_TOKEN>";
                        VisaRequest2.PaymentType = "DB";
                        VisaRequest2.Currency = "EUR";
                        VisaRequest2.MP_ID = 30;
                        VisaRequest2.MPO_ID = Pag.mpo_id;
                        VisaRequest2.MPO_Descricao = Pag.mpo_descricao;

                        // The status object points at a literal base endpoint, with the same
                        // entity and header literals as the request.
                        VisaResult2.RequestUrl = "https://test.oppwa.com/";
                        VisaResult2.EntityID = "<SIBS_TEST_ENTITY_ID>";
                        VisaResult2.AuthorizationHeader = "Bearer <SIBS_TEST_ACCESS_TOKEN>";

                        VisaReference2 = new Shared_Pagamentos_SIBS(VisaRequest2, VisaResult2);
                        VisaProvider = VisaReference2;
                    }
                    else
                    {
                        // Any other provider name leaves VisaProvider null.
                        VisaReference2 = null;
                        VisaRequest2 = null;
                        VisaResult2 = null;
                        VisaProvider = null;
                    }
                }
                else
                {
                    VisaReference2 = null;
                    VisaRequest2 = null;
                    VisaResult2 = null;
                    VisaProvider = null;
                }
            }
            else
            {
                VisaReference2 = null;
                VisaRequest2 = null;
                VisaResult2 = null;
                VisaProvider = null;
            }

            #endregion
        }
    }
}
