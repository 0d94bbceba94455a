/*
 * Reads issued vouchers from spovouchers_issued and maps each one to a UserVoucher, taking
 * project, fee and payment data from the linked inscription (spoinscricoes) and falling back to
 * the voucher's own fee (spovouchers.spotaxas) when no inscription is linked. GetUserVouchers
 * lists the unused, still-valid vouchers of one person. GetIssuedVouchers checks a single voucher
 * found by its external code and returns it in a one-element list. DeleteVoucher cancels matching
 * vouchers through ESPORT.BLL.Enrollments and reports one result per voucher. Both read methods
 * use the same mapping and the same final State pass, and that pass needs ExpirationDate, Used and
 * PaymentState to be filled first.
 */
using ESPORT.Attributes;
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.Resources;
using static ESPORT.Resources.Utilities;
using Shared.Utils.Extensions;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Declares no fields of its own; every method reads and writes through the db context it uses,
    /// so data loaded in one call can still be held by that context during a later call.
    /// </summary>
    public class UserVouchers : BaseManager
    {
        /// <summary>
        /// Vouchers emitidos por um utilizador, que ainda não foram utilizados.
        /// </summary>
        /// <param name="id">Id do utilizador.</param>
        /// <param name="input">Parâmetros de entrada.</param>
        public IEnumerable<UserVoucher> GetUserVouchers(Guid? id, UserVouchersInputParameters input)
        {
            // Rejects a missing person id before anything else runs, with status 417
            // (ExpectationFailed) and a message resolved for input.Language.
            if (id == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // The in-memory date tests later in this method all compare against this one value.
            var today = DateTime.Today;

            // Runs before the voucher query, so any exception it raises ends the method before any
            // voucher is read.
            GetSpoindividuos(id);

            // A voucher is kept only if it is active (or input.DontCheckStatus is set), not marked
            // used (null counts as unused), sold to this person, and its voucher definition exists
            // and is active. It must also still be valid by one of two dates: sale date plus
            // vou_validade days (0 when null), or an explicit voi_datavalidade. Example: sold on 1
            // March with vou_validade 30 gives 31 March, so it is still listed on 31 March and
            // dropped on 1 April. ToList runs the query, and everything after this line works in
            // memory.
            var vouchers = db.spovouchers_issued.AsNoTracking().Include("spovouchers")
                .Where(v => (input.DontCheckStatus || v.voi_status == true)
                && v.voi_utilizado != true
                && v.voi_indidvenda == id
                && (((v.voi_datavenda != null) && (DbFunctions.AddDays(v.voi_datavenda.Value, v.spovouchers.vou_validade ?? 0) >= DateTime.Today)) || ((v.voi_datavalidade != null) && (v.voi_datavalidade.Value >= today)))
                && v.spovouchers != null
                && v.spovouchers.vou_status == true).ToList() ?? new List<spovouchers_issued>();

            var lstInsc = vouchers.Select(c => c.voi_insidvenda).Distinct().ToList();

            if (vouchers.Count > 0)
            {
                //Verificar na tabela spoSDDEmissoesDetalhes se não há nada com datalimite maior ou igual a hoje e sem concluido, indicando que ainda não foi feito
                //o debito direto
                var sddEmissoes = db.spoSDDEmissoesDetalhes.AsNoTracking()
                    .FirstOrDefault(c => (c.sed_concluido == null || c.sed_concluido == false) && c.spoSDDEmissoes.sdd_status == true && c.spoSDDEmissoes.sdd_dataproc >= DateTime.Today && c.sed_indid == id
                    && c.spoSDDEmissoesJustificacoes.Any(j => lstInsc.Contains(j.sej_insid.Value)));

                //Verificar na tabela spoPagServEmissoesDetalhes se não há nada com datalimite maior ou igual a hoje e sem concluido, indicando que ainda não foi feito
                //o debito direto
                var pscEmissoes = db.spoPagServEmissoesDetalhes.AsNoTracking()
                    .FirstOrDefault(c => c.psd_concluido == 0 && c.psd_status == true && c.spoPagServEmissoes.pse_status == true && c.psd_datalimite >= DateTime.Today && c.psd_indid == id
                    && c.spoPagServEmissoesJustificacoes.Any(j => lstInsc.Contains(j.psj_insid.Value)));
            }

            // Each voucher is mapped in memory, so every navigation property used below is read
            // per voucher. Tax_UnidUtGrouped is chosen in a fixed order: NUT if any package detail
            // holds a daily or hourly fee, else Periodica for weekly or monthly package fees, else
            // Semestral and then Anual for fees linked directly on a detail, else Normal. Package
            // fees are checked only for the first two groups and direct fees only for the last
            // two. The tests compare tax_unidut with the enum member names, so the stored text
            // must match those names exactly.
            var toReturn = vouchers.Select(p =>
            {
                // Most fields take the inscription's value and fall back to the voucher's fee.
                // Example: with no inscription, Tax.Id is vou_taxid, or Guid.Empty if that is also
                // null. Project names get each line break replaced by <br />. Used is
                // voi_utilizado when it is set. Otherwise Used is true only for PorQuantidade
                // vouchers whose active inscriptions (ins_status true) reach vou_qt, e.g. vou_qt 3
                // with 3 active inscriptions. ExpirationDate and ToDate prefer voi_datavalidade
                // over sale date plus vou_validade, and stay null when both are missing.
                var uservoucher = new UserVoucher
                {
                    Id = p.voi_id,
                    VouId = p.voi_vouid,
                    ExternalId = p.voi_idexterno,
                    //Verifica se tem pelo menos 1 taxa/pacote com a unidade de uso de tipo 2/3 => Tipos.NUT - que corresponde a número de unidades de uso (+/-)
                    Tax_UnidUtGrouped =
                        p.spovouchers.spovouchers_details.Any(d => d.vod_pacid != null && d.portalpacotes.portalpacotes_taxas
                                  .Any(t => t.spotaxas.tax_unidut == Tax_UnidUt.Diaria.ToString() ||
                                            t.spotaxas.tax_unidut == Tax_UnidUt.Hora.ToString()))
                        ? Tax_UnidUtGrouped.NUT //Diária ou hora
                        : (p.spovouchers.spovouchers_details.Any(d => d.vod_pacid != null && d.portalpacotes.portalpacotes_taxas
                                  .Any(t => t.spotaxas.tax_unidut == Tax_UnidUt.Semanal.ToString() ||
                                            t.spotaxas.tax_unidut == Tax_UnidUt.Mensal.ToString()))
                            ? Tax_UnidUtGrouped.Periodica //Semanal ou mensal



                            : (p.spovouchers.spovouchers_details.Any(d => d.vod_taxid != null && d.spotaxas.tax_unidut == Tax_UnidUt.Semestral.ToString()))
                                ? Tax_UnidUtGrouped.Semestral

                                : (p.spovouchers.spovouchers_details.Any(d => d.vod_taxid != null && d.spotaxas.tax_unidut == Tax_UnidUt.Anual.ToString()))
                                    ? Tax_UnidUtGrouped.Anual

                                

                                :Tax_UnidUtGrouped.Normal /*Outros*/),

                    Project = new Project
                    {
                        // se o projeto estiver assoc. a um centro, preencher o projeto none pk nao vem preenchido
                        Id = p.spoinscricoes?.spocenproj?.spoprojectos?.pro_id ?? p.spovouchers.spotaxas?.spocenproj?.cpr_proid?? Guid.Empty,
                        Name = p.spoinscricoes?.spocenproj?.spoprojectos?.pro_nome?.Replace("\r\n", "<br />")
                                    ?.Replace("\r", "<br />")
                                    ?.Replace("\n", "<br />") ??
                                p.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_nome
                                    ?.Replace("\r\n", "<br />")
                                    ?.Replace("\r", "<br />")
                                    ?.Replace("\n", "<br />") ?? "",
                        Image = FileUtilities.ToBase64(p.spoinscricoes?.spocenproj?.spoprojectos?.spoproimages?.proi_image
                            ?? p.spovouchers.spotaxas?.spocenproj?.spoprojectos?.spoproimages?.proi_image),
                        ProjectType = p.spoinscricoes?.spocenproj?.spoprojectos?.pro_tipoprojecto ?? p.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_tipoprojecto,
                        Objectives = p.spoinscricoes?.spocenproj?.spoprojectos?.pro_objectivos ??
                                        p.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_objectivos ?? ""
                    },

                    Tax = new Tax
                    {
                        Id = p.spoinscricoes?.spotaxas?.tax_id ??
                             p.spovouchers.vou_taxid ?? Guid.Empty,
                        Description = p.spoinscricoes?.spotaxas?.tax_descricao ??
                                       p.spovouchers.spotaxas?.tax_descricao ?? "",
                        Quantity = p.spoinscricoes?.spotaxas?.tax_quant ??
                                   p.spovouchers?.spotaxas?.tax_quant,
                        Price = p.spoinscricoes?.spotaxas?.tax_preco ??
                                p.spovouchers?.spotaxas?.tax_preco,
                        Periodicity = p.spoinscricoes?.spotaxas?.tax_unidmed ??
                                      p.spovouchers.spotaxas.tax_unidmed,
                        Image = FileUtilities.ToBase64(p.spoinscricoes?.spotaxas?.spotaximages?.FirstOrDefault()?.txi_image ??
                                p.spovouchers?.spotaxas?.spotaximages?.FirstOrDefault()?.txi_image),
                        Type = p.spoinscricoes?.spotaxas?.tax_tipo ?? p.spovouchers?.spotaxas?.tax_tipo,
                        MeasureUnitOfUse = p.spoinscricoes?.spotaxas?.tax_unidut ?? p.spovouchers?.spotaxas?.tax_unidut,
                        FreeUseMinimumValue = p.spoinscricoes?.spotaxas?.tax_ulvalorminimo ??
                                              p.spovouchers.spotaxas?.tax_ulvalorminimo,
                        FreeUseIncrement = p.spoinscricoes?.spotaxas?.tax_ulvalorinc ??
                            p.spovouchers.spotaxas?.tax_ulvalorinc,
                        StartDate = (p.spoinscricoes?.spotaxas?.tax_inicio ??
                                    p.spovouchers.spotaxas?.tax_inicio.Value).Value,
                        EndDate = p.spoinscricoes?.spotaxas?.tax_termino ??
                                  p.spovouchers.spotaxas.tax_termino.Value,
                        MinimumAge = p.spoinscricoes?.spotaxas.tax_idademin
                                    ?? p.spovouchers.spotaxas?.tax_idademin ?? 0,
                        MaximumAge = p.spoinscricoes?.spotaxas?.tax_idademax
                                    ?? p.spovouchers.spotaxas?.tax_idademax ?? 100,
                        Center = new Center
                        {
                            Id = p.spoinscricoes?.spotaxas?.spocenproj?.cpr_cenid 
                                ?? p.spovouchers.spotaxas?.spocenproj?.cpr_cenid,
                            Description = p.spoinscricoes?.spotaxas?.spocenproj?.spocentros?.cen_descricao ??
                                p.spovouchers.spotaxas?.spocenproj?.spocentros?.cen_descricao ?? ""
                        },
                        PaymentPeriods = (p.spoinscricoes == null) ? new List<PaymentPeriod>() :
                            Taxes.GetPaymentPeriods(p.spoinscricoes.spotaxas, p.spoinscricoes, input.Language)
                    },
                    
                    Price = p.spoinscricoes?.ins_preco ??
                            p.spoinscricoes?.spotaxas?.tax_preco ?? p.spovouchers?.spotaxas?.tax_preco,
                    NPeriods = p.spovouchers.spovouchers_details.FirstOrDefault()?.vod_periodos ?? 0,
                    DateSold = p.voi_datavenda,
                    ExpirationDate = p.voi_datavalidade ?? p.voi_datavenda?.AddDays(p.spovouchers.vou_validade ?? 0),
                    DateUsed = p.voi_datautilizacao,
                    Used = p.voi_utilizado ?? (p.spovouchers.vou_tipo == (short)VoucherTypes.PorQuantidade && p.spoinscricoes1 != null && p.spoinscricoes1.Count(ins => ins.ins_status == true) >= (p.spovouchers.vou_qt ?? 0)),
                    IndIdSold = p.voi_indidvenda,
                    InsId = p.voi_insidvenda,
                    Title = p.spovouchers.vou_titulo,
                    Description = p.spovouchers.vou_descricao,
                    ToDate = p.voi_datavalidade ?? p.voi_datavenda?.AddDays(p.spovouchers.vou_validade ?? 0),
                    NSubs = (p.spoinscricoes1 == null) ? 0 : p.spoinscricoes1.Count(ins => ins.ins_status == true),
                    Quantity = p.spovouchers.vou_qt ?? 0,

                    PaymentState = p.spoinscricoes != null ?
                        ((p.spoinscricoes.ins_dataultdeb == null || p.spoinscricoes.ins_dataultdeb < p.spoinscricoes.ins_inicio)
                            ? (int)InscriptionPaymentStatus.AguardaPagamento
                            : (p.spoinscricoes.ins_dataultdeb >= today ||
                               p.spoinscricoes.ins_dataultdeb.Value.AddDays((p.spoinscricoes.spocenproj.spoprojectos.pro_diaentrada
                                ?? (p.spoinscricoes.spocenproj.spocentros.cen_cfgmultadia ?? 0))) >= today)
                                    ? (int)InscriptionPaymentStatus.PagamentoEmDia : (int)InscriptionPaymentStatus.PagamentoEmAtraso)
                                : (int)InscriptionPaymentStatus.PagamentoEmDia
                };

                // PaymentState is PagamentoEmDia when no inscription is linked. It is
                // AguardaPagamento when there is no last debit, or the last debit falls before the
                // inscription start. Otherwise it stays in order while the last debit plus a grace
                // period reaches today; the grace period is pro_diaentrada, else cen_cfgmultadia,
                // else 0. Example: last debit 10 January with 5 grace days stays in order up to 15
                // January and is PagamentoEmAtraso from 16 January. The list is then sorted by
                // Tax.Description and then by Title.
                return uservoucher;
            }).OrderBy(u => u.Tax.Description).ThenBy(u => u.Title).ToList();

            // State is set only after all vouchers are mapped, because it reads ExpirationDate,
            // PaymentState and Used. A voucher that passed the query can still end up Expired
            // here. Example: it is sold yesterday with 30 validity days, so the sale-date branch
            // kept it, but its voi_datavalidade was last week; ExpirationDate prefers
            // voi_datavalidade, so the voucher is past due.
            toReturn.ForEach(el =>
            {
                // A null ExpirationDate never counts as expired, so such a voucher goes on to the
                // payment test below.
                if (el.ExpirationDate != null && el.ExpirationDate < today)
                {
                    el.State = (int)VoucherStatusTypes.Expired;
                }
                else
                {
                    // A voucher can be used or marked used only while its payment is in order.
                    // AguardaPagamento and PagamentoEmAtraso both map to CantUse, whatever Used
                    // says.
                    el.State = el.PaymentState == (int)InscriptionPaymentStatus.PagamentoEmDia
                        ? (el.Used ? (int)VoucherStatusTypes.Used : (int)VoucherStatusTypes.CanUse)
                        : (int)VoucherStatusTypes.CantUse;
                }
            });

            return toReturn ?? new List<UserVoucher>();
        }

        /// <summary>
        /// Vouchers emitidos. Inclui os vouchers por pagar.
        /// </summary>
        public IEnumerable<UserVoucher> GetIssuedVouchers(string id, UserVouchersInputParameters input)
        {
            // The id here is the voucher's external code, not a person id. A null code fails with
            // 417 before any lookup is made.
            if (id == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            var today = DateTime.Today;

            // Matches the external code without regard to case by upper-casing both sides; for
            // example, "abc12" finds "ABC12". When several rows match, only the first one returned
            // is checked and mapped.
            var vouchers = db.spovouchers_issued
                .FirstOrDefault(v => v.voi_idexterno.ToUpper() == id.ToUpper());

            // An unknown code returns 404 (NotFound), and the checks after it return 417. The
            // checks run in order, so a voucher that is both used and inactive reports "already
            // used".
            if (vouchers == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.OVoucherIndicadoNaoFoiEncontrado, input.Language), HttpStatusCode.NotFound);
            }
            if (vouchers.voi_utilizado == true)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.OVoucherIndicadoJaFoiUtilizado, input.Language), HttpStatusCode.ExpectationFailed);
            }
            // Validity here counts only the sale date plus vou_validade days, and voi_datavalidade
            // is not read. A voucher with no sale date starts from DateTime.MinValue, so it fails
            // this test unless its validity spans the whole range of dates.
            if (vouchers.voi_status != true || (vouchers.voi_datavenda.GetValueOrDefault(DateTime.MinValue).AddDays(vouchers.spovouchers.vou_validade ?? 0) < DateTime.Today))
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.OVoucherIndicadoNaoEValido, input.Language), HttpStatusCode.ExpectationFailed);
            }

            //Em vouchers/utilizar - Vouchers tipo 'Journal' que já foram utilizados
            if (vouchers.spovouchers.vou_tipo == (int)VoucherTypes.PorQuantidade
            && (vouchers.spovouchers.vou_qt ?? 0) <= (vouchers.spoinscricoes1 == null ? 0 : vouchers.spoinscricoes1.Count(ins => ins.ins_status == true)))
            {
                // Reached by a PorQuantidade voucher whose active inscriptions already fill its
                // quota. Example: vou_qt 2 with two inscriptions that have ins_status true. A null
                // vou_qt counts as 0, so such a voucher is always refused here.
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.OVoucherIndicadoJaFoiUtilizado, input.Language), HttpStatusCode.ExpectationFailed);
            }

            var toReturn = new List<UserVoucher>();
            // The single voucher goes into a list so callers get the same IEnumerable<UserVoucher>
            // shape as GetUserVouchers. Unlike that method, ExpirationDate and ToDate here are
            // only voi_datavalidade, with no sale-date fallback. LstDetails also lists every
            // voucher detail, with a null vod_periodos read as 0.
            toReturn.AddRange(new[]
            {
                new UserVoucher
                {
                    Id = vouchers.voi_id,
                    VouId = vouchers.voi_vouid,
                    ExternalId = vouchers.voi_idexterno,
                    //Verifica se tem pelo menos 1 taxa/pacote com a unidade de uso de tipo 2/3 => Tipos.NUT - que corresponde a número de unidades de uso (+/-)
                    Tax_UnidUtGrouped =
                        vouchers.spovouchers.spovouchers_details.Any(d => d.vod_pacid != null && d.portalpacotes.portalpacotes_taxas
                                  .Any(t => t.spotaxas.tax_unidut == Tax_UnidUt.Diaria.ToString() ||
                                            t.spotaxas.tax_unidut == Tax_UnidUt.Hora.ToString()))
                        ? Tax_UnidUtGrouped.NUT //Diária ou hora
                        : (vouchers.spovouchers.spovouchers_details.Any(d => d.vod_pacid != null && d.portalpacotes.portalpacotes_taxas
                                  .Any(t => t.spotaxas.tax_unidut == Tax_UnidUt.Semanal.ToString() ||
                                            t.spotaxas.tax_unidut == Tax_UnidUt.Mensal.ToString()))
                            ? Tax_UnidUtGrouped.Periodica //Semanal ou mensal

                            : (vouchers.spovouchers.spovouchers_details.Any(d => d.vod_taxid != null && d.spotaxas.tax_unidut == Tax_UnidUt.Semestral.ToString()))
                                ? Tax_UnidUtGrouped.Semestral

                                : (vouchers.spovouchers.spovouchers_details.Any(d => d.vod_taxid != null && d.spotaxas.tax_unidut == Tax_UnidUt.Anual.ToString()))
                                    ? Tax_UnidUtGrouped.Anual

                                : Tax_UnidUtGrouped.Normal /*Outros*/),
                    Project = new Project
                    {
                        // se o projeto estiver assoc. a um centro, preencher o projeto none pk nao vem preenchido
                        Id = vouchers.spoinscricoes?.spocenproj?.spoprojectos?.pro_id ?? vouchers.spovouchers.spotaxas?.spocenproj?.cpr_proid ?? Guid.Empty,
                        Name = vouchers.spoinscricoes?.spocenproj?.spoprojectos?.pro_nome?.Replace("\r\n", "<br />")
                                    ?.Replace("\r", "<br />")
                                    ?.Replace("\n", "<br />") ??
                                vouchers.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_nome
                                    ?.Replace("\r\n", "<br />")
                                    ?.Replace("\r", "<br />")
                                    ?.Replace("\n", "<br />") ?? "",
                        Image = FileUtilities.ToBase64(vouchers.spoinscricoes?.spocenproj?.spoprojectos?.spoproimages?.proi_image
                            ?? vouchers.spovouchers.spotaxas?.spocenproj?.spoprojectos?.spoproimages?.proi_image),
                        ProjectType = vouchers.spoinscricoes?.spocenproj?.spoprojectos?.pro_tipoprojecto ?? vouchers.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_tipoprojecto,
                        Objectives = vouchers.spoinscricoes?.spocenproj?.spoprojectos?.pro_objectivos ??
                                        vouchers.spovouchers.spotaxas?.spocenproj?.spoprojectos?.pro_objectivos ?? ""
                    },

                    Tax = new Tax
                    {
                        Id = vouchers.spoinscricoes?.spotaxas?.tax_id ??
                             vouchers.spovouchers.vou_taxid ?? Guid.Empty,
                        Description = vouchers.spoinscricoes?.spotaxas?.tax_descricao ??
                                       vouchers.spovouchers.spotaxas?.tax_descricao ?? "",
                        Quantity = vouchers.spoinscricoes?.spotaxas?.tax_quant ??
                                   vouchers.spovouchers?.spotaxas?.tax_quant,
                        Price = vouchers.spoinscricoes?.spotaxas?.tax_preco ??
                                vouchers.spovouchers?.spotaxas?.tax_preco,
                        Periodicity = vouchers.spoinscricoes?.spotaxas?.tax_unidmed ??
                                      vouchers.spovouchers.spotaxas.tax_unidmed,
                        Image = FileUtilities.ToBase64(vouchers.spoinscricoes?.spotaxas?.spotaximages?.FirstOrDefault()?.txi_image ??
                                vouchers.spovouchers?.spotaxas?.spotaximages?.FirstOrDefault()?.txi_image),
                        Type = vouchers.spoinscricoes?.spotaxas?.tax_tipo ?? vouchers.spovouchers?.spotaxas?.tax_tipo,
                        MeasureUnitOfUse = vouchers.spoinscricoes?.spotaxas?.tax_unidut ?? vouchers.spovouchers?.spotaxas?.tax_unidut,
                        FreeUseMinimumValue = vouchers.spoinscricoes?.spotaxas?.tax_ulvalorminimo ??
                                              vouchers.spovouchers.spotaxas?.tax_ulvalorminimo,
                        FreeUseIncrement = vouchers.spoinscricoes?.spotaxas?.tax_ulvalorinc ??
                        vouchers.spovouchers.spotaxas?.tax_ulvalorinc,
                        StartDate = (vouchers.spoinscricoes?.spotaxas?.tax_inicio ??
                                    vouchers.spovouchers.spotaxas?.tax_inicio.Value).Value,
                        EndDate = vouchers.spoinscricoes?.spotaxas?.tax_termino ??
                                  vouchers.spovouchers.spotaxas.tax_termino.Value,
                        MinimumAge = vouchers.spoinscricoes?.spotaxas.tax_idademin
                                    ?? vouchers.spovouchers.spotaxas?.tax_idademin ?? 0,
                        MaximumAge = vouchers.spoinscricoes?.spotaxas?.tax_idademax
                                    ?? vouchers.spovouchers.spotaxas?.tax_idademax ?? 100,
                        Center = new Center
                        {
                            Id = vouchers.spoinscricoes?.spotaxas?.spocenproj?.cpr_cenid 
                                ?? vouchers.spovouchers.spotaxas?.spocenproj?.cpr_cenid,
                            Description = vouchers.spoinscricoes?.spotaxas?.spocenproj?.spocentros?.cen_descricao ??
                                vouchers.spovouchers.spotaxas?.spocenproj?.spocentros?.cen_descricao ?? ""
                        },
                        PaymentPeriods = (vouchers.spoinscricoes == null) ? new List<PaymentPeriod>() :
                            Taxes.GetPaymentPeriods(vouchers.spoinscricoes.spotaxas, vouchers.spoinscricoes, input.Language)
                    },

                    LstDetails = (vouchers.spovouchers.spovouchers_details == null) ? new List<VoucherDetails>() :
                        vouchers.spovouchers.spovouchers_details.Select(d => new VoucherDetails()
                        {
                            Id = d.vod_id,
                            PacId = d.vod_pacid,
                            CprId = d.vod_cprid,
                            TaxId = d.vod_taxid,
                            NPeriods = d.vod_periodos ?? 0,
                            VouId = d.vod_vouid
                        }).ToList() ?? new List<VoucherDetails>(),
                    
                    Price = vouchers.spoinscricoes?.ins_preco ??
                            vouchers.spoinscricoes?.spotaxas?.tax_preco ?? vouchers.spovouchers.spotaxas.tax_preco,
                    NPeriods = vouchers.spovouchers.spovouchers_details.FirstOrDefault()?.vod_periodos ?? 0,
                    DateSold = vouchers.voi_datavenda,
                    ExpirationDate = vouchers.voi_datavalidade,
                    DateUsed = vouchers.voi_datautilizacao,
                    Used = vouchers.voi_utilizado ?? (vouchers.spovouchers.vou_tipo == (short)VoucherTypes.PorQuantidade && vouchers.spoinscricoes1 != null && vouchers.spoinscricoes1.Count(ins => ins.ins_status == true) >= (vouchers.spovouchers.vou_qt ?? 0)),
                    IndIdSold = vouchers.voi_indidvenda,
                    InsId = vouchers.voi_insidvenda,
                    Title = vouchers.spovouchers.vou_titulo,
                    Description = vouchers.spovouchers.vou_descricao,
                    ToDate = vouchers.voi_datavalidade,
                    NSubs = (vouchers.spoinscricoes1 == null) ? 0 : vouchers.spoinscricoes1.Count(ins => ins.ins_status == true),
                    Quantity = vouchers.spovouchers.vou_qt ?? 0,
                    PaymentState = (vouchers.spoinscricoes != null) ?
                        ((vouchers.spoinscricoes.ins_dataultdeb == null || vouchers.spoinscricoes.ins_dataultdeb < vouchers.spoinscricoes.ins_inicio)
                            ? (int)InscriptionPaymentStatus.AguardaPagamento
                            : (vouchers.spoinscricoes.ins_dataultdeb >= today ||
                               vouchers.spoinscricoes.ins_dataultdeb.Value.AddDays((vouchers.spoinscricoes.spocenproj.spoprojectos.pro_diaentrada 
                                ?? (vouchers.spoinscricoes.spocenproj.spocentros.cen_cfgmultadia ?? 0))) >= today)
                                    ? (int)InscriptionPaymentStatus.PagamentoEmDia : (int)InscriptionPaymentStatus.PagamentoEmAtraso)
                                : (int)InscriptionPaymentStatus.PagamentoEmDia
                }
            });

            // Same State rules as GetUserVouchers, but a missing voi_datavalidade leaves
            // ExpirationDate null, so this pass never marks such a voucher Expired.
            toReturn.ForEach(el =>
            {
                if (el.ExpirationDate != null && el.ExpirationDate < today)
                {
                    el.State = (int)VoucherStatusTypes.Expired;
                }
                else
                {
                    el.State = el.PaymentState == (int)InscriptionPaymentStatus.PagamentoEmDia
                        ? (el.Used ? (int)VoucherStatusTypes.Used : (int)VoucherStatusTypes.CanUse)
                        : (int)VoucherStatusTypes.CantUse;
                }
            });

            return toReturn ?? new List<UserVoucher>();
        }

        /// <summary>
        /// Método que serve para permitir a eliminação de um Voucher
        /// Procura os vouchers pelo ExternalId; se não for indicado, pelo transactionId;
        /// se este também não for indicado, pelo Id
        /// </summary>
        public IEnumerable<UserVoucher> DeleteVoucher(int? id, UserVouchersInputParameters input, Guid FirstUser)
        {
            List<UserVoucher> vouchers = new List<UserVoucher>();
            // Picks one lookup key in order: input.ExternalId if it is non-empty, else
            // input.transactionId, else the numeric id. Example: when both ExternalId and
            // transactionId are given, only ExternalId is used. The first two keys can match
            // several rows, and each row is handled on its own below.
            var result = !string.IsNullOrEmpty(input.ExternalId) ? db.spovouchers_issued.Where(v => v.voi_idexterno == input.ExternalId).ToList() : !string.IsNullOrEmpty(input.transactionId) ? db.spovouchers_issued.Where(v => v.voi_transactionId == input.transactionId).ToList() : db.spovouchers_issued.Where(v => v.voi_id == id).ToList();

            // No match gives 404 before any voucher is changed.
            if (result == null || result.Any() == false)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                    typeof(Internal), Internal.OVoucherIndicadoNaoFoiEncontrado, input.Language), HttpStatusCode.NotFound);
            }

            foreach (var r in result)
            {
                // A voucher without a loaded definition gets an empty title in the result instead
                // of failing here.
                var title = r.spovouchers?.vou_titulo ?? "";
                // Used vouchers are skipped rather than cancelled. They are reported with Status
                // false, and Error holds the Internal value itself, not a string resolved for
                // input.Language.
                if (r.voi_utilizado == true)
                {
                    vouchers.Add(new UserVoucher()
                    {
                        transactionId = input.transactionId,
                        activationCode = r.voi_idexterno,
                        Status = false,
                        Error = Internal.OVoucherIndicadoJaFoiUtilizado,
                        Id = r.voi_id,
                        Title = title,
                        InsId = r.voi_insidvenda
                    });
                }
                else
                {
                    // Any exception on one voucher ends the whole method, so results already
                    // gathered for earlier vouchers are not returned, even though those vouchers
                    // went through Enrollments.DeleteVoucher.
                    try
                    {
                        // The enrollment layer does the actual cancellation on the same db context
                        // and returns false when it cannot be done. A false result is turned into
                        // a WebFaultException, which the first catch below then replaces with the
                        // same message.
                        if (!ESPORT.BLL.Enrollments.DeleteVoucher(db,r.voi_insidvenda,r, false,FirstUser)) //O false porque não vale a pena andar a processar tudo for nothing
                        {
                            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                            typeof(Internal), Internal.NaoFoiPossivelCancelarOVoucher, input.Language), HttpStatusCode.ExpectationFailed);
                        }
                        // Success is reported with the caller's transactionId and the voucher's
                        // external code as activationCode, with an empty Error.
                        vouchers.Add(new UserVoucher()
                        {
                            transactionId = input.transactionId,
                            activationCode = r.voi_idexterno,
                            Status = true,
                            Error = "",
                            Id = r.voi_id,
                            Title = title,
                            InsId = r.voi_insidvenda
                        });
                    }
                    catch (WebFaultException<string>)
                    {
                        // Replaces any web fault raised inside the try with one fixed "could not
                        // cancel" message and status 417, so the caller never sees the inner
                        // message.
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                            typeof(Internal), Internal.NaoFoiPossivelCancelarOVoucher, input.Language), HttpStatusCode.ExpectationFailed);
                    }
                    catch (NullReferenceException) {
                        // A NullReferenceException inside the cancellation is reported to the
                        // caller as the same 417 fault, not as a server error.
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                            typeof(Internal), Internal.NaoFoiPossivelCancelarOVoucher, input.Language), HttpStatusCode.ExpectationFailed);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }

            // Holds one entry for each matched voucher, whether it was cancelled (Status true) or
            // skipped as already used (Status false).
            return vouchers;
        }




    }
}
