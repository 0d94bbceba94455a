/*
 * Checks the ticket and activity packages of a shopping cart request and throws a
 * WebFaultException on the first rule that fails. The exception carries a localized message in
 * request.Language and an HTTP status. Ticket packages are checked for record status, start date,
 * event capacity, the fee's validity window, the event's weekly schedule and matching schedule
 * rows. Activity packages are checked against a person resolved from the request or the cart
 * master. Those checks also read the cart's existing lines, other carts, existing enrollments and
 * LstEpo. The method returns nothing, so a request is valid when the method finishes without
 * throwing.
 */
using ESPORT.Attributes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using ESPORT.COM;
using ESPORT.DataModel;
using ESPORT.Contracts;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.BLL;
using ESPORT.Enums;
using static ESPORT.Resources.Utilities;
using Constants = ESPORT.Interfaces.Constants;
using System.Transactions;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using ESPORT.Resources;
using System.Globalization;
using static ESPORT.BLLv3.ShoppingCartManager.ShoppingCartManager;
using ESPORT.BLLv3.EventCapacity;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    using BLL;
    public partial class ShoppingCartManager : BaseManager
    {
        #region Validations

        /// <summary>
        /// The activity checks read mast.ccm_userid and mast.portalcarrinhocompras, so callers that
        /// send activities pass the cart master. LstEpo supplies the date periods that hour-based
        /// fees must fall into. All lookups go through the shared db context.
        /// </summary>
        private void ValidatePackages(ShoppingCartInputParameters request, List<spoepocas> LstEpo, portalcarrinhocompras_master mast = null)
        {
            // bil and pac hold the package loaded for the current item and are overwritten on each
            // loop pass.
            portalbilpacotes bil = null;
            portalpacotes pac = null;

            // A repeated id in either the tickets or the activities rejects the request.
            if (request.ticket?.GroupBy(c => c.Id).Select(c => new { key = c.Key, Total = c.Count() }).Where(c => c.Total > 1).Count() > 0
                || request.activity?.GroupBy(c => c.Id).Select(c => new { key = c.Key, Total = c.Count() }).Where(c => c.Total > 1).Count() > 0)
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ExistemItensRepetidos, request.Language, null), HttpStatusCode.ExpectationFailed);

            if (request.ticket != null)
            {
                // A single EventCapacity instance serves every ticket and is disposed once the
                // ticket loop ends.
                using (var bllCapacity = new EventCapacity.EventCapacity())
                {
                    foreach (var item in request.ticket)
                    {
                        // Quotes are stripped and the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss)
                        // is tried first. If that fails, a culture-dependent TryParse runs on the
                        // raw string. If both fail, the value becomes DateTime.Now, so an
                        // unparsable date is treated as the current moment.
                        DateTime startDate = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out var resultStartDate) ? resultStartDate : DateTime.TryParse(item.StartDate, out resultStartDate) ? resultStartDate : DateTime.Now;
                        bil = db.portalbilpacotes.FirstOrDefault(c => c.bil_id == item.Id);
                        // A missing id and an inactive package both give the same 404 message.
                        if (bil == null || !bil.bil_status)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.IDDoPacoteInvalido, request.Language, null), HttpStatusCode.NotFound);

                        // The comparison is against midnight today, so a start time earlier today
                        // still passes here. Same-day tickets get a later cutoff check below.
                        if (startDate < DateTime.Today)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                        var evtId = bil.bil_bevid;
                        // Capacity is read for the package's event on the requested day. The date
                        // is sent as a JSON date string.
                        var eventInput = new EventCapacityInputParameters()
                        {
                            Action = Contracts.Actions.Read,
                            Date = COM.DateUtils.ToJsonDate(startDate),
                            AppType = request.AppType,
                            DeviceId = request.DeviceId,
                            Language = request.Language
                        };
                        var eventCapacity = bllCapacity.GetEventCapacity(evtId, eventInput);

                        // A null capacity result skips the occupancy limit entirely.
                        if (eventCapacity != null)
                        {
                            // The requested quantity is added to the current occupation. For
                            // example, 95 occupied plus 10 requested gives 105, which exceeds a
                            // max of 100 and throws. If either value is null, the lifted
                            // arithmetic yields null and the comparison does not throw.
                            var occupation = eventCapacity.CurrentOcupation + item.Quantity;
                            var maxCapacity = eventCapacity.MaxCapacity;

                            if (occupation > maxCapacity && occupation != null && maxCapacity != null)
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ONumeroDeBilhetesQueTentouAdquirirUltrapassaALotacaoMaximaParaADataEscolhidaPorFavorTenteNovamente, request.Language, null), HttpStatusCode.ExpectationFailed);
                        }

                        // DateTime.MinValue in tax_inicio counts as no lower bound on the start
                        // date.
                        if (bil.spotaxas.tax_inicio.HasValue && bil.spotaxas.tax_inicio != DateTime.MinValue && startDate < bil.spotaxas.tax_inicio)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);


                        // Constants.MAX_DATE in tax_termino counts as no upper bound on the start
                        // date.
                        if (bil.spotaxas.tax_termino.HasValue && bil.spotaxas.tax_termino != Constants.MAX_DATE && startDate > bil.spotaxas.tax_termino)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                        // Stored weekdays are one higher than .NET's DayOfWeek, so subtracting one
                        // aligns them: stored 1 becomes 0 (Sunday) and stored 7 becomes 6
                        // (Saturday). Only active detail rows count, and null weekdays stay null.
                        var dValidOnSpecificDates = bil.bileventos.spohorarios_master.spohorarios_detalhe.Where(p => p.hod_status == true).Select(p => p.hod_diasemana == null ? (int?)null : p.hod_diasemana - 1).Distinct().ToList();

                        var dayOfWeek = (int)startDate.DayOfWeek;
                        // Because of the Distinct above, this is true only when the allowed set is
                        // exactly {0, 6}.
                        var bDayOfWeekAll = dValidOnSpecificDates.Count == 2 && dValidOnSpecificDates.Where(aw => aw == 0 || aw == 6).Count() == 2;

                        // The configuration value is parsed as a boolean. A missing entry or
                        // unparsable text leaves blClosingAll false.
                        bool.TryParse(db.spoconf.Find(5010)?.spo_valor, out var blClosingAll);
                        var blLstDetailCheck = true;
                        // Loads active schedule rows for the request's weekday, in the fee's
                        // center, with master type 1999 and a date range covering startDate. When
                        // blLstDetailCheck stays true, any row found here blocks the date.
                        var lstDayOfWeek = db.spohorarios_detalhe.Include("spohorarios_master").Where(c => c.hod_diasemana == dayOfWeek + 1
                        && c.spohorarios_master.hom_cenid == bil.spotaxas.spocenproj.cpr_cenid && c.hod_status == true && c.spohorarios_master.hom_status == true
                        && c.spohorarios_master.hom_thorid == 1999 && c.hod_dataini <= startDate && c.hod_datafim >= startDate
                        ).ToList() ?? new List<spohorarios_detalhe>();

                        // When this holds, dayOfWeek is set to 0 and the blocking-row check is
                        // turned off for this ticket.
                        if (blClosingAll && bDayOfWeekAll && lstDayOfWeek.Any(p => p.hod_diasemana == 0))
                        {
                            dayOfWeek = 0;
                            blLstDetailCheck = false;
                        }

                        // && binds tighter than ||. The ticket is rejected when the weekday is not
                        // allowed, or when blocking is active and at least one row was loaded.
                        if (!dValidOnSpecificDates.Contains(dayOfWeek) || blLstDetailCheck && lstDayOfWeek.Any())
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OBilheteNaoEstaDisponivelParaADataIndicada, request.Language, null), HttpStatusCode.ExpectationFailed);

                        // For same-day tickets, sales stop one hour before the schedule's end time
                        // for today's weekday. For example, hod_horafim "20:00" gives a cutoff of
                        // 19:00.
                        if (startDate.Date == DateTime.Today)
                        {
                            var hourEnd = bil.bileventos.spohorarios_master.spohorarios_detalhe.FirstOrDefault(p => p.hod_diasemana == (int)DateTime.Now.DayOfWeek + 1).hod_horafim;
                            // hod_horafim is split on ':' and its first two parts are read as
                            // hours and minutes.
                            DateTime newDt = new DateTime(startDate.Year, startDate.Month, startDate.Day, Convert.ToInt32(hourEnd.Split(':')[0]), Convert.ToInt32(hourEnd.Split(':')[1]), 0);
                            DateTime dateTransformed = newDt.AddHours(-1);
                            if (DateTime.Now > dateTransformed)
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OBilheteJaNaoEstaDisponivelParaHoje, request.Language, null), HttpStatusCode.ExpectationFailed);
                        }
                    }
                }
            }

            if (request.activity != null)
            {
                // Holds the pac_grupo of each exclusive package already seen in this request.
                var genericMsgList = new List<string>();

                // A null FamilyPersonId resolves to the cart owner's individual. A non-empty id
                // loads that individual. Guid.Empty picks the first individual whose
                // sposaft.saft_id is 2.
                var person = request.FamilyPersonId == null ? db.Users.FirstOrDefault(c => c.Id == mast.ccm_userid)?.spoindividuos : request.FamilyPersonId != null && request.FamilyPersonId != Guid.Empty
                    ? db.spoindividuos.FirstOrDefault(c => c.ind_id == request.FamilyPersonId) : db.spoindividuos.FirstOrDefault(c => c.sposaft.saft_id == 2);
                var indId = person?.ind_id;

                // New activities are blocked while any active, unexpired, pending cart of the same
                // user contains an activity package line. That search is not limited to other
                // carts than mast.
                if (!string.IsNullOrWhiteSpace(mast.ccm_userid) && db.portalcarrinhocompras_master.Any(c => c.ccm_userid == mast.ccm_userid && c.portalcarrinhocompras.Any(p => p.cc_pacid != null) && c.ccm_status == true && c.ccm_estado == (short)ShoppingCartStatus.Pending && c.ccm_validade >= DateTime.Now))
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.TemUmCarrinhoDeComprasComUmPagamentoPendenteNaoEPossivelInscreverEmNovasAtividadesAteOMesmoEstarRegularizado, request.Language), HttpStatusCode.ExpectationFailed);

                foreach (var item in request.activity)
                {
                    DateTime startDate = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out var resultStartDate) ? resultStartDate : DateTime.TryParse(item.StartDate, out resultStartDate) ? resultStartDate : DateTime.Now;
                    // BillDate goes through the same three-step parse as StartDate.
                    DateTime billDate = DateTime.TryParseExact(item.BillDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out var resultBillDate) ? resultBillDate : DateTime.TryParse(item.BillDate, out resultBillDate) ? resultBillDate : DateTime.Now;

                    pac = db.portalpacotes.FirstOrDefault(c => c.pac_id == item.Id);

                    if (pac == null || !pac.pac_status)
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.IDDoPacoteInvalido, request.Language, null), HttpStatusCode.NotFound);

                    // A voucher is checked only when the item carries a code, and the check uses
                    // the item's own language.
                    if (item.VoucherCode != null)
                        CheckVoucher(item.VoucherCode, item.Language);

                    // A package already present as a line of this cart is rejected.
                    if (mast.portalcarrinhocompras.Any(c => c.cc_pacid == item.Id))
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OPlanoJaSeEncontraNoCarrinhoDeCompras, request.Language, null), HttpStatusCode.NotFound);

                    // This rule applies only to online carts. If any fee of the package uses the
                    // DD payment type, the person needs an ind_nib value. The message differs for
                    // the owner and for a family member.
                    if (person != null && request.Type == ShoppingCartTypes.Online)
                    {
                        if (pac.portalpacotes_taxas.Any(t => t.spotaxas.tax_mp == (int)ESPORT.Enums.PaymentType.DD) && string.IsNullOrEmpty(person.ind_nib))
                        {
                            if (request.FamilyPersonId == null)
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParaSeInscreverNestePlanoTemDePreencherOIBANNosSeusDadosPessoais, request.Language), HttpStatusCode.NotFound);
                            else
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParaOSeuFamiliarSeInscreverNestePlanoOMesmoTeráDePreencherOSeuIBANNosSeusDadosPessoais, request.Language), HttpStatusCode.NotFound);
                        }
                    }

                    // The item passes when the package has no segment, when the person's segment
                    // equals it, or when every fee lists the person's segment.
                    if (person != null)
                        if (pac.pac_segid != null && person.ind_segid != pac.pac_segid && !pac.portalpacotes_taxas.All(t => t.spotaxas.spotaxsegmentos.Any(s => s.txs_segid == person.ind_segid))) // Verifica se o segmento da pessoa em questão é o mesmo do pacote a que se está a inscrever
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OSeuSegmentoNaoPermiteInscreverNestePlano, request.Language), HttpStatusCode.NotFound);

                    if (person != null)
                    {
                        // The age check does run for a null FamilyPersonId, because null differs
                        // from Guid.Empty. Each fee must have a category whose date range contains
                        // the birth date, and a single fee without one rejects the item.
                        if (request.FamilyPersonId != Guid.Empty && pac.portalpacotes_taxas.Any(t => !t.spotaxas.spotaxscategorias.Any(p => person.ind_datanasci >= p.cat_dataini && person.ind_datanasci <= p.cat_datafim)))
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASuaIdadeNaoPermiteInscreverNestePlano, request.Language), HttpStatusCode.NotFound);

                        // The sent schedules are copied into Schedule objects. The item is
                        // rejected if any schedule is inactive or if its start or end date
                        // compares as shown against the birth date.
                        if (request.FamilyPersonId != Guid.Empty && item.Schedules != null && item.Schedules.Any()
                            && item.Schedules.Select(p => new Schedule { Status = p.Status, BillingDate = p.BillingDate, EndDate = p.EndDate, Id = p.Id, StartDate = p.StartDate }).ToList().Any(
                            p => !p.Status || p.StartDate < person.ind_datanasci || p.EndDate > person.ind_datanasci))
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASuaIdadeNaoPermiteInscreverNosHorariosSelecionados, request.Language), HttpStatusCode.NotFound);
                    }

                    //VALIDAÇÃO PARA NÃO PERMITIR MAIS QUE UM PACOTE COM A FLAG PAC_EXCLUSIVOCARRINHO DA MESMA PAC_GRUPO
                    if (pac.pac_exclusivocarrinho == true)
                    {
                        // Only groups seen earlier in this request are checked, not packages
                        // already in the cart. For example, two exclusive packages with the same
                        // pac_grupo: the first is recorded and the second throws.
                        if (genericMsgList.Any(c => c == pac.pac_grupo))
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoPodeAdicionarMaisQueUmPacotePertencenteAoMesmoGrupoExclusivo, request.Language, null), HttpStatusCode.NotFound);
                        genericMsgList.Add(pac.pac_grupo);
                    }

                    if (!string.IsNullOrWhiteSpace(mast.ccm_userid))
                    {
                        if (request.FamilyPersonId != Guid.Empty)
                        {
                            // Looks for the person's active enrollments covering startDate.
                            // Coverage runs up to ins_cancelarem if cancelled, otherwise up to
                            // ins_termino. An enrollment counts only if it has no cart lines or
                            // some line belongs to another cart. Enrollments cancelled on their
                            // start day with the last debit before that day are left out, as are
                            // fees that are not Period type and insurance or mandatory fees. The
                            // filter runs in the database, and the option check runs in memory
                            // after ToList. Any confirmed, active option not flagged to allow
                            // other activities rejects the package.
                            if (db.spoinscricoes.Where(c => c.ins_indid == indId && c.ins_status == true && c.ins_inicio <= startDate
                            && (c.ins_jacancelou == true && c.ins_cancelarem >= startDate || (c.ins_jacancelou == false || c.ins_jacancelou == null) && c.ins_termino >= startDate)
                            && (c.portalcarrinhocompras.Count() == 0 || c.portalcarrinhocompras.Any(p => p.cc_ccmid != mast.ccm_id))
                            && !(c.ins_cancelarem.HasValue && c.ins_inicio == c.ins_cancelarem && c.ins_dataultdeb < c.ins_inicio)
                            && c.spotaxas.tax_tipo != null && c.spotaxas.tax_tipo == Tax_Tipo.Period.ToString()
                            && (c.spotaxas.tax_seguro == null || c.spotaxas.tax_seguro == false) && (c.spotaxas.tax_obrigatoria == null || c.spotaxas.tax_obrigatoria == false)
                            ).ToList().Any(c => c.ins_inscricaoos?.Count(p => p.ios_confirmado == true && p.ios_ativo == true && (p.ios_considerarmesmoaninscritoemoutraatividade == null || p.ios_considerarmesmoaninscritoemoutraatividade == false)) > 0))
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteJaTemUmaInscricaoQueNaoPermiteAdicionarEstePacote, request.Language, null), HttpStatusCode.NotFound);
                        }
                    }

                    // As with tickets, only dates before today are rejected.
                    if (startDate < DateTime.Today)
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                    //Caso não seja indicado o centro, vai buscar-se o que existe no pacote. Se houver mais que um centro é retornada uma exceção
                    if (string.IsNullOrWhiteSpace(item.CenterId) && pac.portalpacotes_taxas.Select(c => c.spotaxas.spocenproj.spocentros.cen_id).Distinct().Count() > 1)
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParaAdicionarEstePacoteDeActividadeTemDeIndicarOCentroDeInscricao, request.Language, null), HttpStatusCode.ExpectationFailed);
                    else if (!string.IsNullOrWhiteSpace(item.CenterId) && !pac.portalpacotes_taxas.Any(c => c.spotaxas.spocenproj.spocentros.cen_id == item.CenterId))
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.EstePacoteNaoEstaDisponivelParaOCentroSelecionado, request.Language, null), HttpStatusCode.ExpectationFailed);

                    // For example, a start on day 10 with billing on day 5 throws. Equal dates are
                    // allowed.
                    if (startDate > billDate)
                        throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataDeCobrancaNaoPodeSerInferiorADataDeInicio, request.Language, null), HttpStatusCode.ExpectationFailed);


                    foreach (var _tax in pac.portalpacotes_taxas.Select(c => c.spotaxas))
                    {
                        // A fee measured in Horas with renewal Normal (names compared
                        // case-insensitively) needs startDate inside an LstEpo period, with both
                        // ends inclusive. An empty LstEpo therefore rejects such fees.
                        if (_tax.tax_unidmed != null && Tax_UnidMed.Horas.ToString().Equals(_tax.tax_unidmed, StringComparison.OrdinalIgnoreCase) && _tax.tax_unidmedren != null && Tax_UnidMedRen.Normal.ToString().Equals(_tax.tax_unidmedren, StringComparison.OrdinalIgnoreCase) && !LstEpo.Any(c => c.epo_inicio <= startDate && startDate <= c.epo_fim))
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                        // Each fee of the package applies the same validity window used for
                        // tickets, with MinValue and MAX_DATE meaning unbounded.
                        if (_tax.tax_inicio.HasValue && _tax.tax_inicio != DateTime.MinValue && startDate < _tax.tax_inicio)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                        if (_tax.tax_termino.HasValue && _tax.tax_termino != Constants.MAX_DATE && startDate > _tax.tax_termino)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida, request.Language, null), HttpStatusCode.ExpectationFailed);

                    }

                    // The remaining segment checks apply only to packages with at least one fee
                    // limited to exactly one segment. Other packages move on to the next item.
                    if (!pac.portalpacotes_taxas.Any(c => c.spotaxas.spotaxsegmentos.Count == 1))
                        continue;

                    // The new package's single segment must match that of the first cart line
                    // whose enrollment fee has exactly one segment.
                    if (mast.portalcarrinhocompras.Any(c => c.spoinscricoes.spotaxas.spotaxsegmentos.Count == 1))
                    {
                        // When several fees or lines qualify, only the first fee and its first
                        // segment are compared.
                        var idOfSegmentAdded = pac.portalpacotes_taxas.FirstOrDefault(c => c.spotaxas.spotaxsegmentos.Count == 1).spotaxas.spotaxsegmentos.FirstOrDefault().txs_segid;
                        var idOfSegmentInCart = mast.portalcarrinhocompras.FirstOrDefault(c => c.spoinscricoes.spotaxas.spotaxsegmentos.Count == 1).spoinscricoes.spotaxas.spotaxsegmentos.FirstOrDefault().txs_segid;

                        if (idOfSegmentAdded != idOfSegmentInCart)
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaExisteUmPlanoParaUmSegmentoDiferenteNoCarrinhoDeCompras, request.Language, null), HttpStatusCode.ExpectationFailed);
                    }
                    if (!string.IsNullOrWhiteSpace(mast.ccm_userid))
                    {
                        // For a cart with an owner and a FamilyPersonId other than Guid.Empty, the
                        // person's segment must equal the package's single segment.
                        if (request.FamilyPersonId != Guid.Empty)
                            if (pac.portalpacotes_taxas.Any(c => c.spotaxas.spotaxsegmentos.Count() == 1) && person.ind_segid != pac.portalpacotes_taxas.FirstOrDefault(c => c.spotaxas.spotaxsegmentos.Count() == 1).spotaxas.spotaxsegmentos.FirstOrDefault().txs_segid)
                                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.EstePlanoPertenceAUmSegmentoDiferenteDoUtente, request.Language, null), HttpStatusCode.ExpectationFailed);
                    }
                }
            }
        }

        #endregion
    }
}
