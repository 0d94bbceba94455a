/*
 * Lists a member's ongoing activity enrolments. GetUserActivities fetches, in one database query,
 * the member's active enrolments with fee, centre-project, centre and project loaded, dropping
 * registration and insurance fees and project types "T" and "S". The rows are then filtered in
 * memory by end date and cancellation, mapped to Contracts.UserActivities with fee, project,
 * schedules and a payment state, and ordered by project name then fee description.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public partial class UserActivities : BaseManager
    {
        /// <summary>
        /// The member's current enrolments in activities: projects that are not reservations ("T") or
        /// services ("S"), without registration and insurance fees, with their schedules.
        /// </summary>
        public IEnumerable<Contracts.UserActivities> GetUserActivities(Guid? id, GeneralInputParameters input)
        {
            // A missing id stops the call before any query: the client gets a WebFaultException
            // with HTTP 417 (ExpectationFailed) and a message localised to input.Language.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // Read once so every comparison in the filter and in PaymentState uses the same
            // midnight-based local date.
            var today = DateTime.Today;
            // Only filters LINQ to Entities can translate run here; ToList materialises the rows
            // and AsNoTracking keeps them out of the change tracker, as nothing is saved. The
            // AddDays checks that follow cannot be translated by LINQ to Entities, so they run on
            // this list in memory.
            var inscricoes = db.spoinscricoes.Include(x => x.spotaxas).Include(x => x.spotaxas.spocenproj).Include(x => x.spotaxas.spocenproj.spocentros).Include(x => x.spotaxas.spocenproj.spoprojectos).Where(
                    p => p.ins_indid == id && p.ins_status == true
                    && p.ins_tipo == null
                    && p.spotaxas.tax_inscricao != true
                    && p.spotaxas.tax_seguro != true
                    && p.spotaxas.spocenproj.spoprojectos.pro_tipo != "T"
                    && p.spotaxas.spocenproj.spoprojectos.pro_tipo != "S"
                    ).AsNoTracking().ToList();

            // An enrolment stays when it has no end date or its end plus the fee's validity days
            // (null counts as 0) is today or later: ending three days ago with tax_diasvalidade 5
            // keeps it, with null drops it. A cancelled one stays until its cancellation date
            // passes. PaymentState is 0 with no debit after the start, 2 when paid up to today or
            // within the grace days (pro_diaentrada, else cen_cfgmultadia, else 0), otherwise 1: a
            // last debit four days ago, after the start, gives 2 with 7 grace days and 1 with 3.
            return inscricoes.Where(p => (p.ins_termino == null || p.ins_termino.Value.AddDays(p.spotaxas.tax_diasvalidade ?? 0) >= today)
                                          && (p.ins_jacancelou != true || p.ins_cancelarem >= today))
                .Select(p => new Contracts.UserActivities
                {
                    Id = p.ins_id,
                    Project = new Project
                    {
                        Id = p.spocenproj.spoprojectos.pro_id,
                        Name = p.spocenproj.spoprojectos.pro_nome,
                        Objectives = p.spocenproj.spoprojectos.pro_objectivos,
                    },
                    ProjectName = p.spocenproj.spoprojectos.pro_nome,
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
                            Id = p.spocenproj.cpr_cenid
                        },
                    },
                    TaxName = p.spotaxas.tax_descricao,
                    Schedules = p.spoinshorarios.Where(c => c.spohorarios_master.hom_status == true)
                        .Select(c => new Schedule
                        {
                            Id = c.spohorarios_master.hom_id,
                            Description = c.spohorarios_master.hom_descricao,
                            CenterId = c.spohorarios_master.hom_cenid,
                            VacancyControl = c.spohorarios_master.hom_controlovagas ?? false,
                            MaximumEnrollments = c.spohorarios_master.hom_maxinsc ?? 0,
                            TimesPerWeek = c.spohorarios_master.hom_nxpsemana ?? 0,
                        }).ToList(),
                    FromDate = p.ins_inicio,
                    ToDate = p.ins_termino,
                    PaidUntil = p.ins_dataultdeb,
                    CancelDate = p.ins_jacancelou == true ? p.ins_cancelarem : null,
                    CancelDateStr = p.ins_jacancelou == true ? p.ins_cancelarem?.ToShortDateString() : null,
                    FreeUseMinimumValue = p.spotaxas.tax_ulvalorminimo,
                    FreeUseIncrement = p.spotaxas.tax_ulvalorinc,
                    Price = p.spotaxas.tax_preco,
                    Status = p.ins_status,
                    IndId = p.ins_indid,
                    CprId = p.ins_cprid,
                    TaxId = p.spotaxas.tax_id,
                    HomId = p.spoinshorarios.Select(c => (Guid?)c.spohorarios_master.hom_id).FirstOrDefault(),
                    PaymentState = p.ins_dataultdeb == null || p.ins_dataultdeb <= p.ins_inicio ? 0 :
                        p.ins_dataultdeb >= today ? 2 : p.ins_dataultdeb.Value.AddDays(p.spocenproj.spoprojectos.pro_diaentrada ?? p.spocenproj.spocentros.cen_cfgmultadia ?? 0) >= today ? 2 : 1
                })
                .OrderBy(p => p.Project.Name)
                .ThenBy(p => p.Tax.Description)
                .ToList();
        }
    }
}
