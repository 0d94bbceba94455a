/*
 * Manages a person's entries in the spoespera waiting-list table for a center/project pair. It
 * reads entries back, adds new entries per schedule and marks entries as cancelled. Most methods
 * resolve the cenproj id from CenId and ProId; adding takes it from each schedule instead. Each
 * public method validates its input and throws WebFaultException with a message localized by
 * input.Language, then reads or writes through the inherited db context. An entry's esp_situacao
 * is 0 while pending (null is read as 0) and 2 once cancelled, and entries are returned as
 * UserActivities.
 */
using ESPORT.COM;
using ESPORT.DataModel;
using ESPORT.Resources;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.WaitingList
{
    /// <summary>
    /// Uses the db context inherited from BaseManager for every query and write.
    /// </summary>
    public class WaitingList : BaseManager
    {
        #region Public Methods
        public IEnumerable<UserActivities> GetWaitingList(WaitingListInputParameters input)
        {
            // Converter a data caso seja null ou inválida para data de hoje
            DateTime date = input.Date != null ? DateUtils.FromJsonDate(input.Date) : DateTime.Today;

            // The re-parse runs whenever the first result equals today's midnight, including when
            // Date is null. With a null Date both parse attempts fail and the date becomes
            // DateTime.Now, so entries inserted earlier today still pass the esp_dtinsert <= date
            // filter below.
            if (date == DateTime.Today)
            {
                // Quotes are stripped because a JSON-quoted value will not match the sortable "s"
                // pattern (yyyy-MM-ddTHH:mm:ss). TryParse is the fallback for other layouts.
                date = DateTime.TryParseExact(input.Date?.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedDate) ? parsedDate :
                        DateTime.TryParse(input.Date, out var parsedDate2) ? parsedDate2 : DateTime.Now;
            }

            // Takes the first matching cenproj. If none matches, Guid.Empty is used and the filter
            // below compares esp_cprid against it; null Status, Situation or Type mean that field
            // is not filtered.
            var cprId = db.spocenproj.FirstOrDefault(cpr =>
                cpr.cpr_cenid == input.CenId && cpr.cpr_proid == input.ProId)?.cpr_id ?? Guid.Empty;

            // Retornar os registos consoante os parâmetros definidos
            return db.spoespera.Where(esp => esp.esp_cprid == cprId &&
                (input.Status == null || esp.esp_status == input.Status) &&
                (input.Situation == null || input.Situation == esp.esp_situacao) && esp.esp_dtinsert <= date &&
                    (input.Type == null || input.Type == esp.esp_tipo) && esp.esp_indid != null)
                .Select(esp => new UserActivities
                {
                    Id = esp.esp_id,
                    CprId = cprId,
                    Type = esp.esp_tipo,
                    DesId = esp.esp_desid,
                    DtInserted = esp.esp_dtinsert,
                    DtModified = esp.esp_dtinsert,
                    HomId = esp.esp_homid,
                    HomIdOld = esp.esp_homidold,
                    IndId = esp.esp_indid,
                    Obs = esp.esp_obs,
                    Order = esp.esp_ordem,
                    Position = esp.esp_posicao,
                    PrpId = esp.esp_prpid,
                    Situation = esp.esp_situacao,
                    Status = esp.esp_status,
                    TaxId = esp.esp_taxid,
                    Price = esp.esp_taxpreco
                }).ToList();
        }

        /// <summary>
        /// Returns a person's active entries for one tax in the resolved cenproj. It keeps only
        /// entries whose schedule is active and whose start and end range contains the date.
        /// </summary>
        public IEnumerable<UserActivities> GetUserWaitingList(Guid? id, WaitingListInputParameters input)
        {
            // A null id gives HTTP 417 Expectation Failed, while an unknown person gives 404 Not
            // Found.
            if (id == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.AIndicacaoDoIdEObrigatoria, input.Language, null),
                    HttpStatusCode.ExpectationFailed);
            }

            if (db.spoindividuos.Find(id) == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.OUtenteIndicadoNaoExiste, input.Language, null), HttpStatusCode.NotFound);
            }

            // Converter a data caso seja null ou inválida para data de hoje
            DateTime date = input.Date != null ? DateUtils.FromJsonDate(input.Date) : DateTime.Today;

            if (date == DateTime.Today)
            {
                // Same re-parse as in GetWaitingList, but the last fallback is DateTime.Today
                // (midnight), so with no Date the schedule range is checked at the start of today.
                date = DateTime.TryParseExact(input.Date?.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedDate) ? parsedDate :
                        DateTime.TryParse(input.Date, out var parsedDate2) ? parsedDate2 : DateTime.Today;
            }

            // A null HomIds becomes an empty list, which the filter below treats as "any
            // schedule".
            input.HomIds ??= new List<Guid?>();

            var cprId = db.spocenproj.FirstOrDefault(cpr =>
                cpr.cpr_cenid == input.CenId && cpr.cpr_proid == input.ProId)?.cpr_id ?? Guid.Empty;

            // Retornar os registos consoante os parâmetros definidos
            var lista = db.spoespera.Where(esp => esp.esp_status == true && esp.esp_indid == id &&
                    esp.esp_cprid == cprId &&
                    (!input.HomIds.Any() || input.HomIds.Contains(esp.esp_homid)) && esp.esp_taxid == input.TaxId &&
                    esp.spohorarios_master.hom_status == true && esp.spohorarios_master.hom_inicio <= date &&
                    esp.spohorarios_master.hom_termino >= date);
            
            // Results are materialized before mapping, because Entity Framework cannot translate a
            // call to AsUserActivity inside a LINQ to Entities query.
            return lista.ToList().Select(AsUserActivity).ToList();
        }
        
        /// <summary>A member's waiting-list row as the caller reads it.</summary>
        private static UserActivities AsUserActivity(spoespera esp)
        {
            // Also applied to entities that AddToWaitingList has only just built, so every field
            // is read from the entity itself.
            return new UserActivities
            {
                Id = esp.esp_id,
                CprId = esp.esp_cprid,
                Type = esp.esp_tipo,
                DesId = esp.esp_desid,
                DtInserted = esp.esp_dtinsert,
                DtModified = esp.esp_dtmodified,
                HomId = esp.esp_homid,
                HomIdOld = esp.esp_homidold,
                IndId = esp.esp_indid,
                Obs = esp.esp_obs,
                Order = esp.esp_ordem,
                Position = esp.esp_posicao,
                PrpId = esp.esp_prpid,
                Situation = esp.esp_situacao,
                Status = esp.esp_status,
                TaxId = esp.esp_taxid,
                Price = esp.esp_taxpreco
            };
        }

        /// <summary>
        /// Adds one pending entry per schedule in input.HomIds for the person and tax. It first
        /// checks the person's overall limit, the tax and the transfer pairing, then checks each
        /// schedule. New entries are written only by the single SaveChanges after the loop, and
        /// their mapped form is returned.
        /// </summary>
        public IEnumerable<UserActivities> AddToWaitingList(Guid? id, WaitingListInputParameters input)
        {
            if (id == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.AIndicacaoDoIdEObrigatoria, input.Language, null),
                    HttpStatusCode.ExpectationFailed);
            }

            var ind = db.spoindividuos.Find(id);
            if (ind == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.OUtenteIndicadoNaoExiste, input.Language, null), HttpStatusCode.NotFound);
            }

            // MaxInsc is the caller's cap on simultaneous waiting-list enrolments.
            var numMaxInsc = input.MaxInsc;

            // Verificação se utilizador já realizou o número máximo de inscrições em lista de espera simultaneamente
            var waitingGroups = db.spoespera.Where(esp => esp.esp_status == true && esp.esp_indid == id &&
                (esp.esp_situacao ?? 0) == 0).GroupBy(esp => new { esp.esp_taxid, esp.spocenproj }).ToList();
            // Counts current enrolments by grouping pending active entries by tax and cenproj.
            // Each group's schedule-detail rows are summed and divided by the tax's
            // tax_nXpsemanahor, using 1 when that is null or 0. Example: two schedules with 3
            // detail rows each and a value of 2 give 6 / 2 = 3.
            var numInsc = waitingGroups?.Sum(g => g
                .Sum(el => el.spohorarios_master.spohorarios_detalhe.Count()) /
                ((g.FirstOrDefault().spotaxas.tax_nXpsemanahor ?? 0) == 0 ? 1 : g.FirstOrDefault().spotaxas.tax_nXpsemanahor ?? 1)) ?? 0;
            // The request is refused once the count reaches MaxInsc. With the 3 above, a MaxInsc
            // of 3 is refused.
            if (numMaxInsc <= numInsc)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal
                            .AtingiuONumeroMaximoDeListasDeEsperaEmQuePodeEstarInscritoSimultaneamenteParaSeInscreverEmMaisAlgumaTeraDeCancelarUma,
                        input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            // Converter a data caso seja null ou inválida para data de hoje
            var date = input.Date != null ? DateUtils.FromJsonDate(input.Date) : DateTime.Today;
            if (date == DateTime.Today)
            {
                // The fallback here is also DateTime.Today.
                date = DateTime.TryParseExact(input.Date?.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedDate) ? parsedDate :
                        DateTime.TryParse(input.Date, out var parsedDate2) ? parsedDate2 : DateTime.Today;
            }

            // An unknown TaxId is rejected with 417.
            var tax = db.spotaxas.Find(input.TaxId);
            if (tax == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.ATaxaSelecionadaNaoEstaDisponivelParaAListaDeEspera, input.Language, null),
                    HttpStatusCode.ExpectationFailed);
            }

            //Verificar se foram passados obrigatoriamente os horários pretendidos        
            if (input.HomIds == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.AIndicacaoDoHorarioEObrigatoria, input.Language, null),
                    HttpStatusCode.ExpectationFailed);
            }

            //Verificar que foram colocados os horários atuais em caso de transferência
            if (input.Type == "T" && (input.HomIdsOld == null ||
                (input.HomIdsOld.Count() != input.HomIds.Count() || input.HomIdsOld.Any(h => !h.HasValue))))
            {
                // A transfer ("T") needs HomIdsOld paired index by index with HomIds and holding
                // no nulls, because each new entry stores the HomIdsOld value at the same index as
                // esp_homidold.
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.TemDeIndicarOHorarioAtualParaEfetuarATransferenciaParaAListaDeEsperaDoNovoHorario,
                        input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            var activities = new List<UserActivities>();

            // Each pass validates one schedule and stages its entry. The database queries in later
            // passes do not see entries staged in earlier passes, since added entities are not
            // saved until after the loop.
            for (var i = 0; i < input.HomIds.Count(); i++)
            {
                // Verificar se o utilizador já está inscrito na lista de espera da aula
                var cancl = input.HomIds.ElementAt(i);
                // The person already counts as waiting for this schedule and tax unless the
                // existing entry is cancelled (situation 2).
                var isInEspera = db.spoespera.Any(esp => esp.esp_indid == id && esp.esp_status == true &&
                    esp.esp_taxid == input.TaxId && esp.esp_homid == cancl && (esp.esp_situacao ?? 0) != 2);
                
                var hom = db.spohorarios_master.Find(input.HomIds.ElementAt(i));
                var cprId = hom?.hom_cprid;
                
                // Per-tax cap: pending entries for this tax in the schedule's cenproj that reach
                // tax_nXpsemanahor block another one. For example, a value of 2 with two entries
                // already pending refuses a third.
                var isSameDayWaitingList = db.spoespera.Count(esp => esp.esp_indid == id && esp.esp_status == true &&
                    esp.esp_taxid == input.TaxId && esp.esp_cprid == cprId && (esp.esp_situacao ?? 0) == 0) >= tax.tax_nXpsemanahor;

                // Both the duplicate case and the per-tax cap give the same "already enrolled"
                // message.
                if (isInEspera || isSameDayWaitingList)
                {
                    throw new WebFaultException<string>(
                        Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.JaSeEncontraInscritoEmListaDeEspera, input.Language, null),
                        HttpStatusCode.ExpectationFailed);
                }

                // Verificar se o horário existe e está ativo e se o mesmo admite controlo de vagas
                if (hom == null || hom.hom_status != true || hom.hom_controlovagas != true)
                {
                    // Only a schedule that exists, is active and has hom_controlovagas set accepts
                    // entries. A null hom from a missing schedule ends here, after the checks
                    // above ran with a null cprId.
                    throw new WebFaultException<string>(
                        Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.OHorarioNaoEstaDisponivelParaListaDeEspera, input.Language, null),
                        HttpStatusCode.ExpectationFailed);
                }

                // A schedule whose end date is earlier than the requested date is rejected.
                if (hom.hom_termino < date)
                {
                    throw new WebFaultException<string>(
                        Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.OHorarioEscolhidoJaNaoEValidoParaADataSelecionada,
                            input.Language, null), HttpStatusCode.ExpectationFailed);
                }

                // Queue position is one past the highest order among pending active entries for
                // the same cenproj and schedule. Max over the nullable order gives null on an
                // empty set, so the first entry gets 0 + 1 = 1; with orders 1 and 2 pending, the
                // new entry gets 3.
                var ordem = (db.spoespera
                    .Where(esp => (esp.esp_situacao ?? 0) == 0 && esp.esp_status == true && esp.esp_cprid == cprId &&
                        esp.esp_homid == cancl).Max(esp => esp.esp_ordem) ?? 0) + 1;

                // A new entry starts active and pending (situation 0). Its observation joins the
                // date with the person's name when a name is present.
                var esp = new spoespera
                {
                    esp_id = Guid.NewGuid(),
                    esp_status = true,
                    esp_indid = id,
                    esp_tipo = input.Type,
                    esp_cprid = hom.hom_cprid,
                    esp_homid = input.HomIds.ElementAt(i),
                    esp_homidold = input.HomIdsOld?.ElementAt(i),
                    esp_taxid = input.TaxId,
                    esp_desid = input.DesId,
                    esp_taxpreco = tax.tax_preco,
                    esp_ordem = ordem,
                    esp_obs = "Lista de Espera – " + date + (!string.IsNullOrEmpty(ind.ind_nome) ? " – " + ind.ind_nome : ""),
                    esp_situacao = 0,
                    esp_opinsert = input.OperID,
                    esp_opmodified = input.OperID,
                    esp_dtinsert = DateTime.Now,
                    esp_dtmodified = DateTime.Now
                };

                // The entry is only staged here, so a throw in a later pass means this method
                // never reaches SaveChanges.
                db.spoespera.Add(esp);
                activities.Add(AsUserActivity(esp));
            }

            // Writes every staged entry in one call.
            db.SaveChanges();
            return activities;
        }

        /// <summary>
        /// Marks the matched entries as cancelled (situation 2) with input.Obs, the operator and
        /// the time.
        /// </summary>
        public IEnumerable<UserActivities> CancelUserWaitingList(Guid? id, WaitingListInputParameters input)
        {
            if (id == null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.AIndicacaoDoIdEObrigatoria, input.Language, null),
                    HttpStatusCode.ExpectationFailed);
            }

            if (db.spoindividuos.Find(id) is null)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.OUtenteIndicadoNaoExiste, input.Language, null), HttpStatusCode.NotFound);
            }

            var esperaList = new List<spoespera>();
            // A null HomIds becomes an empty list.
            input.HomIds ??= new List<Guid?>();

            // For transfers, HomIds holds entry ids (esp_id), not schedule ids. Entries then match
            // whatever their status or situation, and an empty list matches nothing.
            if (input.IsTransfer)
            {
                esperaList = db.spoespera.Where(esp => esp.esp_indid == id && input.HomIds.Contains(esp.esp_id)).ToList();
            }
            else
            {
                // Resolves the cenproj the same way as the read methods, falling back to
                // Guid.Empty.
                var cprId = db.spocenproj.FirstOrDefault(cpr =>
                    cpr.cpr_cenid == input.CenId && cpr.cpr_proid == input.ProId)?.cpr_id ?? Guid.Empty;

                // Without a transfer, matches active entries in the cenproj that are not yet
                // cancelled. An empty HomIds means all schedules, and a null TaxId means any tax.
                esperaList = db.spoespera.Where(esp =>
                    esp.esp_status == true && esp.esp_indid == id && esp.esp_cprid == cprId &&
                    (input.HomIds.Count() == 0 || input.HomIds.Any(ho => ho == esp.esp_homid)) &&
                    (input.TaxId == null || input.TaxId == esp.esp_taxid) && (esp.esp_situacao ?? 0) != 2).ToList();
            }

            // Entries loaded by ToList are tracked by the context, so these edits are persisted by
            // the SaveChanges below.
            foreach (var esp in esperaList)
            {
                esp.esp_situacao = 2;
                esp.esp_obs = input.Obs;
                esp.esp_opmodified = input.OperID;
                esp.esp_dtmodified = DateTime.Now;
            }

            db.SaveChanges();
            // The result is always an empty list, whatever was cancelled.
            return new List<UserActivities>();
        }
        #endregion
    }
}
