/*
 * Builds the checkout view of one shopping cart that belongs to a user: the cart header and
 * status, its items grouped by kind, MB reference or MBWay payment data, and invoice lines.
 * UserCheckout reads the user's cart rows, narrowed to input.Id when one is given. It then
 * switches to in-memory LINQ, projects each row into a Contracts.UserShopping and returns the
 * first one, or null when no row matches. Only cart items with cc_estado equal to 1 are listed,
 * and each list picks items by which link column is set, so one item can fit more than one list.
 * Invoice lines come from the cart's own documents when it has any, otherwise from the documents
 * of its payment emission, and are null when neither exists.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using ESPORT.Interfaces;
using eCom.DataContracts;
using eCom.Interfaces;
using ESPORT.DataModel;
using Shared.Utils.Utilities;
using Shared.Pagamentos.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using Shared.Utils.Interfaces;
using ESPORT.Resources;
using ESPORT.BLL;
using ESPORT.Attributes;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// Gets the shopping cart with its items, payment details and invoices
        /// </summary>
        public ESPORT.Contracts.UserShopping UserCheckout(UserShoppingInputParameters input)
        {
            // Captured once so that every expiry check in the projection compares against the same
            // local instant. For example, a Pending cart whose ccm_validade is 10:00 is reported
            // as Cancelled when now is 10:05, unless input.Status has already forced Cancelled or
            // Open.
            var now = DateTime.Now;
            // A keyed collection of MBWay provider requests. UpdatePaymentMethods searches its
            // values for a provider whose MPO_Descricao contains the Vodafone resource text,
            // comparing both strings in upper case so the match ignores case.
            var MBWayProviders = new Dictionary<string, IMBWayPaymentsReferenceRequest>();
            // The projection runs in memory because of AsEnumerable, so the null-conditional
            // operators, resource lookups and Taxes.GetPaymentPeriods below work as plain C#.
            // Only the carts of input.UserId are read, and only cart input.Id when it is given.
            // FirstOrDefault returns null when there is no such cart row.
            return (from a in db.portalcarrinhocompras_master.Where(c => c.ccm_userid == input.UserId && (input.Id == null || c.ccm_id == input.Id)).AsEnumerable()
                    select new ESPORT.Contracts.UserShopping()
                    {
                        // Status is chosen in a fixed order. An input.Status of Cancelled or Open
                        // overrides the stored state; otherwise an expired Pending cart reads
                        // Cancelled; otherwise ccm_estado is cast to ShoppingCartStatus and named,
                        // so a value with no enum member comes out as its number. MBReference
                        // fills its details only for payment method 6 and MBWay only for method
                        // 33. The reference is left-padded to nine digits, so 12345 becomes
                        // "000012345". MBReference.PaymentType is 6 for method 6 and 33 for any
                        // other method, including a cart with no payment emission.
                        Id = a.ccm_id,
                        Date = a.ccm_dtinsert,
                        Status = input.Status == ShoppingCartStatus.Cancelled ? ShoppingCartStatus.Cancelled.ToString() :
                                 input.Status == ShoppingCartStatus.Open ? ShoppingCartStatus.Open.ToString() :
                                 a.ccm_validade <= now && (a.ccm_estado == (int?)ShoppingCartStatus.Pending) ? ShoppingCartStatus.Cancelled.ToString() :
                                 ((ShoppingCartStatus)a.ccm_estado).ToString(),
                        Cart = new ESPORT.Contracts.ShoppingCart()
                        {
                            Currency = ESPORT.Resources.Internal.Currency,
                            CurrencySymbol = ESPORT.Resources.Internal.CurrencySymbol,
                            Expiration = a.ccm_validade,
                            TotalValue = a.ccm_valortotal.GetValueOrDefault(),
                            Activities = a.portalcarrinhocompras.Where(c => c.cc_estado == 1 && c.cc_pacote == true).Select(a =>
                            {
                                // The family package named by pac_familiapacid, fetched with its
                                // own query for each activity item because the projection already
                                // runs in memory. When there is no family id, or no package
                                // matches it, this stays null and Family below is null.
                                var it = a.portalpacotes.pac_familiapacid != null ? db.portalpacotes.FirstOrDefault(c => c.pac_id == a.portalpacotes.pac_familiapacid) : null;
                                // Several fields have fixed fallbacks. ContractSigned is true only
                                // when ins_assutente is 1, with null counting as 0. HasContract
                                // needs the enrollment's tax, its document and its contract model
                                // all to be present. The cancel date is kept only when
                                // ins_jacancelou is true. Missing tax ages become 0 and 100.
                                // cc_insid, ins_indid, tax_inicio and tax_termino are read with
                                // .Value, so a null in any of them throws
                                // InvalidOperationException. Center takes its description from the
                                // enrollment's center project but its Id from the item's own
                                // center.
                                return new ShoppingCartActivityItem()
                                {
                                    PackageId = a.portalpacotes.pac_id,
                                    PackageExclusionGroup = a.portalpacotes.pac_grupo,
                                    Title = a.portalpacotes.pac_titulo,
                                    Text = a.portalpacotes.pac_texto,
                                    Subtitle = a.portalpacotes.pac_subtitulo,
                                    Footer = a.portalpacotes.pac_rodape,
                                    Quantity = a.cc_qt,
                                    HasContract = a.spoinscricoes.spotaxas?.spotaxdocumentos?.spocontratosmodelos != null,
                                    ContractSigned = a.spoinscricoes.ins_assutente.GetValueOrDefault(0) == 1,
                                    EnrollmentId = a.cc_insid.Value,
                                    StartDate = a.spoinscricoes.ins_inicio,
                                    EnrollmentPersonId = a.spoinscricoes.ins_indid.Value,
                                    EnrollmentCanceled = a.spoinscricoes.ins_jacancelou == true,
                                    EnrollmentCanceledDate = a.spoinscricoes.ins_jacancelou == true ? a.spoinscricoes.ins_cancelarem : null,
                                    Family = it != null ? new Activity()
                                    {
                                        Id = it.pac_id,
                                        Title = it.pac_titulo,
                                        Subtitle = it.pac_subtitulo,
                                        Text = it.pac_texto,
                                        Footer = it.pac_rodape,
                                        Mobile = it.pac_mobile,
                                        Popup = it.pac_popup,
                                        StartDate = it.pac_inicio,
                                        EndDate = it.pac_termino,
                                        Favorite = it.pac_favorito.GetValueOrDefault(false),
                                        Order = it.pac_ordem.GetValueOrDefault(1),
                                        CardSizePortal = it.pac_tamanhoportal.GetValueOrDefault(1),
                                        CardSizeSA = it.pac_tamanhosa.GetValueOrDefault(1),
                                        Filter = it.pac_filtro,
                                        Translations = it.portalpacotes_traducoes.Select(c => new ActivityTranslation()
                                        {
                                            LanguageCode = c.tpac_paisid,
                                            Title = c.tpac_titulo,
                                            Subtitle = c.tpac_subtitulo,
                                            Footer = c.tpac_rodape,
                                            Text = c.tpac_texto,
                                            Mobile = c.tpac_mobile,
                                            Popup = c.tpac_popup
                                        }).ToList(),
                                        Images = it.portalpacotes_images.Select(c => new ActivityImage()
                                        {
                                            Id = c.Id,
                                            Name = c.FileName,
                                            Description = c.ImageDescription,
                                            Title = c.ImageTitle,
                                            MimeType = c.MimeType,
                                        }).ToList(),

                                    } : null,
                                    Tax = new ESPORT.Contracts.Tax()
                                    {
                                        Description = a.spoinscricoes.spotaxas.tax_descricao,
                                        Id = a.spoinscricoes.spotaxas.tax_id,
                                        Price = a.spoinscricoes.spotaxas.tax_preco,
                                        Periodicity = ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), a.spoinscricoes.spotaxas.tax_unidmed, input.Language),
                                        MeasureUnitOfUse = a.spoinscricoes.spotaxas.tax_unidut,
                                        Type = a.spoinscricoes.spotaxas.tax_tipo,
                                        StartDate = a.spoinscricoes.spotaxas.tax_inicio.Value,
                                        EndDate = a.spoinscricoes.spotaxas.tax_termino.Value,
                                        MinimumAge = a.spoinscricoes.spotaxas.tax_idademin.GetValueOrDefault(0),
                                        MaximumAge = a.spoinscricoes.spotaxas.tax_idademax.GetValueOrDefault(100),
                                        Center = new ESPORT.Contracts.Center()
                                        {
                                            Description = a.spoinscricoes.spocenproj.spocentros.cen_descricao,
                                            Id = a.spocentros.cen_id,
                                        },
                                        PaymentPeriods = Taxes.GetPaymentPeriods(a.spoinscricoes.spotaxas, a.spoinscricoes, input.Language)
                                    },
                                    Value = a.cc_valor.GetValueOrDefault(),
                                    DebtDescription = a.cc_debtdesc,
                                    Translations = a.portalpacotes.portalpacotes_traducoes.Select(c => new ActivityTranslation()
                                    {
                                        LanguageCode = c.tpac_paisid,
                                        Title = c.tpac_titulo,
                                        Subtitle = c.tpac_subtitulo,
                                        Footer = c.tpac_rodape,
                                        Text = c.tpac_texto,
                                        Mobile = c.tpac_mobile,
                                        Popup = c.tpac_popup
                                    }).ToList(),
                                    Images = a.portalpacotes.portalpacotes_images.Select(c => new ActivityImage()
                                    {
                                        Id = c.Id,
                                        Name = c.FileName,
                                        Description = c.ImageDescription,
                                        Title = c.ImageTitle,
                                        MimeType = c.MimeType,
                                    }).ToList()
                                };
                            }).ToList(),
                            Tickets = a.portalcarrinhocompras.Where(c => c.cc_estado == 1 && c.cc_assid != null).ToList().Select(a => new ShoppingCartTicketItem()
                            {
                                RoomTitle = a.spopocts.spofasamasta.spolocass?.locass_zonasala?.loczon_titulo,
                                TicketDescription = a.spopocts.tpocts_titulo,
                                ActivityName = a.spopocts?.ctmcts_ocorrencia?.spoactividadeplaneada?.spoactividade?.portalpacotes?.pac_titulo,
                                ActivityUnitName = a.spopocts?.ctmcts_ocorrencia?.spoactividadeplaneada?.spoactividade?.spocenproj.spocentros.cen_descricao,
                                ActivityDate = a.spopocts?.ctmcts_ocorrencia?.occ_data,
                                ActivityStartTime = a.spopocts?.ctmcts_ocorrencia?.occ_inicio,
                                ActivityEndTime = a.spopocts?.ctmcts_ocorrencia?.occ_fim,
                                Id = a.cc_id,
                                ActivityId = a.cc_assid,
                                ProductId = a.cc_pid,
                                Quantity = a.cc_qt,
                                VAT = a.cc_vat,
                                Value = a.cc_valor,
                                DebtDescription = a.cc_debtdesc,
                                SeatDescription = a.spopocts.tsla_lug_titulo,
                                BuyerCustomerTaxID = a.spopocts.spo_NomeAdquirente,
                                NIF = a.spopocts.spo_NifAdquirente,
                                PersonDocumentId = a.spobilhetes.bi_pessoadoc,
                                TicketDescription2 = a.spopocts.Descricao,

                                CustomerAddress = a.spopocts.spo_MoradaAdquirente,
                                CustomerCity = a.spopocts.spo_LocalidadeAdquirente,
                                CustomerCountry = a.spopocts?.tsla_sto?.tsin_pai_id,
                                CustomerPostCode = a.spopocts?.spo_CodPostalAdquirente,
                            }).ToList(),
                            Debts = a.portalcarrinhocompras.Where(c => c.cc_estado == 1 && c.cc_debtid != null).ToList().Select(a => new ShoppingCartDebtItem()
                            {
                                Date = a.spodividapagamentos.DebtPaymentDate,
                                PeriodString = a.spodividapagamentos != null && a.spodividasreembolso != null ? ESPORT.Resources.Utilities.GetResource(typeof(ESPORT.Resources.External), "Refund") : a.spodividapagamentos != null && a.spodividaspassivos != null ? ESPORT.Resources.External.Debt : null,
                                Id = a.cc_id,
                                ProductId = a.cc_pid,
                                Quantity = a.cc_qt,
                                VAT = a.cc_vat,
                                Value = a.cc_valor,
                                DebtDescription = a.cc_debtdesc,
                                DebtId = a.cc_debtid,
                            }).ToList(),
                            Reservations = a.portalcarrinhocompras.Where(c => c.cc_estado == 1 && (c.cc_resid != null || c.spoPagServEmissoesDetalhes?.psg_resid != null)).ToList().Select(a =>
                            {
                                // An item counts as a reservation when it names one directly
                                // through cc_resid or through its payment emission's psg_resid.
                                // Date and times come from the direct reservation when cc_resid is
                                // set; otherwise they are read through the emission detail's
                                // reservation payment, which must then exist. ResidentId and
                                // ResidentDescription use only the direct reservation and its
                                // jogging area, so they are null for items reached through the
                                // emission.
                                return new ShoppingCartReservationItem()
                                {
                                    Date = a.cc_resid != null ? a.spoalugueres_master.aluf_data : a.spoPagServEmissoesDetalhes.spoReservasPagamentos.spoalugueres_master.aluf_data,
                                    StartTime = a.cc_resid != null ? a.spoalugueres_master.aluf_inicio : a.spoPagServEmissoesDetalhes.spoReservasPagamentos.spoalugueres_master.aluf_inicio,
                                    EndTime = a.cc_resid != null ? a.spoalugueres_master.aluf_fim : a.spoPagServEmissoesDetalhes.spoReservasPagamentos.spoalugueres_master.aluf_fim,
                                    ResidentId = a.spoalugueres_master?.aluf_joggingid,
                                    ResidentDescription = a.spoalugueres_master?.locarz_areasjogging?.locare_titulo,
                                    Id = a.cc_id,
                                    ProductId = a.cc_pid,
                                    Quantity = a.cc_qt,
                                    VAT = a.cc_vat,
                                    Value = a.cc_valor,
                                    DebtDescription = a.cc_debtdesc,
                                };
                            }).ToList(),
                            Services = a.portalcarrinhocompras.Where(c => c.cc_estado == 1 && (c.cc_resid == null && c.cc_assid == null && c.cc_debtid == null && c.cc_insid == null && c.cc_pacote == false)).ToList().Select(a => new ShoppingCartServiceItem()
                            {
                                Id = a.cc_id,
                                ProductId = a.cc_pid,
                                Quantity = a.cc_qt,
                                VAT = a.cc_vat,
                                Value = a.cc_valor,
                                DebtDescription = a.cc_debtdesc,
                                RequiredDocuments = new List<ESPORT.Contracts.CustomerPersonDocument>()
                            }).ToList()
                        },
                        PaymentType = new Contracts.PaymentType()
                        {
                            Id = a.spoPagServEmissoesDetalhes?.psd_mpid,
                            Description = a.spoPagServEmissoesDetalhes?.spomeiospagamento?.mp_descricao
                        },
                        MBReference = new ESPORT.Contracts.MBReference()
                        {
                            Id = a.spoPagServEmissoesDetalhes?.psd_id,
                            Entity = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? a.spoPagServEmissoesDetalhes?.psd_entidade : null,
                            Reference = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? a.spoPagServEmissoesDetalhes?.psd_referencia.ToString().PadLeft(9, '0') : null,
                            PaymentLimitDate = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? (DateTime?)a.spoPagServEmissoesDetalhes?.psd_datalimite : null,
                            Value = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? a.spoPagServEmissoesDetalhes?.psd_valormin : null,
                            SIBSId = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? (int?)a.spoPagServEmissoesDetalhes?.psd_sibsid : null,
                            PaymentType = (a.spoPagServEmissoesDetalhes?.psd_mpid == 6) ? 6 : 33
                        },
                        MBWay = new ESPORT.Contracts.MBWay()
                        {
                            PhoneNumber = (a.spoPagServEmissoesDetalhes?.psd_mpid == 33) ? a.spoPagServEmissoesDetalhes?.psd_MBWayPhone : null,
                            SIBSId = (a.spoPagServEmissoesDetalhes?.psd_mpid == 33) ? (int?)a.spoPagServEmissoesDetalhes?.psd_sibsid : null
                        },
                        Documents = new List<Document>(),
                        Invoice = a.spodocumentos_master != null && a.spodocumentos_master.Count > 0 ? a.spodocumentos_master.Select(a =>
                        $@"{a.spoDocumentosSeries.dse_tipoid}-{a.spoDocumentosSeries.dse_numero}-1 - {Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), ESPORT.Utilities.DocNames(
                                $@"{ESPORT.Resources.External.portuguesePortugal}|{ESPORT.Resources.External.Documents.documents}", a.spoDocumentosSeries.dse_tipoid, a.doc_documento))} {a.doc_documento} {a.doc_dtdoc}").ToList()
                         : a.spoPagServEmissoesDetalhes?.spoPagServDetalhesDocumentos?.Select(a => $@"{a.spodocumentos_master.spoDocumentosSeries.dse_tipoid}-{a.spodocumentos_master.spoDocumentosSeries.dse_numero}-1 - {Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), ESPORT.Utilities.DocNames(
                                $@"{ESPORT.Resources.External.portuguesePortugal}|{ESPORT.Resources.External.Documents.documents}", a.spodocumentos_master.spoDocumentosSeries.dse_tipoid, a.spodocumentos_master.doc_documento))} {a.spodocumentos_master.doc_documento} {a.spodocumentos_master.doc_dtdoc}").ToList(),
                        UpdatePaymentMethods = a.ccm_estado == (int?)ShoppingCartStatus.Pending && a.spoPagServEmissoesDetalhes?.psd_mpid == 6 ?
                            MBWayProviders == null || !MBWayProviders.Any(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())) || !MBWayProviders.FirstOrDefault(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())).Value.MBWayBaseRequest.CanDelete ? new List<ESPORT.Contracts.PaymentMethod>() :
                            new List<ESPORT.Contracts.PaymentMethod>() { new ESPORT.Contracts.PaymentMethod()
                            {
                                // One MBWay option (payment type 33) is offered only for a Pending
                                // cart paid by MB reference (method 6), and only when the
                                // providers include one whose description matches the Vodafone
                                // text and whose CanDelete is true. In every other case the list
                                // is empty. Each field repeats the same FirstOrDefault lookup, so
                                // all of them read from the first matching provider. Provider is
                                // that provider's runtime type namespace with the
                                // "Shared.Pagamentos." prefix removed, so a type in
                                // Shared.Pagamentos.Sample yields "Sample".
                                Id = MBWayProviders.FirstOrDefault(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())).Value.MBWayBaseRequest.MPO_ID,
                                Description = MBWayProviders.FirstOrDefault(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())).Value.MBWayBaseRequest.MPO_Descricao,
                                Provider = MBWayProviders.FirstOrDefault(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())).Value.GetType().Namespace.ToString().Replace("Shared.Pagamentos.", ""),
                                PaymentType = 33,
                                PaymentTypeDescription = ESPORT.Resources.External.MBWay,
                                MBWayMinutesToAccept = MBWayProviders.FirstOrDefault(a => a.Value.MBWayBaseRequest.MPO_Descricao.ToUpper().Contains(ESPORT.Resources.BLL.Vodafone.ToUpper())).Value.MBWayBaseRequest.ValidadeMinutos
                            }}
                        : new List<ESPORT.Contracts.PaymentMethod>()
                    }).FirstOrDefault();
        }
    }
}
