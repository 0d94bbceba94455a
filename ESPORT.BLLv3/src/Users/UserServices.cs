/*
 * Lists a member's ongoing service enrolments, those whose project type is "S". GetUserServices
 * loads the member record and, in one query, the active non-registration, non-insurance enrolments
 * with fee, centre, project and image rows included. It then applies the same end-date and
 * cancellation filter as the activity list in memory and maps each enrolment to
 * Contracts.UserServices with project image, professional, fee with payment periods, upcoming
 * sessions, a free-use balance and a payment state, ordered by project then fee.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using System;
using DayOfWeek = System.DayOfWeek;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public class UserServices : BaseManager
    {
        /// <summary>
        /// The member's current enrolments in service projects (type "S"), with the professional of
        /// their schedule, sorted by project and fee.
        /// </summary>
        public IEnumerable<Contracts.UserServices> GetUserServices(Guid? id, GeneralInputParameters input)
        {
            // No id gives HTTP 417 with a message localised to input.Language, before any database
            // access.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            var today = DateTime.Today;
            // Only its ind_ulsaldo is used, for FreeUseValue; a null result gives 0 there.
            var ind = GetSpoindividuos(id);
            // The project image row is included because FileUtilities.ToBase64 reads it in memory
            // after ToList.
            var inscricoes = db.spoinscricoes.Include(x => x.spotaxas).Include(x => x.spotaxas.spocenproj).Include(x => x.spotaxas.spocenproj.spocentros).Include(x => x.spotaxas.spocenproj.spoprojectos).Include(x => x.spotaxas.spocenproj.spoprojectos.spoproimages).Include(x => x.spotaxas.spotaximages).Where(
                    p => p.ins_indid == id && p.ins_status == true
                    && p.ins_tipo == null
                    && p.spotaxas.tax_inscricao != true
                    && p.spotaxas.tax_seguro != true
                    && p.spotaxas.spocenproj.spoprojectos.pro_tipo == "S"
                    ).AsNoTracking().ToList();

            // End date plus validity days and the cancellation date filter as in the activity
            // list. Professional is the first non-null professor name across the enrolment's
            // schedules, or null. Schedules flattens the session details of active schedules not
            // yet ended, keeping active sessions ending today or later, unsorted; hod_diasemana
            // minus one gives the DayOfWeek. FreeUseValue is set only for a Livre fee measured per
            // EpocaDesportiva, to the member's ind_ulsaldo or 0, and is null otherwise.
            // PaymentState is 0 with no debit after the start, 2 when paid or within grace days,
            // else 1.
            return inscricoes.Where(p => (p.ins_termino == null || p.ins_termino.Value.AddDays(p.spotaxas.tax_diasvalidade ?? 0) >= today)
                                          && (p.ins_jacancelou != true || p.ins_cancelarem >= today))
                .Select(p => new Contracts.UserServices
                {
                    Id = p.ins_id,
                    Project = new Project
                    {
                        Id = p.spocenproj.spoprojectos.pro_id,
                        Name = p.spocenproj.spoprojectos.pro_nome,
                        Image = FileUtilities.ToBase64(p.spocenproj.spoprojectos.spoproimages?.proi_image),
                        Objectives = p.spocenproj.spoprojectos.pro_objectivos,
                    },
                    ProjectName = p.spocenproj.spoprojectos.pro_nome,
                    Professional = p.spoinshorarios.Select(c => c.spohorarios_master.spoindividuos?.ind_nome).FirstOrDefault(n => n != null),
                    Tax = new Tax
                    {
                        Id = p.spotaxas.tax_id,
                        Description = p.spotaxas.tax_descricao,
                        Quantity = p.spotaxas.tax_quant,
                        Price = p.spotaxas.tax_preco,
                        Periodicity = p.spotaxas.tax_unidmed,
                        Type = p.spotaxas.tax_tipo,
                        MeasureUnitOfUse = p.spotaxas.tax_unidut,
                        Center = new Center
                        {
                            Id = p.spotaxas.spocenproj.cpr_cenid,
                            Description = p.spotaxas.spocenproj.spocentros.cen_descricao,
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(p.spotaxas, p, input.Language),
                    },
                    Schedules = p.spoinshorarios.Where(c => c.spohorarios_master.hom_status == true && c.spohorarios_master.hom_termino >= today)
                        .SelectMany(c => c.spohorarios_master.spohorarios_detalhe)
                        .Where(h => h.hod_status == true && h.hod_datafim >= today)
                        .Select(h => new ScheduleDetail
                        {
                            Id = h.hod_id,
                            FromDate = h.hod_dataini,
                            ToDate = h.hod_datafim,
                            FromHour = h.hod_horaini,
                            ToHour = h.hod_horafim,
                            WeekDay = (DayOfWeek)(h.hod_diasemana - 1),
                        }).ToList(),
                    TaxName = p.spotaxas.tax_descricao,
                    Date = p.ins_inicio,
                    FreeUseValue = p.spotaxas.tax_tipo == Tax_Tipo.Livre.ToString() && p.spotaxas.tax_unidmed == Tax_UnidMed.EpocaDesportiva.ToString() ? ind?.ind_ulsaldo ?? 0 : (decimal?)null,
                    FreeUseMinimumValue = p.spotaxas.tax_ulvalorminimo,
                    FreeUseIncrement = p.spotaxas.tax_ulvalorinc,
                    PaymentState = p.ins_dataultdeb == null || p.ins_dataultdeb <= p.ins_inicio ? 0 :
                        p.ins_dataultdeb >= today ? 2 : p.ins_dataultdeb.Value.AddDays(p.spocenproj.spoprojectos.pro_diaentrada ?? p.spocenproj.spocentros.cen_cfgmultadia ?? 0) >= today ? 2 : 1
                })
                .OrderBy(p => p.Project.Name)
                .ThenBy(p => p.Tax.Description)
                .ToList();
        }
    }
}
