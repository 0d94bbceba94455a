/*
 * Changes or cancels the weekly schedules attached to an enrollment, working through the db
 * context inherited from BaseManager. ChangeUserSchedule checks the request against the
 * enrollment, the fee's weekly session count, the waiting-list limit and the dates. It then either
 * closes current schedules the day before the chosen date and adds new ones, or queues
 * waiting-list entries. CancelUserSchedule deletes waiting-list entries or schedule rows and
 * extends the end dates of the rows a change had closed. A failed rule throws WebFaultException
 * with ExpectationFailed and a localized message before the method's SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Web;
using System.Web;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using ESPORT.COM;
using System.Net;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.ChangeSchedule
{
    public class ChangeSchedule : BaseManager
    {
        /// <summary>
        /// input.InsId selects the enrollment and input.ItemIds holds master schedule ids.
        /// input.IsWaitingList chooses between queuing and direct change. The result lists only the
        /// schedule rows newly added, so it is empty for waiting-list requests.
        /// </summary>
        public IEnumerable<Schedule> ChangeUserSchedule(string id, ChangeScheduleInputParameters input)
        {
            spoinscricoes ins = db.spoinscricoes.Find(input.InsId);
            if (ins == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AInscricaoNaoEstaDisponivelParaTrocaDeHorarios, input.Language, null), HttpStatusCode.ExpectationFailed);
            }
            else
            {
                // Counting distinct start dates: the original rows plus one earlier change give
                // two. A further request is refused only while some row still starts in the
                // future, meaning a pending change exists.
                if (ins.spoinshorarios.GroupBy(inh => inh.inh_inicio).Count() >= 2) //Verifica se o utilizador já registou 2 pedidos de transferência de Horários
                {
                    if (ins.spoinshorarios.Any(inh => inh.inh_inicio > DateTime.Now))
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaPediuUmaTransferenciaDeHorarioParaOProximoPeriodoParaFazerNovoPedidoCanceleOPedidoCorrente, input.Language, null), HttpStatusCode.ExpectationFailed);
                }

                // Adds up the detail rows of each selected master. For example, masters with 2 and
                // 1 details give 3, which must equal the fee's tax_nXpsemanahor. If the enrollment
                // has no fee, the lifted comparison with null is true and the request is refused.
                var qtd = input.ItemIds.Sum(homid =>
                {
                    return db.spohorarios_master.Find(homid).spohorarios_detalhe.Count();
                });

                if (qtd != ins.spotaxas?.tax_nXpsemanahor)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.TemDeEscolher_Horarios, input.Language, new List<string>() { ins.spotaxas?.tax_nXpsemanahor.ToString() }), HttpStatusCode.ExpectationFailed);
                }

                // Reads configuration entry 4100. A missing or non-numeric value leaves 0, which
                // the check below treats as no waiting lists allowed.
                int.TryParse(db.spoconf.Find(4100)?.spo_valor, out var maxListasdeEsperaVal); //Número máximo de listas de espera em que se pode simultaneamente inscrever
                //Verificar o numero de listas de espera
                var qtdListasdeEspera = db.spoespera.Where(esp => esp.esp_status == true && esp.esp_indid == ins.ins_indid && esp.esp_situacao == 0).GroupBy(esp => new { esp.esp_taxid, esp.spocenproj }).ToList()?.Sum(g => g.Sum(el => el.spohorarios_master.spohorarios_detalhe.Count()) / (g.FirstOrDefault().spotaxas.tax_nXpsemanahor == null || g.FirstOrDefault().spotaxas.tax_nXpsemanahor == 0 ? 1 : g.FirstOrDefault().spotaxas.tax_nXpsemanahor));

                // The count groups the individual's active pending waiting entries by fee and
                // project. Each group's detail sessions are divided by the fee's weekly sessions,
                // with null or 0 treated as 1. Entries covering 3 sessions under a 3-per-week fee
                // therefore count as one list.
                if (maxListasdeEsperaVal <= qtdListasdeEspera)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AtingiuONumeroMaximoDeListasDeEsperaEmQuePodeEstarInscritoSimultaneamenteParaSeInscreverEmMaisAlgumaTeraDeCancelarUma, input.Language, null), HttpStatusCode.ExpectationFailed);

                //Verifica se os horários selecionados são iguais aos atualmente inscritos
                if (input.ItemIds.OrderBy(iId => iId).SequenceEqual(ins.spoinshorarios.Select(i => i.inh_homid).OrderBy(iId => iId).ToList()))
                {
                    // Both sides are sorted, so selection order does not matter. The comparison
                    // includes every row of the enrollment, ended ones too.
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.EscolheuOsMesmosHorariosDaSuaInscricaoPeloQueNaoFoiEfetuadaNenhumaAlteracao, input.Language, null), HttpStatusCode.ExpectationFailed);
                }

                // A null date means today. When FromJsonDate returns default, the string is tried
                // with its quotes stripped in the sortable "s" format, then with a general parse,
                // and finally falls back to today. minDate below follows the same steps.
                DateTime date = input.Date == null ? DateTime.Today : DateUtils.FromJsonDate(input.Date);
                if (date == default(DateTime)) 
                {
                    date = DateTime.TryParseExact(input.Date.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime dateParsed) ? dateParsed : (DateTime.TryParse(input.Date, out DateTime outDate) ? outDate : DateTime.Today); 
                }
                DateTime minDate = input.MinDate == null ? DateTime.Today : DateUtils.FromJsonDate(input.MinDate);
                if (minDate == default(DateTime))
                {
                    minDate = DateTime.TryParseExact(input.MinDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime minDateParsed) ? minDateParsed : (DateTime.TryParse(input.MinDate, out DateTime outMinDate) ? outMinDate : DateTime.Today);
                }

                // minDate may not lie after the latest start date among the enrollment's existing
                // rows.
                if (minDate > ins.spoinshorarios.Max(inh => inh.inh_inicio))
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.PediuATransferenciaParaUmaDataAnteriorAoDaSuaInscricaoAtualPorFavorCorrijaODiaDaTransferencia, input.Language, null), HttpStatusCode.ExpectationFailed);
                }

                if (date < minDate)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ATransferenciaDeHorariosSoPodeSerEfetuadaAPartirDoDia_De_De_PorFavorCorrijaODiaDaTransferencia, input.Language, new List<string>() { minDate.Day.ToString(), minDate.Month.GetPTMonthString(), minDate.Year.ToString() }), HttpStatusCode.ExpectationFailed);
                }

                if (date > ins.ins_termino)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ASuaInscricaoTerminaAntesDaDataSelecionadaPorFavorCorrijaODiaDaTransferencia, input.Language, null), HttpStatusCode.ExpectationFailed);
                }

                //Atualiza a data de término dos horários que estão marcados
                foreach (var itemtoEnd in ins.spoinshorarios.Where(inh => !input.IsWaitingList && !input.ItemIds.Contains(inh.inh_homid) && !(inh.inh_termino < date)))
                {
                    // Only for direct changes: each current row whose master is not reselected and
                    // that is still active on the date ends the day before. A change effective on
                    // day D thus leaves old rows ending D-1 and new rows starting D. Rows for
                    // reselected masters are left as they are.
                    itemtoEnd.inh_termino = date.AddDays(-1);
                }

                var scheduleList = new List<Schedule>();
                // Position within ItemIds. It pairs the n-th requested master with the n-th
                // existing row being replaced, which is recorded as esp_homidold on waiting-list
                // entries.
                var addToVariation = 0;

                foreach (var itemId in input.ItemIds)
                {
                    var hor = db.spohorarios_master.Find(itemId);
                    if (hor.hom_status != true)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OsHorariosSelecionadosNaoEstaoDisponiveis, input.Language, null), HttpStatusCode.ExpectationFailed);
                    }
                    // The master must cover the date, and at least one of its active details must
                    // span it.
                    if (date > hor.hom_termino || date < hor.hom_inicio || !hor.spohorarios_detalhe.Any(hod => hod.hod_status == true && date >= hod.hod_dataini && date <= hod.hod_datafim))
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OsHorariosSelecionadosNaoEstaoDisponiveisNaDataSelecionada, input.Language, null), HttpStatusCode.ExpectationFailed);
                    }

                    if (!input.IsWaitingList)
                    {
                        var horWQcontrolo = db.spoespera.Where(esp => esp.esp_status == true && esp.esp_situacao == 0 && esp.esp_homid == itemId).Count();
                        // Current enrollments plus pending waiting entries for this master are
                        // compared with the maximum, with nulls counted as 0. The check is skipped
                        // for waiting-list requests, so a full schedule can still be queued.
                        if (hor.hom_controlovagas == true && (hor.hom_insc_ea ?? 0) + horWQcontrolo >= (hor.hom_maxinsc ?? 0))
                        {
                            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OsHorariosSelecionadosEstaoLotados, input.Language, null), HttpStatusCode.ExpectationFailed);
                        }
                    }

                    // A master the enrollment already attends on the date gets no new row and no
                    // queue entry. addToVariation still advances for it.
                    if (!ins.spoinshorarios.Any(inh => inh.spohorarios_master == hor && !(inh.inh_termino < date)))
                    {
                        if (input.IsWaitingList)
                        {
                            // The (int?) cast makes Max return null when the queue for this
                            // project and master is empty. The first entry then gets order 1.
                            var maxOrdem = db.spoespera.Where(esp => esp.esp_situacao == 0 && esp.esp_status == true && esp.esp_cprid == ins.ins_cprid && esp.esp_homid == itemId).Max(esp => (int?)esp.esp_ordem) ?? 0;
                            // esp_homidold is null once the index passes the number of rows being
                            // replaced.
                            db.spoespera.Add(new spoespera()
                            {
                                esp_id = Guid.NewGuid(),
                                esp_status = true,
                                esp_indid = ins.ins_indid,
                                esp_tipo = "T",
                                esp_cprid = ins.ins_cprid,
                                esp_homid = itemId,
                                esp_homidold = ins.spoinshorarios.Where(inh => !input.ItemIds.Contains(inh.inh_homid)).Count() <= addToVariation ? (Guid?)null : ins.spoinshorarios.Where(inh => !input.ItemIds.Contains(inh.spohorarios_master.hom_id)).ElementAt(addToVariation).inh_homid,
                                esp_taxid = ins.spotaxas.tax_id,
                                esp_desid = ins.ins_descod,
                                esp_taxpreco = ins.spotaxas.tax_preco,
                                esp_ordem = maxOrdem + 1,
                                esp_obs = $"Lista de Espera – {date} – {db.spoindividuos.Find(ins.ins_indid)?.ind_nome}",
                                esp_situacao = 0,
                                esp_opinsert = input.OperID,
                                esp_opmodified = input.OperID,
                                esp_dtinsert = DateTime.Now,
                                esp_dtmodified = DateTime.Now
                            });
                        }
                        else
                        {
                            // The new row runs from the chosen date to the enrollment's end.
                            // Adding it to the navigation collection as well lets the check above
                            // skip a repeated id in ItemIds later in this loop.
                            var spoinscricoesHorarios = new spoinshorarios()
                            {
                                inh_id = Guid.NewGuid(),
                                inh_insid = input.InsId,
                                inh_homid = itemId,
                                inh_inicio = date,
                                inh_termino = ins.ins_termino,
                                inh_compensacao = false,
                                inh_opinsert = input.OperID,
                                inh_opmodified = input.OperID,
                                inh_dtinsert = DateTime.Now,
                                inh_dtmodified = DateTime.Now
                            };
                            scheduleList.Add(new Schedule() { Id = itemId.Value });
                            db.spoinshorarios.Add(spoinscricoesHorarios);
                            ins.spoinshorarios.Add(spoinscricoesHorarios);
                        }
                    }
                    addToVariation++;
                }

                // One save persists the end-date updates, new rows and queue entries together.
                db.SaveChanges();
                return scheduleList;
            }
        }

        /// <summary>
        /// Here ItemIds are waiting-list entry ids or enrollment schedule row ids, not master ids.
        /// The method always returns an empty list.
        /// </summary>
        public IEnumerable<Schedule> CancelUserSchedule(string id, ChangeScheduleInputParameters input)
        {
            var ins = db.spoinscricoes.Find(input.InsId);

            if (ins == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AInscricaoEscolhidaNaoEstaDisponivelParaTrocaDeHorarios, input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            if (input.ItemIds == null || input.ItemIds.Count() == 0)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            // On the waiting-list path both values stay at the enrollment's end. The update below
            // then only touches rows ending at or after it, setting them back to that end.
            DateTime? date = ins.ins_termino;
            DateTime? endedFrom = ins.ins_termino;

            if (input.IsWaitingList)
            {
                foreach (var itemId in input.ItemIds)
                {
                    var spoespera = db.spoespera.Find(itemId);
                    if (spoespera == null || spoespera.esp_indid != ins.ins_indid)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, input.Language, null), HttpStatusCode.ExpectationFailed);
                    }
                    db.spoespera.Remove(spoespera);
                }
            }
            else
            {
                // The first cancelled row supplies the dates: its end becomes the restored end,
                // and the day before its start is the cutoff. For a change effective on day D,
                // endedFrom is D-1, so old rows closed at D-1 regain the cancelled row's end. This
                // assumes the cancelled rows share one start date.
                var inshorario = ins.spoinshorarios.FirstOrDefault(insc => insc.inh_id == input.ItemIds.FirstOrDefault());
                date = inshorario.inh_termino;
                endedFrom = inshorario.inh_inicio?.AddDays(-1);
                foreach (var itemId in input.ItemIds)
                {
                    inshorario = ins.spoinshorarios.FirstOrDefault(insc => insc.inh_id == itemId);
                    // Removing the row from both the collection and the set marks it for deletion
                    // rather than only detaching it from the enrollment.
                    ins.spoinshorarios.Remove(inshorario);
                    db.spoinshorarios.Remove(inshorario);
                }
            }

            //atualiza as datas de termino das inscrições em horários terminadas pela troca cancelada (na véspera do seu início), exceto as que estão a ser canceladas
            foreach (var itemtoEnd in db.spoinshorarios.Where(spoinh => spoinh.inh_insid == ins.ins_id && !input.ItemIds.Contains(spoinh.inh_id) && spoinh.inh_termino >= endedFrom))
            {
                // The query runs against the database, where the rows being removed still exist,
                // so their ids are excluded explicitly.
                itemtoEnd.inh_termino = date;
            }

            db.SaveChanges();

            return new List<Schedule>();
        }
    }
}
