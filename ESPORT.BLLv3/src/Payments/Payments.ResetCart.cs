/*
 * Cancels the pending payment tied to a shopping cart before a new payment method is requested,
 * and builds the payment document. ResetCart reads the cart's emission detail and picks the MB or
 * MB WAY provider whose MPO_ID matches it. It then either deletes the reference or, for MB WAY,
 * first asks whether the payment was already made. A paid MB WAY payment stops the reset with an
 * ExpectationFailed fault; otherwise the detail is marked with psd_concluido 3. PaymentMade runs
 * the same paid check for either provider type, and GetDocument fetches a merged A4 document
 * through Documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Pagamentos.Interfaces;
using Document = ESPORT.Contracts.Document;
using ESPORT.Resources;

namespace ESPORT.BLLv3.Payments
{
    /// <summary>
    /// Classe que implementa a criação de referências de pagamento e notificação de pagamento
    /// </summary>
    public partial class Payments : BaseManager
    {
        #region Methods

        /// <summary>
        /// l is the culture passed to GetResourceWithCulture for the fault messages; the change to
        /// the detail is made on the entity only, and this method does not save it.
        /// </summary>
        private void ResetCart(portalcarrinhocompras_master mast, Dictionary<string, IMBPaymentsReferenceRequest> MBProviders, Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProviders, string l)
        {
            var det = mast.spoPagServEmissoesDetalhes;
           
            
            // Only a detail that has a provider id and psd_concluido of 0 is sent to a provider;
            // any other detail, or none, goes straight to the final marking.
            if (det != null && !string.IsNullOrWhiteSpace(det.psd_sibsid) && det.psd_concluido == 0)
            {
                // Stays false unless the MB WAY provider reports the payment as made; every
                // exception in the block below is swallowed, which also leaves it false.
                var success = false;

                try
                {
                    // The first non-null provider whose MPO_ID equals psd_mpoid is used, and MB
                    // providers are tried before MB WAY ones.
                    if (MBProviders.Any(c => c.Value != null && c.Value.MBBaseRequest.MPO_ID == det.psd_mpoid))
                    {
                        var prov = MBProviders.FirstOrDefault(c => c.Value != null && c.Value.MBBaseRequest.MPO_ID == det.psd_mpoid).Value;

                        // When the provider does not allow deletion, the reference is left as it
                        // is; success is not set in this branch, so an MB reference never raises
                        // the faults below.
                        if (prov.MBBaseRequest.CanDelete)
                        {
                            var objDel = prov.MBBaseDelete;

                            // A new delete object copies the provider's connection settings and
                            // adds this detail's ids; psd_valormin.Value throws when it has no
                            // value, and the outer catch absorbs that.
                            var objDel2 = new MBReferenceDeleteObject
                            {
                                RequestUrl = objDel.RequestUrl,
                                AccountId = objDel.AccountId,
                                ApiKey = objDel.ApiKey,
                                CIN = objDel.CIN,
                                UserID = objDel.UserID,
                                Password = objDel.Password,
                                EntityID = objDel.EntityID,
                                AuthorizationHeader = objDel.AuthorizationHeader,
                                Entity = objDel.Entity,
                                ProviderID = det.psd_sibsid,
                                OrderID = det.psd_idtransacao?.ToString(),
                                Reference = det.psd_referencia.ToString(),
                                Value = det.psd_valormin.Value
                            };

                            try
                            {
                                prov.DeleteMBReference(objDel2);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else if (MBWayProviders.Any(c => c.Value != null && c.Value.MBWayBaseRequest.MPO_ID == det.psd_mpoid))
                    {
                        var prov = MBWayProviders.FirstOrDefault(c => c.Value != null && c.Value.MBWayBaseRequest.MPO_ID == det.psd_mpoid).Value;

                        // The provider's own check object is reused, with this detail's provider
                        // id set on it, before the notification check.
                        var objDel = prov.MBWayBaseCheckNotification;

                        objDel.ProviderID = det.psd_sibsid;

                        success = prov.CheckNotification(objDel).Success;

                        if (!success)
                        {
                            try
                            {
                                prov.MBWayBaseDelete.ProviderID = det.psd_sibsid;
                                prov.MBWayBaseDelete.OrderID = det.psd_idtransacao.GetValueOrDefault().ToString();
                                // The reference is zero-padded to nine digits, so 12345 becomes
                                // "000012345"; on the line above, a missing transaction id becomes
                                // "0".
                                prov.MBWayBaseDelete.Reference = det.psd_referencia.ToString()?.PadLeft(9, '0');
                                prov.MBWayBaseDelete.Value = det.psd_valormin.Value;

                                prov.DeleteMBWayReference(prov.MBWayBaseDelete);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                }

                if (success)
                {
                    // A missing spoconf row 840, or a value of "1", selects the message with a
                    // wait time; any other value selects the message asking the user to contact
                    // the administrative services.
                    var sp = db.spoconf.FirstOrDefault(c => c.spo_id == 840);
                    var resetAllowed = sp == null || sp.spo_valor == "1";

                    sp = db.spoconf.FirstOrDefault(c => c.spo_id == 841);
                    // The wait comes from spoconf row 841 when that row exists, otherwise "30",
                    // and fills the placeholder in the message.
                    var minutes = sp != null ? sp.spo_valor : "30";

                    // Both paths throw, so a paid MB WAY payment never reaches the marking at the
                    // end.
                    if (!resetAllowed)
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal
                                .NaoEPossivelPedirNovoMeioDePagamentoOPagamentoFoiEfetuadoComSucessoMasOSistemaNaoProcessouOMesmoPorFavorEntreEmContactoComOsServicosAdministrativos, l),
                            HttpStatusCode.ExpectationFailed);
                    else
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal
                                .NaoEPossivelPedirNovoMeioDePagamentoOPagamentoFoiEfetuadoComSucessoMasOSistemaNaoProcessouOMesmoPorFavorAguardeAteUmMaximoDe_MinutosCasoOPagamentoAindaNaoEstejaProcessadoEntreEmContactoComOsNossosServicos, l,
                                new List<string> {minutes}),
                            HttpStatusCode.ExpectationFailed);
                }
            }

            // Reached after a deletion attempt, or when no provider was contacted, and sets 3 even
            // if the deletion call failed.
            if (mast.spoPagServEmissoesDetalhes != null) mast.spoPagServEmissoesDetalhes.psd_concluido = 3;
        }

        /// <summary>
        /// Asks the provider that made the detail's MB reference or MB WAY payment (by its MPO_ID)
        /// whether it was paid, as ResetCart asks it.
        /// </summary>
        private static bool PaymentMade(spoPagServEmissoesDetalhes det, Dictionary<string, IMBPaymentsReferenceRequest> MBProviders, Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProviders)
        {
            // MB providers are searched before MB WAY ones, and the first non-null provider with a
            // matching MPO_ID is asked.
            var mb = MBProviders.Values.FirstOrDefault(c => c != null && c.MBBaseRequest.MPO_ID == det.psd_mpoid);
            if (mb != null)
            {
                var check = mb.MBBaseCheckNotification;
                check.ProviderID = det.psd_sibsid;
                return mb.CheckNotification(check).Success;
            }

            var mbWay = MBWayProviders.Values.FirstOrDefault(c => c != null && c.MBWayBaseRequest.MPO_ID == det.psd_mpoid);
            // A detail whose MPO_ID matches no provider counts as not paid.
            if (mbWay == null)
                return false;
            var checkWay = mbWay.MBWayBaseCheckNotification;
            checkWay.ProviderID = det.psd_sibsid;
            return mbWay.CheckNotification(checkWay).Success;
        }

        /// <summary>
        /// Retorna a informação do documento criado
        /// </summary>
        /// <returns>Documento</returns>
        /// <param name="documentId">Document identifier.</param>
        /// <param name="culture">Idioma do documento</param>
        private List<Document> GetDocument(string documentId, string culture)
        {
            var inputParam = new DocumentInputParameters
            {
                Action = Actions.PreenxerCamposEPedido,
                DocumentLayout = (short) LayoutTypes.A4,
                DocumentReturnType = (short) DocumentReturnTypes.Colocar_Meio_Pagamento_Caixa_ND_Certidao_Inscricao,
                Language = culture,
                MergeAllToOne = true
            };

            // The documents returned by GetDocuments for this id and these parameters are copied
            // into a list.
            return new Documents.Documents().GetDocuments(documentId, inputParam).ToList();
        }

        #endregion
    }

}
