/*
 * Builds a Contracts.UserShopping view for one cart entity. It projects the cart with LINQ to
 * Objects from a one-element array and returns the single result. The displayed status combines
 * the caller's requested status with the cart's stored state and expiry. Activity lines are built
 * here from package, enrollment and tax data, while tickets, debts, reservations and services come
 * from ShoppingCartManager.ReturnList. The cart's payment details decide whether the MB reference
 * or MB Way fields are filled. The MBWayProviders dictionary supplies a switch-to-MB-Way option
 * only for pending carts that are paid by reference.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Pagamentos.Interfaces;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Integration;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// Builds the shopping order view for the member portal: status, cart lines grouped by
        /// package type, payment details, invoices and any mobile-wallet switch on offer, for
        /// the given cart.
        /// </summary>
        public Contracts.UserShopping GetUserShopping(portalcarrinhocompras_master cart, UserShoppingInputParameters input, Dictionary<string, IMBWayPaymentsReferenceRequest> MBWayProviders)
        {
            // The expiry test in Status compares this value, which is current UTC moved forward
            // one hour, directly with ccm_validade. MBReference fields are filled only when
            // psd_mpid is PS, with the reference left-padded to nine digits (12345 becomes
            // 000012345). For any other or missing method, MBReference.PaymentType reports MBWay.
            // Invoice uses the cart's own documents when there are any, and otherwise takes those
            // linked through the payment details. Because the source array has one element, the
            // final .ToList()[0] returns that single projected order.
            var now = DateTime.Now.ToUniversalTime().AddHours(1);

            // The projection runs as LINQ to Objects over the one cart, which is what allows the ?.
            // operators, the resource lookups and Taxes.GetPaymentPeriods inside it. The nested
            // db.portalpacotes lookup for the family runs as a separate query for each activity
            // line. Tickets, debts, reservations and services are the cart manager's own lists.
            return
                (
                    from p in new[] { cart }
                    let full = ShoppingCartManager.ShoppingCartManager.ReturnList(this.db, p.ccm_id, input.Language)
                    select new Contracts.UserShopping
                    {
                        // Status is chosen in this order: a requested ExpiredAndWithoutPayment or
                        // Confirmed wins outright. Otherwise, a stored Pending cart whose
                        // ccm_validade is at or before now reports ExpiredAndWithoutPayment.
                        // Otherwise, the stored ccm_estado is cast to ShoppingCartStatus, so it
                        // must have a value. Example: stored Pending with validade 10:00 and now
                        // 10:30 gives ExpiredAndWithoutPayment, while validade 11:00 gives
                        // Pending. A null ccm_validade makes the lifted <= false, so the stored
                        // state is used. TotalValue falls back to 0 when ccm_valortotal is null.
                        Id = p.ccm_id,
                        Date = p.ccm_dtinsert,
                        Status = input.Status == ShoppingCartStatus.ExpiredAndWithoutPayment ? ShoppingCartStatus.ExpiredAndWithoutPayment.ToString()
                                : input.Status == ShoppingCartStatus.Confirmed ? ShoppingCartStatus.Confirmed.ToString()
                                : (p.ccm_validade <= now && p.ccm_estado == (int)ShoppingCartStatus.Pending) ? ShoppingCartStatus.ExpiredAndWithoutPayment.ToString()
                                : ((ShoppingCartStatus)p.ccm_estado.Value).ToString(),
                        Cart = new ShoppingCart
                        {
                            Currency = Internal.Currency,
                            CurrencySymbol = Internal.CurrencySymbol,
                            TotalValue = p.ccm_valortotal ?? 0,
                            Expiration = p.ccm_validade,
                            Activities = (from a in p.portalcarrinhocompras.Where(c => c.cc_pactipo == (int)ShoppingCartItemTypes.Activity)
                                    let family = a.portalpacotes.pac_familiapacid != null
                                        ? this.db.portalpacotes.FirstOrDefault(c => c.pac_id == a.portalpacotes.pac_familiapacid)
                                        : null
                                    select new ShoppingCartActivityItem
                                    {
                                        // Only lines whose cc_pactipo equals Activity reach here.
                                        // Each one reads its package, its enrollment
                                        // (spoinscricoes) and that enrollment's tax, and cc_insid
                                        // and ins_indid are read with .Value, so both must be set.
                                        // HasContract is true only when the tax, its document and
                                        // the contract model all exist. ContractSigned treats a
                                        // null ins_assutente as 0, and EnrollmentCanceledDate is
                                        // filled only when ins_jacancelou is true. Missing tax
                                        // ages default to 0 and 100, and family order and card
                                        // sizes default to 1. The center description comes through
                                        // the enrollment's project, while its Id comes from the
                                        // line's own spocentros.
                                        PackageId = a.portalpacotes.pac_id,
                                        PackageExclusionGroup = a.portalpacotes.pac_grupo,
                                        Title = a.portalpacotes.pac_titulo,
                                        Text = a.portalpacotes.pac_texto,
                                        Subtitle = a.portalpacotes.pac_subtitulo,
                                        Footer = a.portalpacotes.pac_rodape,
                                        Quantity = a.cc_qt,
                                        HasContract = a.spoinscricoes.spotaxas?.spotaxdocumentos?.spocontratosmodelos != null,//tem contrato associado
                                        ContractSigned = (a.spoinscricoes.ins_assutente ?? 0) == 1,//contrato assinado?
                                        EnrollmentId  = a.cc_insid.Value,
                                        StartDate = a.spoinscricoes.ins_inicio,
                                        EnrollmentPersonId = a.spoinscricoes.ins_indid.Value,
                                        EnrollmentCanceled = a.spoinscricoes.ins_jacancelou == true,
                                        EnrollmentCanceledDate = a.spoinscricoes.ins_jacancelou == true
                                        ? a.spoinscricoes.ins_cancelarem : (DateTime?) null,
                                        Family = family != null ? new Activity
                                                                                             {
                                                                                                 Id = family.pac_id,
                                                                                                 Title = family.pac_titulo,
                                                                                                 Subtitle = family.pac_subtitulo,
                                                                                                 Text = family.pac_texto,
                                                                                                 Footer = family.pac_rodape,
                                                                                                 Mobile = family.pac_mobile,
                                                                                                 Popup = family.pac_popup,
                                                                                                 StartDate = family.pac_inicio,
                                                                                                 EndDate = family.pac_termino,
                                                                                                 Favorite = family.pac_favorito ?? false,
                                                                                                 Order = family.pac_ordem ?? 1,
                                                                                                 CardSizePortal = family.pac_tamanhoportal ?? 1,
                                                                                                 CardSizeSA = family.pac_tamanhosa ?? 1,
                                                                                                 Filter = family.pac_filtro,
                                                                                                 Translations =
                                                                                                    family.portalpacotes_traducoes.Select(c => new ActivityTranslation
                                                                                                    {
                                                                                                        LanguageCode = c.tpac_paisid,
                                                                                                        Title = c.tpac_titulo,
                                                                                                        Subtitle = c.tpac_subtitulo,
                                                                                                        Footer = c.tpac_rodape,
                                                                                                        Text = c.tpac_texto,
                                                                                                        Mobile = c.tpac_mobile,
                                                                                                        Popup = c.tpac_popup
                                                                                                    }).ToList(),
                                                                                                 Images = family.portalpacotes_images.Select(c => new ActivityImage
                                                                                                 {
                                                                                                     Id = c.Id,
                                                                                                     Name = c.FileName,
                                                                                                     Description = c.ImageDescription,
                                                                                                     Title = c.ImageTitle,
                                                                                                     MimeType = c.MimeType
                                                                                                 }).ToList()
                                                                                             } : null,
                                        Tax = new Tax
                                        {
                                            Description = a.spoinscricoes.spotaxas.tax_descricao,
                                            Id = a.spoinscricoes.spotaxas.tax_id,
                                            Price = a.spoinscricoes.spotaxas.tax_preco,
                                            Periodicity = Utilities.GetResourceWithCulture(typeof(Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                                            MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                                            Type = a.spoinscricoes.spotaxas.tax_tipo,
                                            StartDate = (DateTime)a.spoinscricoes.spotaxas.tax_inicio,
                                            EndDate = (DateTime)a.spoinscricoes.spotaxas.tax_termino,
                                            MinimumAge = a.spoinscricoes.spotaxas.tax_idademin ?? 0,
                                            MaximumAge = a.spoinscricoes.spotaxas.tax_idademax ?? 100,
                                            Center = new Center
                                            {
                                                Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                                Id = a.spocentros.cen_id
                                            },
                                            PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                                        },
                                        Value = a.cc_valor.GetValueOrDefault(0),
                                        DebtDescription = a.cc_debtdesc,
                                        Translations = a.portalpacotes.portalpacotes_traducoes.Select(c => new ActivityTranslation
                                        {
                                                LanguageCode = c.tpac_paisid,
                                                Title = c.tpac_titulo,
                                                Subtitle = c.tpac_subtitulo,
                                                Footer = c.tpac_rodape,
                                                Text = c.tpac_texto,
                                                Mobile = c.tpac_mobile,
                                                Popup = c.tpac_popup
                                        }).ToList(),
                                        Images = a.portalpacotes.portalpacotes_images.Select(c => new ActivityImage
                                        {
                                                Id = c.Id,
                                                Name = c.FileName,
                                                Description = c.ImageDescription,
                                                Title = c.ImageTitle,
                                                MimeType = c.MimeType
                                        }).ToList()
                                    }).ToList(),
                            Tickets = full.Tickets,
                            Debts = full.Debts,
                            Reservations = full.Reservations,
                            Services = full.Services
                        },
                        PaymentType = new Contracts.PaymentType
                        {
                            Id = p.spoPagServEmissoesDetalhes?.psd_mpid,
                            Description = p.spoPagServEmissoesDetalhes?.spomeiospagamento?.mp_descricao
                        },
                        MBReference = new MBReference
                        {
                            Id = p.spoPagServEmissoesDetalhes?.psd_id,
                            Entity = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? p.spoPagServEmissoesDetalhes?.psd_entidade : null,
                            Reference = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? p.spoPagServEmissoesDetalhes?.psd_referencia.ToString().PadLeft(9, '0') : null,
                            PaymentLimitDate = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? p.spoPagServEmissoesDetalhes?.psd_datalimite : null,
                            Value = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? p.spoPagServEmissoesDetalhes?.psd_valormin : null,
                            SIBSId = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? p.spoPagServEmissoesDetalhes?.psd_sibsid : null,
                            PaymentType = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? (byte)ESPORT.Enums.PaymentType.PS : (byte)ESPORT.Enums.PaymentType.MBWay
                        },
                        MBWay = new ESPORT.Contracts.MBWay
                        {
                            PhoneNumber = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.MBWay ? p.spoPagServEmissoesDetalhes?.psd_MBWayPhone : null,
                            SIBSId = p.spoPagServEmissoesDetalhes?.psd_mpid == (int)ESPORT.Enums.PaymentType.MBWay ? p.spoPagServEmissoesDetalhes?.psd_sibsid : null
                        },
                        Documents = new List<Contracts.Document>(),
                        Invoice = p.spodocumentos_master != null && p.spodocumentos_master.Count > 0
                                ? p.spodocumentos_master.Select(c => c.MainInvoice).ToList()
                                : (p.spoPagServEmissoesDetalhes?.spoPagServDetalhesDocumentos?.Select(c => c.spodocumentos_master.MainInvoice).ToList()),
                        UpdatePaymentMethods = p.ccm_estado != (int)ShoppingCartStatus.Pending
                        || p.spoPagServEmissoesDetalhes?.psd_mpid != (int)ESPORT.Enums.PaymentType.PS ? new List<PaymentMethod>() :
                        MBWayProviders == null
                        || !MBWayProviders.Any(c => c.Value.MBWayBaseRequest.CanDelete)
                        || !MBWayProviders.FirstOrDefault(c=> c.Value.MBWayBaseRequest.CanDelete).Value.MBWayBaseRequest.CanDelete ? new List<PaymentMethod> ()
                        : new List<PaymentMethod> {
                            new PaymentMethod
                            {
                                // UpdatePaymentMethods stays empty unless the cart is stored as
                                // Pending and its current payment is a PS reference. It also stays
                                // empty when MBWayProviders is null or has no provider whose
                                // MBWayBaseRequest.CanDelete is true. Otherwise it offers exactly
                                // one MB Way method, built from the first such provider in
                                // dictionary enumeration order. Provider is that provider's
                                // runtime namespace with the "Shared.Pagamentos." prefix removed,
                                // and MBWayMinutesToAccept comes from its ValidadeMinutos. A cart
                                // without payment details has a null psd_mpid, which is not PS, so
                                // it also gets the empty list.
                                Id = MBWayProviders.FirstOrDefault(c=> c.Value.MBWayBaseRequest.CanDelete).Value.MBWayBaseRequest.MPO_ID,
                                Description = MBWayProviders.FirstOrDefault(c=> c.Value.MBWayBaseRequest.CanDelete).Value.MBWayBaseRequest.MPO_Descricao,
                                Provider = MBWayProviders.FirstOrDefault(c=> c.Value.MBWayBaseRequest.CanDelete).Value.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                                PaymentType = (int)ESPORT.Enums.PaymentType.MBWay,
                                PaymentTypeDescription = External.MBWay,
                                MBWayMinutesToAccept = MBWayProviders.FirstOrDefault(c=> c.Value.MBWayBaseRequest.CanDelete).Value.MBWayBaseRequest.ValidadeMinutos
                            }
                        }
                    }
                ).ToList()[0];
        }

    }
}
