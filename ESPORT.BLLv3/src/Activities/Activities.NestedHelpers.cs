/*
 * Small holder classes capture state and expose predicates and per-item actions for the Activities
 * manager's queries. ReadContext carries the read parameters and the manager. Its HandleActivity
 * wraps each activity in an ActivityContext, derives distinct centers from the activity's taxes,
 * converts images to base64, then runs HandleTax on every tax. HandleTax depends on that order,
 * because it looks up each tax's center in the list just built. The form helpers filter and order
 * form questions and match stored answer data; each field must be assigned before its predicates
 * run.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Integration;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Linq;

namespace ESPORT.BLLv3.Activities
{
    public partial class Activities : BaseManager
    {
        private sealed partial class PackageMatch
        {
            internal ESPORT.Contracts.Activity data;

            /// <summary>
            /// Matches a package row to the activity held in data, so data must be set first.
            /// </summary>
            internal bool IsActivityPackage(portalpacotes p) => p.pac_id == data.Id;
        }

        private sealed class MandatoryQuestionCheck
        {
            public ESPORT.Contracts.ActivityForm form;

            internal bool IsUnanswered(FormQuestions q)
            {
                // A question counts as unanswered only when it is mandatory, has no default, is
                // neither a nationality nor a reason question, and has no answer with the same
                // per_id and non-empty text. A null answer list counts as no answer. The cast
                // throws if form is not a RegisterForm.
                return q.per_mandatorio == true && string.IsNullOrEmpty(q.per_default) && q.tipoEnum != FormulariosTiposPergunta.Nacionalidade && q.tipoEnum != FormulariosTiposPergunta.Motivo && !(((RegisterForm)form).DynamicFormAnswers?.Any(a => a.Question?.per_id == q.per_id && !string.IsNullOrEmpty(a.resp_str)) ?? false);
            }
        }

        private sealed class TaxMatch
        {
            public ESPORT.Contracts.Tax tax;

            /// <summary>
            /// Compares by Id, so tax.Center must be non-null.
            /// </summary>
            internal bool MatchesCenter(Center p) => p.Id == tax.Center.Id;

            internal bool IsPackageTax(portalpacotes_taxas p) => p.ptax_taxid == tax.Id;

            internal bool MatchesTaxCenter(Center p) => p.Id == tax.Center.Id;
        }

        private sealed class ReadContext
        {
            public int? id;
            public DateTime startDate;
            public ActivityInputParameters input;
            public DateTime endDate;
            public ESPORT.BLLv3.Activities.Activities manager;
            public List<Segment> segments;

            internal void HandleActivity(ESPORT.Contracts.Activity e)
            {
                var a = new ActivityContext { context = this, e = e };
                // Devolve os Centros e os respetivos limites de vagas residuais e máximo de vagas (Ao nível da Turma)
                // Centros obtidos a partir das taxas
                a.e.Center = a.e.Tax?.Select(c => c.Center)
            .GroupBy(c => c.Id)
            .Select(g => g.First())
            .Select(c => new Center() { Id = c.Id, Description = c.Description }).ToList();

                // Imagens devolvidas em base64
                a.e.Images?.ForEach(c => c.Image = FileUtilities.ToBase64Img(c.ImageBlob));

                // Runs after Center is rebuilt, because HandleTax searches e.Center. When Tax is
                // null, Center becomes null and no tax is handled.
                a.e.Tax?.ForEach(a.HandleTax);
            }
        }

        private sealed class ActivityContext
        {
            public ESPORT.Contracts.Activity e;
            public Activities.ReadContext context;

            internal void HandleTax(ESPORT.Contracts.Tax c)
            {
                // Calcular os períodos de pagamento para cada taxa
                c.PaymentPeriods = context.manager.GetPaymentPeriods(DateTime.Today, (Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), c.Periodicity), c.Ndays, context.input.Language);

                // The activity's own segment takes precedence; otherwise the shared context list
                // is assigned by reference.
                c.Segments = e.Segment != null ? new List<Segment>() { e.Segment } : context.segments;

                c.Schedules = new List<Schedule>();

                // Through HandleActivity, e.Center is derived from these same taxes, so a match is
                // found.
                var center = e.Center.FirstOrDefault(p => p.Id == c.Center.Id);

                if (c.SchMaster != null)
                {
                    // Counts spoespera rows with status true and situacao 0 for this schedule.
                    // These reduce the free places.
                    int enrolled = context.manager.db.spoespera.Count(esp => esp.esp_status == true && esp.esp_situacao == 0 && (esp.esp_homid == c.SchMaster.Id));

                    // Null figures count as 0. For example, MaxInsc 20, Overbooking 2, InscEa 15
                    // and 3 counted rows give 4.
                    int availableVacancy = c.SchMaster.MaxInsc.GetValueOrDefault() + c.SchMaster.Overbooking.GetValueOrDefault() - (c.SchMaster.InscEa.GetValueOrDefault()) - enrolled;

                    // The first tax of a center sets its figures, because Vacancy is still null. A
                    // later tax replaces them only when the stored Vacancy exceeds the new
                    // schedule's capacity minus InscEa.
                    if (center.Vacancy == null || center.Vacancy > ((c.SchMaster.MaxInsc.GetValueOrDefault() + c.SchMaster.Overbooking.GetValueOrDefault()) - c.SchMaster.InscEa.GetValueOrDefault()))
                    {
                        center.CurrentlyEnrolled = c.SchMaster.InscEa.GetValueOrDefault();
                        center.MaximumEnrollments = c.SchMaster.MaxInsc.GetValueOrDefault() + c.SchMaster.Overbooking.GetValueOrDefault();
                        center.Vacancy = availableVacancy;
                        // The result can be negative when overbooked. Enrolling is still allowed
                        // if capacity control is off.
                        center.CanEnroll = !c.SchMaster.CapacityControl.GetValueOrDefault(false) || availableVacancy > 0;
                    }

                    c.Schedules.Add(new Schedule()
                    {
                        Id = c.SchMaster.Id,
                        Description = c.SchMaster.Description,
                        CurrentlyEnrolled = c.SchMaster.InscEa.GetValueOrDefault(0),
                        MaximumEnrollments = c.SchMaster.MaxInsc.GetValueOrDefault(0) + c.SchMaster.Overbooking.GetValueOrDefault(0),
                        Vacancy = availableVacancy,
                        CanEnroll = !c.SchMaster.CapacityControl.GetValueOrDefault(false) || availableVacancy > 0
                    });

                    // Narrows the tax's age range to the schedule's, with missing limits
                    // defaulting to 100 and 0. For example, a tax range of 5–80 with a schedule
                    // maximum of 60 becomes 5–60.
                    c.MaximumAge = c.MaximumAge > (c.SchMaster.MaxAge.GetValueOrDefault(100)) ? c.SchMaster.MaxAge.GetValueOrDefault(100) : c.MaximumAge;
                    c.MinimumAge = c.MinimumAge < (c.SchMaster.MinAge.GetValueOrDefault(0)) ? c.SchMaster.MinAge.GetValueOrDefault(0) : c.MinimumAge;
                }
                // Translate terminology
                c.Periodicity = Utilities.GetResourceWithCulture(typeof(External), c.Periodicity, context.input.Language);
            }
        }

        private sealed class TaxCenterMatch
        {
            public ESPORT.Contracts.Tax c;

            internal bool MatchesCenter(Center p) => p.Id == c.Center.Id;
        }

        private sealed class FormContext
        {
            public int formId;
            public ESPORT.BLLv3.Activities.Activities manager;
            public List<frmformularios_perguntas> lstPergs;
            public frmformularios_master mast;
            public ESPORT.Contracts.ActivityForm request;
            public spoindadicionais iad;
            public spoindividuos ind;
            public Func<frmformularios_perguntas, bool> questionFilter;
            public Func<frmformularios_perguntas_respostaspossiveis, bool> answerFilter;

            /// <summary>
            /// Skips inactive questions, section and table types, and any per_frdid already present
            /// in lstPergs.
            /// </summary>
            internal bool IsVisibleQuestion(frmformularios_perguntas c) => c.per_status && !lstPergs.Any(p => p.per_frdid == c.per_frdid) && c.tipoEnum != FormulariosTiposPergunta.Section && c.tipoEnum != FormulariosTiposPergunta.Table;

            /// <summary>
            /// Uses the order of the first active master question with the same per_frdid, keeping
            /// its own order if there is none.
            /// </summary>
            internal void ApplySectionOrder(frmformularios_perguntas c) => c.per_ordem = mast.frmformularios_perguntas.FirstOrDefault(p => p.per_status && p.per_frdid == c.per_frdid)?.per_ordem ?? c.per_ordem;

            /// <summary>
            /// When iad is null, this matches options whose prp_opcao is null.
            /// </summary>
            internal bool MatchesAdditionalValue(frmformularios_perguntas_respostaspossiveis c) => c.prp_opcao == (iad?.iad_valor);
        }

        private sealed class QuestionMatch
        {
            public frmformularios_perguntas perg;

            internal bool MatchesAdditionalData(spoindadicionais c) => c.iad_frdid == perg.per_frdid;

            internal bool MatchesQuestion(FormQuestions c) => c.per_id == perg.per_id;
        }
    }
}
