/*
 * Builds a user's shopping history as a list of orders, each with a cart split into tickets,
 * activities, debts, reservations and services. It loads cart masters either by status, over the
 * last fifteen days and optionally one user, or by a single cart id. It drops some state-2 carts,
 * then walks the rest newest first and sorts each cart line into one or more category lists by
 * which package or inscription it references and its tax unit. Prices and refunds are divided by a
 * factor chosen from tax_iva_id, carts with no items are skipped, and each list is sorted before
 * the order is added.
 */
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ESPORT.BLLv3.Users
{
    public partial class UserShopping : BaseManager
    {
        /// <summary>
        /// Returns an empty list when no cart matches. A non-null id narrows the status queries to
        /// that id, and input.Status is written back when it defaults.
        /// </summary>
        public async Task<IEnumerable<Contracts.UserShopping>> GetUserShoppingAsync(Guid? id, UserShoppingInputParameters input)
        {
            // Result list, returned as is when nothing is loaded or every cart is filtered out or
            // empty.
            List<Contracts.UserShopping> orders = new List<Contracts.UserShopping>();
            // With neither a status nor a cart id, the query falls back to pending carts, and the
            // default is stored on the caller's input object. When both are set, Status wins and
            // input.Id is ignored.
            if (input.Status == null && input.Id == null)
                input.Status = UserShoppingStatus.Pending;

            // Stays null for a status value outside the three handled cases; the null-conditional
            // filter and count check below then turn that into an empty result.
            List<portalcarrinhocompras_master> sgnShoppingMasterSector = null;
            // Status lookups use a cutoff of midnight fifteen days before now. For example, a call
            // at 14:30 on the 20th passes 00:00 on the 5th.
            if (input.Status != null)
            {
                switch (input.Status.Value)
                {
                    // Canceled carts, restricted to the given id when one is passed.
                    case UserShoppingStatus.Canceled:
                        if (id == null)
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetCanceledAsync(DateTime.Now.AddDays(-15).Date).ConfigureAwait(false);
                        else
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetCanceledAsync(DateTime.Now.AddDays(-15).Date, id).ConfigureAwait(false);
                        break;
                    // Concluded carts, same cutoff and optional id as the other branches.
                    case UserShoppingStatus.Concluded:
                        if (id == null)
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetConcludedAsync(DateTime.Now.AddDays(-15).Date).ConfigureAwait(false);
                        else
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetConcludedAsync(DateTime.Now.AddDays(-15).Date, id).ConfigureAwait(false);
                        break;
                    // Pending carts; this is also the path taken by the default set above.
                    case UserShoppingStatus.Pending:
                        if (id == null)
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetPendingAsync(DateTime.Now.AddDays(-15).Date).ConfigureAwait(false);
                        else
                            sgnShoppingMasterSector = await PortalCarrinhomasterGetPendingAsync(DateTime.Now.AddDays(-15).Date, id).ConfigureAwait(false);
                        break;
                }
            }
            else if (input.Id != null)
            {
                // Single-cart lookup by id, wrapped in a list so the rest of the method treats it
                // like a query result. A null result is removed by the filter below.
                sgnShoppingMasterSector = new List<portalcarrinhocompras_master> { await PortalCarrinhomasterGetAsync(input.Id.Value).ConfigureAwait(false) };
            }

            // Drops null entries. Carts in state 2 are kept only when they have payment emission
            // details whose method is not MultiBanco; state-2 carts without those details are
            // dropped too.
            sgnShoppingMasterSector = sgnShoppingMasterSector?.Where(c => c != null && (c.ccm_estado != 2 ||
                (c.ccm_estado == 2 && c.spoPagServEmissoesDetalhes != null && c.spoPagServEmissoesDetalhes.psd_mpid != (int)MethodPaymentType.MultiBanco))).ToList();

            // From here every surviving cart becomes one order, unless all its category lists end
            // up empty.
            if (sgnShoppingMasterSector != null && sgnShoppingMasterSector.Count > 0)
            {
                // Newest insert date first; pending results keep this order because only concluded
                // and canceled results are re-sorted at the end.
                foreach (portalcarrinhocompras_master c in sgnShoppingMasterSector.OrderByDescending(c => c.ccm_dtinsert))
                {
                    // A fresh order and cart per master. Sections starts empty and is not filled
                    // anywhere in this method.
                    Contracts.UserShopping order = new Contracts.UserShopping();
                    order.Cart = new ShoppingCart();
                    order.Cart.Sections = new List<ShoppingCartSection>();
                    //Ingressos
                    bool? refunded = false;
                    // Ticket lines are the ones carrying a ticket package; the remaining
                    // categories pick lines by other fields.
                    List<portalcarrinhocompras> tickets = c.portalcarrinhocompras.Where(a => a.portalbilpacotes != null).ToList();
                    if (tickets.Count > 0)
                    {
                        // First non-null root id among the ticket lines; lines under any other
                        // root are skipped by the next loop. For example, lines with roots A, A, B
                        // and null keep the two A lines and the null one.
                        Guid? rootAssembId = tickets.Where(t => t.cc_guid_raiz != null).Select(t => t.cc_guid_raiz).FirstOrDefault();

                        foreach (portalcarrinhocompras ticket in tickets.Where(a => a.cc_guid_raiz == null || a.cc_guid_raiz == rootAssembId))
                        {
                            // Description fallback order: the requested language, then pt-PT, then
                            // the first translation of any language, then empty string.
                            string ticketDesc = string.Empty;
                            if (ticket.portalbilpacotes.portalbilpacotes_traducoes.FirstOrDefault(g => g.idioma.ISOCode == input.Language) != null)
                            {
                                // traducao encontrada para o idioma selecionado
                                ticketDesc = ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.DESCRICAO).FirstOrDefault() ?? string.Empty;
                            }
                            else if (ticket.portalbilpacotes.portalbilpacotes_traducoes.FirstOrDefault(g => g.idioma.ISOCode == "pt-PT") != null)
                            {
                                // traducao não encontrada utiliza-se o pt-PT
                                ticketDesc = ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.DESCRICAO).FirstOrDefault() ?? string.Empty;
                            }
                            else
                            {
                                // traducao não encontrada então buscamos a primeira
                                ticketDesc = ticket.portalbilpacotes.portalbilpacotes_traducoes.Select(k => k.DESCRICAO).FirstOrDefault() ?? string.Empty;
                            }

                            // Title and Subtitle use only the requested language and then pt-PT,
                            // so they can be null where the description found a third translation.
                            // Image takes the first image whose type defines the image and is max
                            // size; Thumb takes the first max-size THUMB image.
                            order.Cart.Tickets.Add(new ShoppingCartTicketItem
                            {
                                RootAssemblyId = ticket.cc_guid_raiz,
                                ItemId = ticket.spoinscricoes.ins_guid,
                                ItemType = ShoppingCartSectionCode.RegisterCode.ToString(),
                                PackageId = ticket.portalbilpacotes.PackageId,
                                Image = new FileDto
                                {
                                    DirectoryName = ticket.portalbilpacotes.portalbilpacotes_images.Where(i => i.Image.ImageType.DefinesImagem == true && i.MaxSize == true).Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                    FileName = ticket.portalbilpacotes.portalbilpacotes_images.Where(i => i.Image.ImageType.DefinesImagem == true && i.MaxSize == true).Select(i => i.Image.File.Name).FirstOrDefault()
                                },
                                Thumb = new FileDto
                                {
                                    DirectoryName = ticket.portalbilpacotes.portalbilpacotes_images.Where(i => i.Image.ImageType.CODE == "THUMB" && i.MaxSize == true).Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                    FileName = ticket.portalbilpacotes.portalbilpacotes_images.Where(i => i.Image.ImageType.CODE == "THUMB" && i.MaxSize == true).Select(i => i.Image.File.Name).FirstOrDefault()
                                },
                                Title = ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.Title).FirstOrDefault() ?? ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.Title).FirstOrDefault(),
                                Subtitle = ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.Subtitle).FirstOrDefault() ?? ticket.portalbilpacotes.portalbilpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.Subtitle).FirstOrDefault(),
                                Description = ticketDesc,
                                StartDate = ticket.cc_data_ini,
                                FinishDate = ticket.cc_data_fim,
                                PlaceIdentification = ticket.cc_idpraca,
                                EventId = ticket.cc_evento,
                                Quantity = ticket.cc_qtd,
                                SpoServiceId = tickets.Where(t => t.cc_guid_raiz == ticket.cc_guid_raiz).Count() > 1 ? null : ticket.cc_serv,
                                UnitPrice = ticket.cc_valor / ticket.cc_qtd,
                                TotalPrice = ticket.cc_valor,
                                RefundPrice = Math.Round((decimal)((double)(ticket.cc_estornado ?? 0) * (100.0 / (double)(ticket.tax_iva_id == 3 ? 106 : (ticket.tax_iva_id == 2 ? 109 : (ticket.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Only lines with sequence 1 and a positive refunded amount set the
                            // flag; a null amount fails the first test.
                            if (ticket.cc_estornado != null && ticket.cc_estornado > 0 && ticket.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Empties the local list once its items are copied into the cart.
                        tickets.Clear();
                    }
                    //Atividades
                    List<portalcarrinhocompras> activities = (from a in c.portalcarrinhocompras where a.portalpacotes != null select a).ToList();
                    if (activities.Count > 0)
                    {
                        foreach (portalcarrinhocompras activity in activities)
                        {
                            // Same three-step description fallback as tickets, reading the
                            // activity translations' Description field.
                            string activityDesc = string.Empty;
                            if (activity.portalpacotes.portalpacotes_traducoes.FirstOrDefault(g => g.idioma.ISOCode == input.Language) != null)
                            {
                                // traducao encontrada para o idioma selecionado
                                activityDesc = activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.Description).FirstOrDefault() ?? string.Empty;
                            }
                            else if (activity.portalpacotes.portalpacotes_traducoes.FirstOrDefault(g => g.idioma.ISOCode == "pt-PT") != null)
                            {
                                // traducao não encontrada utiliza-se o pt-PT
                                activityDesc = activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.Description).FirstOrDefault() ?? string.Empty;
                            }
                            else
                            {
                                // traducao não encontrada então buscamos a primeira
                                activityDesc = activity.portalpacotes.portalpacotes_traducoes.Select(k => k.Description).FirstOrDefault() ?? string.Empty;
                            }

                            // Quantity comes from the inscription's not-allocated quantity, not
                            // from cc_qtd. Enrollment cancel fields, error message, validation
                            // date and MarkAs are read from the inscription and its document
                            // master. MarkAs prefers the master's mark description and otherwise
                            // uses the inscription's own.
                            order.Cart.Activities.Add(new ShoppingCartActivityItem
                            {
                                RootAssemblyId = activity.cc_guid_raiz,
                                ItemId = activity.spoinscricoes.ins_guid,
                                ItemType = ShoppingCartSectionCode.RegisterCode.ToString(),
                                PackageId = activity.portalpacotes.PackageId,
                                Image = new FileDto
                                {
                                    DirectoryName = activity.portalpacotes.portalpacotes_images.Where(i => i.Image.ImageType.DefinesImagem == true && i.MaxSize == true).Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                    FileName = activity.portalpacotes.portalpacotes_images.Where(i => i.Image.ImageType.DefinesImagem == true && i.MaxSize == true).Select(i => i.Image.File.Name).FirstOrDefault()
                                },
                                Thumb = new FileDto
                                {
                                    DirectoryName = activity.portalpacotes.portalpacotes_images.Where(i => i.Image.ImageType.CODE == "THUMB" && i.MaxSize == true).Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                    FileName = activity.portalpacotes.portalpacotes_images.Where(i => i.Image.ImageType.CODE == "THUMB" && i.MaxSize == true).Select(i => i.Image.File.Name).FirstOrDefault()
                                },
                                Title = activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.Title).FirstOrDefault() ?? activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.Title).FirstOrDefault(),
                                Subtitle = activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == input.Language).Select(k => k.Subtitle).FirstOrDefault() ?? activity.portalpacotes.portalpacotes_traducoes.Where(g => g.idioma.ISOCode == "pt-PT").Select(k => k.Subtitle).FirstOrDefault(),
                                Description = activityDesc,
                                StartDate = activity.cc_data_ini,
                                FinishDate = activity.cc_data_fim,
                                PlaceIdentification = activity.cc_idpraca,
                                EventId = activity.cc_evento,
                                Quantity = activity.spoinscricoes.QuantityNotAllocated,
                                SpoServiceId = activity.cc_serv,
                                UnitPrice = Math.Round((decimal)(activity.cc_valor * (100m / (activity.tax_iva_id == 3 ? 106 : activity.tax_iva_id == 2 ? 109 : activity.tax_iva_id == 1 ? 123 : 100))), 2) / activity.cc_qtd,
                                TotalPrice = Math.Round((decimal)(activity.cc_valor * (100m / (activity.tax_iva_id == 3 ? 106 : activity.tax_iva_id == 2 ? 109 : activity.tax_iva_id == 1 ? 123 : 100))), 2),
                                RefundPrice = Math.Round((decimal)((double)(activity.cc_estornado ?? 0) * (100.0 / (double)(activity.tax_iva_id == 3 ? 106 : (activity.tax_iva_id == 2 ? 109 : (activity.tax_iva_id == 1 ? 123 : 100))))), 2),
                                EnrollmentCanceledDate = activity.spoinscricoes.ins_cancel_date,
                                EnrollmentCanceled = activity.spoinscricoes?.ins_cancel ?? false,
                                EnrollmentCanceledReason = activity.spoinscricoes?.ins_cancel_reason,
                                IsActivity = activity.portalpacotes.@is ?? false,
                                ErrorMessage = activity.spoinscricoes?.LastErrorMessage,
                                ValidationDate = activity.spoinscricoes.spodocumentos_master?.cma_validationdate,
                                MarkAs = activity.spoinscricoes.spodocumentos_master?.cma_markas?.markas_description ?? activity.spoinscricoes.ins_markas_description
                            });

                            // Same refund-flag rule as for tickets.
                            if (activity.cc_estornado != null && activity.cc_estornado > 0 && activity.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        activities.Clear();
                    }
                    //Dívidas/Propinas
                    List<portalcarrinhocompras> debts = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.portalpacotes == null && a.spoinscricoes != null && (a.spoinscricoes?.spotaxas?.tax_unidut != Tax_UnidUt.Scholarship.ToString() && a.spoinscricoes?.spotaxas?.tax_unidut != Tax_UnidUt.ScientificArea.ToString()) select a).ToList();
                    // Keeps only sequence-0 lines; when none remain, the block below is skipped.
                    if (debts.Count > 0) // preenche a lista só com débitos first register
                        debts = debts.Where(a => a.cc_sequencia == 0).ToList();

                    if (debts.Count > 0)
                    {
                        foreach (portalcarrinhocompras debt in debts)
                        {
                            // Debt items set Quantity, with null read as 0, and the raw Total, but
                            // no UnitPrice, unlike the other debt-type categories. Tax details
                            // come from the inscription's tax and its formation.
                            order.Cart.Debts.Add(new ShoppingCartDebtItem
                            {
                                CartRootId = debt.cc_raiz,
                                ExecutionId = debt.exe_numero,
                                TaxId = debt.tax_id,
                                ItemId = debt.spoinscricoes.ins_guid,
                                Tax = new Tax{
                                    TaxId = debt.spoinscricoes.tax_formacao,
                                    TaxFormationId = debt.spoinscricoes.spotaxas.tax_formacao1.for_id,
                                    Description = debt.spoinscricoes.spotaxas.tax_formacao1.for_desc
                                },
                                Semester = debt.spoinscricoes.spotaxas.tax_semestre,
                                Year = debt.spoinscricoes.spotaxas.tax_anoformacao,
                                Quantity = debt.cc_qtd ?? 0M,
                                Total = debt.cc_valor,
                                Refund = Math.Round((decimal)((double)(debt.cc_estornado ?? 0) * (100.0 / (double)(debt.tax_iva_id == 3 ? 106 : (debt.tax_iva_id == 2 ? 109 : (debt.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Because of the sequence-0 filter above, this flag test never matches
                            // for these debts.
                            if (debt.cc_estornado != null && debt.cc_estornado > 0 && debt.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        debts.Clear();
                    }
                    //Faltas (GEDUC/Desporto)
                    List<portalcarrinhocompras> debtsFaults = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.cc_valor > 0 && a.portalpacotes == null && (a.spoinscricoes?.spotaxas?.tax_unidut == Tax_UnidUt.Scholarship.ToString() || a.spoinscricoes?.spotaxas?.tax_unidut == Tax_UnidUt.ScientificArea.ToString()) select a).ToList();

                    if (debtsFaults.Count > 0)
                    {
                        foreach (portalcarrinhocompras debt in debtsFaults)
                        {
                            // Added to the same Debts list as ordinary debts. UnitPrice is value
                            // over quantity and is null when cc_qtd is null.
                            order.Cart.Debts.Add(new ShoppingCartDebtItem
                            {
                                CartRootId = debt.cc_raiz,
                                ExecutionId = debt.exe_numero,
                                TaxId = debt.tax_id,
                                ItemId = debt.spoinscricoes.ins_guid,
                                Tax = new Tax
                                {
                                    TaxId = debt.spoinscricoes.tax_formacao,
                                    TaxFormationId = debt.spoinscricoes.spotaxas.tax_formacao1.for_id,
                                    Description = debt.spoinscricoes.spotaxas.tax_formacao1.for_desc
                                },
                                Semester = debt.spoinscricoes.spotaxas.tax_semestre,
                                Year = debt.spoinscricoes.spotaxas.tax_anoformacao,
                                UnitPrice = debt.cc_valor / debt.cc_qtd,
                                Quantity = debt.cc_qtd ?? 0M,
                                Total = debt.cc_valor,
                                Refund = Math.Round((decimal)((double)(debt.cc_estornado ?? 0) * (100.0 / (double)(debt.tax_iva_id == 3 ? 106 : (debt.tax_iva_id == 2 ? 109 : (debt.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Here sequence-1 lines can be present, so this flag can actually be
                            // raised.
                            if (debt.cc_estornado != null && debt.cc_estornado > 0 && debt.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        debtsFaults.Clear();
                    }

                    //Propinas Adiantadas
                    List<portalcarrinhocompras> advancedFees = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.portalpacotes == null && (a.spoinscricoes?.spotaxas?.tax_unidut == Tax_UnidUt.StudentTax.ToString()) select a).ToList();
                    // As with debts, only sequence-0 lines are kept.
                    if (advancedFees.Count > 0) // preenche a lista só com débitos first register Notas + antigo
                        advancedFees = advancedFees.Where(a => a.cc_sequencia == 0).ToList();

                    if (advancedFees.Count > 0)
                    {
                        foreach (portalcarrinhocompras advanceFee in advancedFees)
                        {
                            // TaxId is taken from the inscription rather than from the cart line,
                            // unlike the other debt items.
                            order.Cart.Debts.Add(new ShoppingCartDebtItem
                            {
                                CartRootId = advanceFee.cc_raiz,
                                ExecutionId = advanceFee.exe_numero,
                                TaxId = advanceFee.spoinscricoes.tax_id,
                                ItemId = advanceFee.spoinscricoes.ins_guid,
                                Tax = new Tax
                                {
                                    TaxId = advanceFee.spoinscricoes.tax_formacao,
                                    TaxFormationId = advanceFee.spoinscricoes.spotaxas.tax_formacao1.for_id,
                                    Description = advanceFee.spoinscricoes.spotaxas.tax_formacao1.for_desc
                                },
                                Semester = advanceFee.spoinscricoes.spotaxas.tax_semestre,
                                Year = advanceFee.spoinscricoes.spotaxas.tax_anoformacao,
                                UnitPrice = advanceFee.cc_valor / advanceFee.cc_qtd,
                                Quantity = advanceFee.cc_qtd ?? 0M,
                                Total = advanceFee.cc_valor,
                                Refund = Math.Round((decimal)((double)(advanceFee.cc_estornado ?? 0) * (100.0 / (double)(advanceFee.tax_iva_id == 3 ? 106 : (advanceFee.tax_iva_id == 2 ? 109 : (advanceFee.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Same refund-flag rule; sequence-0 filtering above means it does not
                            // match here.
                            if (advanceFee.cc_estornado != null && advanceFee.cc_estornado > 0 && advanceFee.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        advancedFees.Clear();
                    }

                    //Propinas Adiantadas grupos
                    List<portalcarrinhocompras> advancedFeesGroup = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.portalpacotes == null && a.spoinscricoes == null && (a.tax_id == 1067950 || a.tax_id == 1067951) select a).ToList();
                    // Only sequence-0 lines are kept, as for the other advanced fees.
                    if (advancedFeesGroup.Count > 0) // preenche a lista só com débitos first register Notas + antigo
                        advancedFeesGroup = advancedFeesGroup.Where(a => a.cc_sequencia == 0).ToList();

                    if (advancedFeesGroup.Count > 0)
                    {
                        foreach (portalcarrinhocompras advanceFee in advancedFeesGroup)
                        {
                            // Tax.TaxId here is the line's tax_id, while the outer TaxId is read
                            // from the line's tax record.
                            order.Cart.Debts.Add(new ShoppingCartDebtItem
                            {
                                CartRootId = advanceFee.cc_raiz,
                                ExecutionId = advanceFee.exe_numero,
                                TaxId = advanceFee.spotaxas.tax_id,
                                ItemId = advanceFee.ng_guid,
                                Tax = new Tax
                                {
                                    TaxId = advanceFee.tax_id,
                                    TaxFormationId = advanceFee.spotaxas.tax_formacao1.for_id,
                                    Description = advanceFee.spotaxas.tax_formacao1.for_desc
                                },
                                Semester = advanceFee.spotaxas.tax_semestre,
                                Year = advanceFee.spotaxas.tax_anoformacao,
                                UnitPrice = advanceFee.cc_valor / advanceFee.cc_qtd,
                                Quantity = advanceFee.cc_qtd ?? 0M,
                                Total = advanceFee.cc_valor,
                                Refund = Math.Round((decimal)((double)(advanceFee.cc_estornado ?? 0) * (100.0 / (double)(advanceFee.tax_iva_id == 3 ? 106 : (advanceFee.tax_iva_id == 2 ? 109 : (advanceFee.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Same refund-flag rule as the other categories.
                            if (advanceFee.cc_estornado != null && advanceFee.cc_estornado > 0 && advanceFee.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list handling after the group loop.
                        advancedFees.Clear();
                    }


                    //Reservas de espaço
                    List<portalcarrinhocompras> reservations = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.portalpacotes == null && a.spoinscricoes != null && (a.spoinscricoes.spotaxas.tax_unidut != Tax_UnidUt.Scholarship.ToString() && a.spoinscricoes.spotaxas.tax_unidut != Tax_UnidUt.ScientificArea.ToString() && a.spoinscricoes.spotaxas.tax_unidut != Tax_UnidUt.StudentTax.ToString()) where a.cc_desconto_cfg == false select a).ToList();

                    if (reservations.Count > 0)
                    {
                        foreach (portalcarrinhocompras reservation in reservations)
                        {
                            // Starts from the facility linked to the cart line; the branch below
                            // may replace it.
                            spoinstalacoes_master facility = reservation.spoinstalacoes_master;
                            // Placeholder slot, replaced only when the facility is GMA-bookable.
                            spoinstalacoes fSlot = new spoinstalacoes();

                            string facilityDescription = null;

                            // Caso seja divida de taxas de manutenção ou reservas anuais (nao tem inscricao associada) buscar a descricao de outra forma
                            if (reservation.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.MaintenanceFee.ToString() || reservation.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.YearlyReservation.ToString())
                            {
                                // A successful parse replaces the facility even if the load
                                // returns null, which then leaves the description null and the
                                // Facility item null.
                                if (Guid.TryParse(reservation.cc_historico, out Guid parsedId))
                                    facility = await SpoInstalacoesMasterGetAsync(parsedId).ConfigureAwait(false);

                                if (facility != null)
                                    facilityDescription = facility.fac_description;
                            }
                            else
                                facilityDescription = facility.fac_description;

                            // Empty strings mean no slot detail is appended below.
                            string fSlot_desc = "";
                            string fSlot_markAs = "";

                            // Only when the facility's fac_gmabook is true, the slot row matching
                            // the inscription's facility guid, compared as a string, is read
                            // directly from Db. No match gives an empty instance.
                            if (facility != null && facility.fac_gmabook != null && facility.fac_gmabook == true)
                            {
                                fSlot = Db.spoinstalacoes.Where(x => x.fac_guid == reservation.spoinscricoes.fac_guid.ToString()).Select(x => x).FirstOrDefault() ?? new spoinstalacoes();
                                fSlot_desc = fSlot.fac_description;
                                fSlot_markAs = fSlot.fac_markas;
                            } 

                            // Appends the slot description, so a facility named "Hall" with slot
                            // "Court 2" becomes "Hall - Court 2".
                            if (fSlot_desc != "")
                                facilityDescription = facilityDescription + " - " + fSlot_desc;

                            // Stays empty when the inscription has no document master. Otherwise
                            // it prefers the master's mark description and falls back to the
                            // inscription's.
                            string markAs = "";
                            if (reservation.spoinscricoes.spodocumentos_master != null)
                                markAs = reservation.spoinscricoes.spodocumentos_master.cma_markas?.markas_description ?? reservation.spoinscricoes?.ins_markas_description;

                            // The slot's mark text is joined with an HTML line break for display.
                            if (fSlot_markAs != "")
                                markAs += "<br>" + fSlot_markAs;

                            // Facility is null when no facility was found. CanBePaidLate is true
                            // unless fac_linkforcepayment is explicitly true. Image ImageIds take
                            // the first MAIN or THUMB image without a size check, while the main
                            // file names also require max size.
                            order.Cart.Reservations.Add(new ShoppingCartReservationItem
                            {
                                CartRootId = reservation.cc_raiz,
                                InscricaoId = reservation.spoinscricoes.ins_guid,
                                Facility = facility == null ? null : new Contracts.Facility
                                {
                                    FacilityId = facility.fac_guid,
                                    Name = facilityDescription,
                                    Type = facility.spofacalter != null && facility.spofacalter.falter_desc != null ? facility.spofacalter.falter_desc : null,
                                    CanBePaidLate = !(facility.fac_linkforcepayment == true),
                                    Image = new FileDto {
                                        ImageId = facility.spofacilities_images?.FirstOrDefault(i => i.Image.ImageType.CODE == "MAIN")?.Image.Guid ?? null,
                                        DirectoryName = facility.spofacilities_images.Where(i => i.Image.ImageType.CODE == "MAIN" && i.MaxSize == true).Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                        FileName = facility.spofacilities_images.Where(i => i.Image.ImageType.CODE == "MAIN" && i.MaxSize == true).Select(i => i.Image.File.Name).FirstOrDefault()
                                    },
                                    Thumb = new FileDto {
                                        ImageId = facility.spofacilities_images?.FirstOrDefault(i => i.Image.ImageType.CODE == "THUMB")?.Image.Guid ?? null,
                                        DirectoryName = facility.spofacilities_images.Where(i => i.Image.ImageType.CODE == "THUMB").Select(i => i.Image.Directory.Name).FirstOrDefault(),
                                        FileName = facility.spofacilities_images.Where(i => i.Image.ImageType.CODE == "THUMB").Select(i => i.Image.File.Name).FirstOrDefault()
                                    },
                                    IsReadyToUseWithoutBooking = facility.fac_isreadytousewithoutbooking,
                                    AppAccess = facility.fac_appaccess
                                },
                                Area = new FacilityArea
                                {
                                    FacilityAreaId = reservation.fac_area_guid,
                                    Name = reservation.spofacilities_areas?.fac_area_description
                                },
                                UnityId = reservation.spoinscricoes.unity_guid ?? reservation.cc_unity_guid ?? null,
                                SemesterId = reservation.spocont_semestres != null ? reservation.spocont_semestres.sem_guid : null,
                                ExecutionId = reservation.spoothexecucoes != null ? reservation.spoothexecucoes.exe_numero : (int?)null,
                                Tax = new Tax
                                {
                                    TaxId = reservation.spoinscricoes.tax_id,
                                    Description = reservation.spoinscricoes.spotaxas.tax_description,
                                    Acronym = reservation.spoinscricoes.spotaxas.tax_acronym,
                                    Subject = reservation.spoinscricoes.spotaxas.tax_number != null ? facilityDescription : null
                                },
                                Quantity = reservation.cc_qtd ?? 0M,
                                UnitName = reservation.spoinscricoes.spotaxas.tax_unidut,
                                StartDate = reservation.spoinscricoes.spotaxas.spofacilidades.Min(o => o.fal_start),
                                EndDate = reservation.spoinscricoes.spotaxas.spofacilidades.Max(o => o.fal_end),
                                BookingId = reservation.spoinscricoes.spofacilidades.Where(o => o.rsv_id != null && o.rsv_id != 0).Select(o => o.rsv_id).FirstOrDefault(),
                                UnitPrice = reservation.cc_valor / reservation.cc_qtd,
                                Total = reservation.cc_valor,
                                MarkAs = markAs,
                                Refund = Math.Round((decimal)((double)(reservation.cc_estornado ?? 0) * (100.0 / (double)(reservation.tax_iva_id == 3 ? 106 : (reservation.tax_iva_id == 2 ? 109 : (reservation.tax_iva_id == 1 ? 123 : 100))))), 2)
                            });

                            // Same refund-flag rule as the other categories.
                            if (reservation.cc_estornado != null && reservation.cc_estornado > 0 && reservation.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        reservations.Clear();
                    }
                    //Serviços
                    List<portalcarrinhocompras> services = (from a in c.portalcarrinhocompras where a.portalbilpacotes == null && a.portalpacotes == null && a.spoinscricoes != null && (a.spoinscricoes.spotaxas.tax_belongstoda == true && (a.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.Scholarship.ToString() || a.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.ScientificArea.ToString() || a.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.StudentTax.ToString() || a.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.SchedulingFee.ToString() || a.spoinscricoes.spotaxas.tax_unidut == Tax_UnidUt.ResidenceFee.ToString()))   select a).ToList();
                    if (services.Count > 0)
                    {
                        foreach (portalcarrinhocompras service in services)
                        {
                            // Facility data is read from the line's linked facility; Tax.Subject
                            // uses the tax's own facility description when the tax has a number.
                            order.Cart.Services.Add(new ShoppingCartServiceItem
                            {
                                CartRootId = service.cc_raiz,
                                InscricaoId = service.spoinscricoes.ins_guid,
                                Facility = new Contracts.Facility
                                {
                                    FacilityId = service.spoinstalacoes_master.fac_guid,
                                    Name = service.spoinstalacoes_master.fac_description,
                                    Type = service.spoinstalacoes_master.spofacalter.falter_desc,
                                    CanBePaidLate = !(service.spoinstalacoes_master.fac_linkforcepayment == true)
                                }, 
                                Area = new FacilityArea {
                                    FacilityAreaId = service.fac_area_guid,
                                    Name = service.spofacilities_areas?.fac_area_description
                                },
                                UnityId = service.cc_unity_guid,
                                SemesterId = service.spoinscricoes.spocont_semestres != null ? service.spoinscricoes.spocont_semestres.sem_guid : null,
                                ExecutionId = service.spoinscricoes.spoothexecucoes != null ? service.spoinscricoes.spoothexecucoes.exe_numero : (int?)null,
                                Tax = new Tax
                                {
                                    TaxId = service.spoinscricoes.tax_id,
                                    Description = service.spoinscricoes.spotaxas.tax_description,
                                    Acronym = service.spoinscricoes.spotaxas.tax_acronym,
                                    Subject = service.spoinscricoes.spotaxas.tax_number != null ? service.spoinscricoes.spotaxas.spoinstalacoes_master.fac_description : null
                                },
                                Quantity = service.cc_qtd ?? 0M,
                                UnitName = service.spoinscricoes.spotaxas.tax_unidut,
                                StartDate = service.spoinscricoes.spotaxas.spofacilidades.Min(o => o.fal_start),
                                EndDate = service.spoinscricoes.spotaxas.spofacilidades.Max(o => o.fal_end),
                                BookingId = service.spoinscricoes.spofacilidades.Where(o => o.rsv_id != null && o.rsv_id != 0).Select(o => o.rsv_id).FirstOrDefault(),
                                UnitPrice = Math.Round((decimal)(service.cc_valor * (100m / (service.tax_iva_id == 3 ? 106 : service.tax_iva_id == 2 ? 109 : service.tax_iva_id == 1 ? 123 : 100))), 2) / service.cc_qtd,
                                Total = Math.Round((decimal)(service.cc_valor * (100m / (service.tax_iva_id == 3 ? 106 : service.tax_iva_id == 2 ? 109 : service.tax_iva_id == 1 ? 123 : 100))), 2),
                                Refund = Math.Round((decimal)((double)(service.cc_estornado ?? 0) * (100.0 / (double)(service.tax_iva_id == 3 ? 106 : (service.tax_iva_id == 2 ? 109 : (service.tax_iva_id == 1 ? 123 : 100))))), 2),
                                MarkAs = service.spoinscricoes.spodocumentos_master != null ? service.spoinscricoes.spodocumentos_master.cma_markas?.markas_description ?? service.spoinscricoes.ins_markas_description : service.spoinscricoes.ins_markas_description
                            });

                            // Same refund-flag rule as the other categories.
                            if (service.cc_estornado != null && service.cc_estornado > 0 && service.cc_sequencia == 1)
                            {
                                refunded = true;
                            }
                        }
                        // Local list emptied after use.
                        services.Clear();
                    }
                    // Ticket quantities are summed, activities count once per distinct package,
                    // and every other item counts one. For example, tickets of 2 and 3, activities
                    // in packages P, P and Q, and one debt give 5 + 2 + 1 = 8.
                    order.Cart.TotalQuantity = (order.Cart.Tickets.Sum(s => s.Quantity) ?? 0) + order.Cart.Activities.Select(s => s.PackageId).Distinct().Count() + order.Cart.Debts.Count + order.Cart.Reservations.Count + order.Cart.Services.Count;
                    // Counts ticket lines rather than quantities; the example above gives 2 + 2 +
                    // 1 = 5 items.
                    order.Cart.TotalItems = order.Cart.Tickets.Count + order.Cart.Activities.Select(s => s.PackageId).Distinct().Count() + order.Cart.Debts.Count + order.Cart.Reservations.Count + order.Cart.Services.Count;

                    // Carts where every category list is empty produce no order and are skipped.
                    if (order.Cart.Tickets == null || order.Cart.Tickets.Count == 0)
                    {
                        if (order.Cart.Activities == null || order.Cart.Activities.Count == 0)
                        {
                            if (order.Cart.Debts == null || order.Cart.Debts.Count == 0)
                            {
                                if (order.Cart.Reservations == null || order.Cart.Reservations.Count == 0)
                                {
                                    if (order.Cart.Services == null || order.Cart.Services.Count == 0)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    //Ordenação por tipo (Bilhetes, Atividades e depois os restantes)
                    order.Cart.Tickets = order.Cart.Tickets.OrderBy(o => o.Title).ThenBy(o => o.StartDate).ToList();

                    // Canceled activities whose cancel date is on or before their start, or
                    // already past, are taken out, the rest sorted by title then start, and the
                    // canceled ones appended in their original order. Without the Except they
                    // would be sorted in with the others.
                    order.Cart.Activities = order.Cart.Activities.Except(order.Cart.Activities.Where(a => a.EnrollmentCanceled && (a.EnrollmentCanceledDate <= a.StartDate || a.EnrollmentCanceledDate < DateTime.Now))).OrderBy(o => o.Title).ThenBy(o => o.StartDate).Concat(order.Cart.Activities.Where(a => a.EnrollmentCanceled && (a.EnrollmentCanceledDate <= a.StartDate || a.EnrollmentCanceledDate < DateTime.Now))).ToList(); //Order catch -> Ao ordenar as atividades canceladas vão para a 1ª posição da lista -> foi inserido o "except" para as retirar e depois juntar na lista (não quebra a ordenação)

                    // Debts sort alphabetically by tax description.
                    order.Cart.Debts = order.Cart.Debts.OrderBy(o => o.Tax.Description).ToList();

                    // Reservations sort by start date, then by facility name, with null facilities
                    // allowed.
                    order.Cart.Reservations = order.Cart.Reservations.OrderBy(g => g.StartDate).ThenBy(h => h.Facility?.Name).ToList();

                    // Services sort by start date, then tax description.
                    order.Cart.Services = order.Cart.Services.OrderBy(i => i.StartDate).ThenBy(j => j.Tax.Description).ToList();

                    orders.Add(order);
                }
                // Concluded and canceled results are re-sorted by order Date, newest first.
                // Pending results keep the insert-date order from the loop.
                if (input.Status != null && (input.Status == UserShoppingStatus.Concluded || input.Status == UserShoppingStatus.Canceled) && orders != null && orders.Count > 0)
                    orders = orders.OrderByDescending(c => c.Date).ToList();
            }

            // Returns the built orders; empty when nothing matched or every cart was empty.
            return orders;
        }
    }
}
