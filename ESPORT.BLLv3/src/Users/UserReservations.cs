/*
 * Builds the list of a user's current reservations. One eager-loaded database query fetches
 * candidate spoinscricoes rows with their fee, center and project data. The rows are then filtered
 * in memory by renewal, consumption, validity and cancellation rules against today's date, and
 * each surviving row is projected into a Contracts.UserReservations with project, facility, tax,
 * active schedules and a payment state. Two configuration values, from sposaft and spoconf, are
 * read once per call and shared by every row. Results are ordered by facility name, then project
 * name, then tax description.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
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
    /// <summary>
    /// Relies on the db context and GetSpoindividuos that come from BaseManager; it keeps no state
    /// of its own between calls.
    /// </summary>
    public class UserReservations : BaseManager
    {
        /// <summary>
        /// input must not be null, because input.Language is read both for the error message and
        /// for Taxes.GetPaymentPeriods. PaymentState is 0 when there is no last debit or the last
        /// debit is on or before ins_inicio. It is 2 when the last debit plus a grace period in
        /// days reaches today; the grace comes from pro_diaentrada, else cen_cfgmultadia, else 0.
        /// Otherwise it is 1. Example: a last debit 3 days ago with 5 grace days gives 2, and with
        /// 0 grace days gives 1.
        /// </summary>
        public IEnumerable<Contracts.UserReservations> GetUserReservations(Guid? id, GeneralInputParameters input)
        {
            // A missing id is rejected before any query runs, with a localized message and HTTP
            // 417.
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // Captured once so the database-side and in-memory date rules compare against the same
            // day; the Schedules filters read DateTime.Today again.
            var today = DateTime.Today;
            var ind = GetSpoindividuos(id);
            // Null when no sposaft row with saft_id 3 exists. Otherwise, rows registered under
            // that individual also count as the user's when the master of their first
            // spoinshorarios entry has hom_uteid equal to id. ins_status is not checked on that
            // branch.
            var finalConsumer = db.sposaft.AsNoTracking().FirstOrDefault(s => s.saft_id == 3)?.saft_indid;
            // Nullable flags tested with != true let null through, so a tax with tax_inscricao or
            // tax_seguro null is kept. ToList ends the database query, so the filtering that
            // follows runs in memory.
            var inscricoes = db.spoinscricoes.Include(x => x.spotaxas).Include(x => x.spotaxas.spocenproj).Include(x => x.spotaxas.spocenproj.spocentros).Include(x => x.spotaxas.spocenproj.spoprojectos).Include(x => x.spotaxas.spocenproj.spoprojectos.spoproimages).Include(x => x.spotaxas.spotaximages).Where(
                    p =>
                    (((p.ins_indid == id && p.ins_status == true) || (p.ins_indid == finalConsumer && p.spoinshorarios.FirstOrDefault().spohorarios_master.hom_uteid == id))
                    && p.ins_tipo == null
                    && p.spotaxas.tax_inscricao != true
                    && p.spotaxas.tax_seguro != true
                    && p.spotaxas.tax_unidut == Tax_UnidUt.pessoa.ToString()
                    && p.spotaxas.spocenproj.spoprojectos.pro_tipo == "T")
                    ).AsNoTracking().ToList();
            // Read once and compared as text with ins_cprid; if the entry is absent, no row is
            // marked as an evaluation.
            var cprId = db.spoconf.Find(4230)?.spo_valor;
            // A tax without tax_pt is kept unless it was renewed (ins_jarenovou 1) and has already
            // ended. A tax with tax_pt is kept if consumption is below the accumulated amount,
            // both are zero or null, or the tax is not renewable. Every row must also still be
            // within ins_termino plus tax_diasvalidade days, and either not cancelled or cancelled
            // from today onward. Example: a row that ended 5 days ago with tax_diasvalidade 7
            // stays, because its validity ends 2 days ahead. WeekDay subtracts 1, so hod_diasemana
            // 1 maps to Sunday.
            return inscricoes.Where(p => (p.spotaxas.tax_pt != true && (p.ins_jarenovou != 1 || p.ins_jarenovou == 1 && p.ins_termino >= today)
                                              || (p.spotaxas.tax_pt == true && ((p.ins_qtconsumida ?? 0) < (p.ins_qtacumulada ?? 0) || ((p.ins_qtconsumida ?? 0) == 0 && (p.ins_qtacumulada ?? 0) == 0) || p.spotaxas.tax_renovacao != true)))
                                          && (p.ins_termino.Value.AddDays(p.spotaxas.tax_diasvalidade ?? 0) >= today
                                          && (p.ins_jacancelou != true || (p.ins_jacancelou == true && p.ins_cancelarem >= today)))
                                        )
                .Select(p => new Contracts.UserReservations
                {
                    Id = p.ins_id,
                    Project = new Project
                    {
                        Id = p.spocenproj.spoprojectos.pro_id,
                        Name = p.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                        Image = FileUtilities.ToBase64(p.spocenproj.spoprojectos.spoproimages?.proi_image),
                        Objectives = p.spocenproj.spoprojectos.pro_objectivos,
                    },
                    ProjectName = p.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                    Facility = new Facility
                    {
                        Id = p.spotaxas.sporectaxas.FirstOrDefault().sporecintos.rec_id,
                        Name = p.spotaxas.sporectaxas.FirstOrDefault().sporecintos.rec_nome,
                        CenterId = p.spocenproj.cpr_cenid,
                        IsEvaluation = p.ins_cprid.ToString() == cprId,
                    },
                    Tax = new Tax
                    {
                        Id = p.spotaxas.tax_id,
                        Description = p.spotaxas.tax_descricao,
                        Quantity = p.spotaxas.tax_quant,
                        Price = p.spotaxas.tax_preco,
                        Periodicity = p.spotaxas.tax_unidmed,
                        Image = FileUtilities.ToBase64(p.spotaxas?.spotaximages.FirstOrDefault()?.txi_image),
                        Type = p.spotaxas.tax_tipo,
                        MeasureUnitOfUse = p.spotaxas.tax_unidut,
                        FreeUseMinimumValue = p.spotaxas.tax_ulvalorminimo,
                        FreeUseIncrement = p.spotaxas.tax_ulvalorinc,
                        StartDate = p.spotaxas.tax_inicio.Value,
                        EndDate = p.spotaxas.tax_termino.Value,
                        MinimumAge = p.spotaxas.tax_idademin ?? 0,
                        MaximumAge = p.spotaxas.tax_idademax ?? 100,
                        Center = new Center
                        {
                            Id = p.spotaxas.spocenproj.cpr_cenid,
                            Description = p.spotaxas.spocenproj.spocentros.cen_descricao,
                        },
                        Project = new Project
                        {
                            Id = p.spotaxas.spocenproj.spoprojectos.pro_id,
                            Name = p.spotaxas.spocenproj.spoprojectos.pro_nome.Replace("\r\n", "<br />").Replace("\r", "<br />").Replace("\n", "<br />"),
                            ImageId = p.spotaxas.spocenproj.spoprojectos.pro_logo,
                            Image = FileUtilities.ToBase64(p.spotaxas.spocenproj.spoprojectos.spoproimages?.proi_image),
                            Objectives = p.spotaxas.spocenproj.spoprojectos.pro_objectivos,
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(p.spotaxas, p, input.Language),
                    },
                    Schedules = p.spoinshorarios.Where(c => c.spohorarios_master.hom_status == true && (c.spohorarios_master.hom_termino >= DateTime.Today)).Count() == 0
                        ? new List<ScheduleDetail>()
                        : p.spoinshorarios.Where(c => c.spohorarios_master.hom_status == true && (c.spohorarios_master.hom_termino >= DateTime.Today)).
                            SelectMany(c => c.spohorarios_master.spohorarios_detalhe).
                            Where(h => h.hod_status == true && (h.hod_datafim >= DateTime.Today)).
                        Select(h => new ScheduleDetail
                        {
                            Id = h.hod_id,
                            FromDate = h.hod_dataini,
                            ToDate = h.hod_datafim,
                            FromHour = h.hod_horaini,
                            ToHour = h.hod_horafim,
                            WeekDay = (DayOfWeek)(h.hod_diasemana - 1),
                        }).ToList(),
                    TaxName = p.spotaxas.tax_descricao,
                    FreeUseValue = p.spotaxas.tax_tipo == Tax_Tipo.Livre.ToString() && p.spotaxas.tax_unidmed == Tax_UnidMed.EpocaDesportiva.ToString() ? ind.ind_ulsaldo ?? 0 : (decimal?)null,
                    FreeUseMinimumValue = p.spotaxas.tax_ulvalorminimo,
                    FreeUseIncrement = p.spotaxas.tax_ulvalorinc,
                    IsEvaluation = p.ins_cprid.HasValue && p.ins_cprid.ToString() == cprId,
                    PaymentState = p.ins_dataultdeb == null || p.ins_dataultdeb <= p.ins_inicio ? 0 :
                        p.ins_dataultdeb >= today ? 2 : p.ins_dataultdeb.Value.AddDays(p.spocenproj.spoprojectos.pro_diaentrada ?? p.spocenproj.spocentros.cen_cfgmultadia ?? 0) >= today ? 2 : 1
                })
                .OrderBy(p => p.Facility.Name)
                .ThenBy(p => p.Project.Name)
                .ThenBy(p => p.Tax.Description)
                .ToList();
        }
    }
}
