using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.Entity;
using SqlParameter = Npgsql.NpgsqlParameter;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;

namespace ESPORT.BLLv3.RGPD
{
    public static class RGPD
    {
        // tabelas que precisam de ser percorridas e analisadas:
        // - Individuos
        // - Prospect
        public enum AnonimyzeFieldsFixed
        {
            prp_nome, prp_dtnasc, prp_email, prp_email1, prp_telemovel1, prp_telemovel2, prp_facebookid, prp_pais, prp_ncont, prp_refindind,
            ind_nome, ind_foto, ind_email, ind_email1, ind_telemovel1, ind_telemovel2, ind_morada1, ind_morada2, ind_facebookid, ind_pais, ind_ncont, ind_dtnasc, ind_sociol, ind_socion,
            ind_refind, ind_nib, ind_refsdd, ind_refmb, ind_refulmb,
            inu_certifnum, inu_apoliceAT, inu_apoliceRC, inu_nomead,
            ins_nib, ref_nib, ref_novonib, sed_nib
        }

        #region GetUsersToAnonimize
        /// <summary>
        /// Obtém a lista de utilizadores para anonimizar
        /// </summary>
        /// <param name="date">data último movimento</param>
        /// <param name="date2">data inicio e data fim (pode ser null)</param>
        /// <returns></returns>
        public static List<spoindividuos> GetUsersToAnonimize(ESDataModel db, DateTime date, DateTime? date2 = null)
        {
            // Max over an empty navigation collection gives null in SQL, so an empty collection is
            // checked first. Individuals with no movements or no documents count as inactive on
            // that criterion.
            var lstIndividualToAnonimize = db.spoindividuos
                                         .Where(p => (!p.spomovime.Any() || p.spomovime.Max(mov => mov.mov_data) <= date)                                    // movimentos até à data
                                                  && (!p.spodocumentos_master.Any() || p.spodocumentos_master.Max(cma => cma.cma_dataemi) <= date)                      // documentos até à data
                                                  && p.ind_dtinsert <= date                                                          // data de insert até à data
                                                  && (p.ind_anonimo == null || p.ind_anonimo == 0)                                   // individuos ainda não anonimizados
                                                  && p.ind_colaborador != true                                                       // não colaboradores
                                                  && p.ind_user != true                                                              // não Utilizadores
                                         )
                                         .ToList()
                                         .Where(p => NoActiveContacts(db, p.ind_id, date) &&                                          // verificação de contactos válidos
                                                     NoActiveInscriptions(db, p.spoinscricoes.ToList(), date)                         // verificação de inscrições activas
                                         )
                                         .Select(p => new spoindividuos {
                                             ind_id = p.ind_id, ind_nome = p.ind_nome, ind_email1 = p.ind_email1, ind_telemovel1 = p.ind_telemovel1, ind_ultvisita = p.ind_ultvisita
                                         })
                                         .ToList();

            // With date2 set, a candidate is kept only when its latest movement, or failing that
            // its latest document, falls between date and date2, both included.
            if(date2 != null)
            {
                DateTime rangeStart = date2.Value < date ? date2.Value : date;
                DateTime rangeEnd = date2.Value < date ? date : date2.Value;
                var lstIndividualToAnonimizeCopy = new List<spoindividuos>();

                // The loop runs over a copy so that RemoveAll can change the original list during
                // iteration.
                lstIndividualToAnonimizeCopy.AddRange(lstIndividualToAnonimize);
                foreach(spoindividuos ind in lstIndividualToAnonimizeCopy)
                {
                    DateTime? maxDateMov = db.spomovime.Where(p => p.mov_indid == ind.ind_id).Max(p => p.mov_data);
                    DateTime? maxDateDoc = db.spodocumentos_master.Where(p => p.cma_indid == ind.ind_id).Max(p => p.cma_dataemi);

                    if(maxDateMov != null && maxDateMov >= rangeStart && maxDateMov <= rangeEnd)
                    {
                        ind.ind_ultvisita = maxDateMov;
                    }
                    else if(maxDateDoc != null && maxDateDoc >= rangeStart && maxDateDoc <= rangeEnd)
                    {
                        ind.ind_ultvisita = maxDateDoc;
                    }
                    else
                    {
                        lstIndividualToAnonimize.RemoveAll(p => p.ind_id == ind.ind_id);
                    }
                }
            }

            return lstIndividualToAnonimize;

        }

        /// <summary>
        /// Verifica se tem contactos activos, ou seja, com data de hoje.
        /// </summary>
        /// <param name="indId"></param>
        /// <param name="when"></param>
        /// <returns></returns>
        private static bool NoActiveContacts(ESDataModel db, Guid indId, DateTime when)
        {
            // With no contacts, the fallback date is used, which is at or before any realistic
            // cutoff, so the person counts as inactive.
            return (db.spocontactos.Where(p => p.inf_indid == indId).Max(p => p.inf_data) ?? new DateTime(2001, 1, 1)) <= when;
        }

        /// <summary>
        /// Verifica se as inscrições estão concluídas
        /// </summary>
        /// <param name="lstInscriptions"></param>
        /// <param name="when"></param>
        private static bool NoActiveInscriptions(ESDataModel db, ICollection<spoinscricoes> lstInscriptions, DateTime when)
        {
            // data em vigor
            DateTime? dataToValidate = DateTime.Today;

            // An inscription is active if it is not cancelled (or its cancellation is still
            // ahead), has a null type, and is either a non-points rate still in force or a points
            // rate with points left or no automatic renewal. The latest cancel date or end date
            // among active inscriptions has to be on or before when.
            return (lstInscriptions.Where(p => (p.ins_jacancelou == false ||
                                               (p.ins_jacancelou == true && p.ins_cancelarem >= dataToValidate)) &&                             // não cancelado..... ou se cancelado ainda está a liquidar a inscrição
                                               (p.ins_status == true && p.ins_tipo == null &&                                                   // sem tipo (não temporários);
                                                (
                                                 (p.spotaxas.tax_pt != true &&                                                                  // não em ponto;
                                                  (p.ins_jarenovou != 1 || (p.ins_jarenovou == 1 && p.ins_termino >= dataToValidate))) ||       // renovou anual e está activa;
                                                 (p.spotaxas.tax_pt == true                                                                     // em fracionamento de ponto;
                                                  && ((p.ins_qtconsumida < p.ins_qtacumulada) ||                                                // com pontos por consumir
                                                      (p.ins_qtconsumida == 0 && p.ins_qtacumulada == 0) ||                                     // ou sem pontos por consumir sem renovar automático
                                                      (p.spotaxas.tax_renovacao == false))                                                      // ou sem renovação automática (não renova automático)
                                                  )
                                                 )
                                                )
                      )
                       .ToList()
                       .Max(p => p.ins_cancelarem ?? p.ins_termino) ?? new DateTime(2001, 1, 1)) <= when;
        }
        #endregion

        #region ExportXML
        /// <summary>
        /// Exporta o XML do individuos
        /// </summary>
        /// <param name="db"></param>
        /// <param name="indId"></param>
        /// <returns></returns>
        public static string ExportXML(ESDataModel db, Guid indId)
        {
            // The anonymous wrapper lets the lambdas below capture the id through a member. enr
            // wraps it again and behaves the same way.
            var enq = new
            {
                indId = indId
            };

            string imgAni = "";

            string rt = $"<INDIVIDUO><DADOS>";

            // An id found among prospects is exported as a prospect only, and the individual path
            // is skipped.
            spoprospectind prospect = db.spoprospectind.FirstOrDefault(c => c.prp_id == enq.indId);

            string strValor = "";

            string dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

            if(prospect != null)
            {
                // Prospect
                foreach(AnonimyzeFieldsFixed field in Enum.GetValues(typeof(AnonimyzeFieldsFixed))
                                                          .Cast<AnonimyzeFieldsFixed>().Where(c => c.ToString().StartsWith("prp_") && c != AnonimyzeFieldsFixed.prp_refindind))
                {
                    strValor = "";
                    object value = prospect.GetType().GetProperty(field.ToString()).GetValue(prospect, null);
                    if (value != null)
                    {
                        // This cast assumes prp_dtnasc is a DateTime. Other values use ToString in
                        // the current culture.
                        strValor = (field == AnonimyzeFieldsFixed.prp_dtnasc ? ((DateTime)value).ToShortDateString() : value.ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(strValor))
                    {
                        // desc comes from the resource key with the same name in upper case. Dates
                        // carry the short date pattern of the current culture in format so the
                        // value can be read back.
                        rt += $"<{field.ToString()} desc=\"{SecurityElement.Escape(GetResourceKey(field.ToString().ToUpper()))}\"{(field == AnonimyzeFieldsFixed.prp_dtnasc ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{field.ToString()}>";
                    }
                }
                rt += "</DADOS>";
            }
            else
            {
                spoindividuos individual = db.spoindividuos.FirstOrDefault(c => c.ind_id == enq.indId);
                if (individual == null)
                {
                    return "";
                }

                var enr = new 
                {
                    enq = enq
                };

                // Individuo
                foreach (AnonimyzeFieldsFixed field in Enum.GetValues(typeof(AnonimyzeFieldsFixed))
                                                          .Cast<AnonimyzeFieldsFixed>().Where(c => c.ToString().StartsWith("ind_") && c != AnonimyzeFieldsFixed.ind_refind && c != AnonimyzeFieldsFixed.ind_foto))
                {
                    strValor = "";
                    object value = individual.GetType().GetProperty(field.ToString()).GetValue(individual, null);
                    if (value != null)
                    {
                        strValor = (field == AnonimyzeFieldsFixed.ind_dtnasc ? ((DateTime)value).ToShortDateString() : value.ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(strValor))
                    {
                        rt += $"<{field.ToString()} desc=\"{SecurityElement.Escape(GetResourceKey(field.ToString().ToUpper()))}\"{(field == AnonimyzeFieldsFixed.ind_dtnasc ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{field.ToString()}>";
                    }
                }
                // Foto
                if (individual.ind_foto != null)
                {
                    // This checks ind_foto but reads the image from spoindfotos, so the related
                    // photo row has to exist whenever ind_foto is set.
                    imgAni = ImageUtilities.ImageToBase64(ImageUtilities.ByteArrayToImage(individual.spoindfotos.ifo_foto), ImageFormat.Png);
                    rt += $"<ind_foto desc=\"{External.Foto}\">{imgAni}</ind_foto>";
                }

                // users
                spoindusers user = db.spoindusers.FirstOrDefault(c => c.inu_indid == enr.enq.indId);
                if (user != null)
                {
                    foreach (AnonimyzeFieldsFixed field in Enum.GetValues(typeof(AnonimyzeFieldsFixed))
                                                          .Cast<AnonimyzeFieldsFixed>().Where(c => c.ToString().StartsWith("inu_") && c != AnonimyzeFieldsFixed.inu_nomead))
                    {
                        strValor = "";
                        object value = user.GetType().GetProperty(field.ToString()).GetValue(user, null);
                        if (value != null)
                        {
                            // inu_ fields are compared with ind_dtnasc, which never matches, so
                            // every user value goes through ToString.
                            strValor = (field == AnonimyzeFieldsFixed.ind_dtnasc ? ((DateTime)value).ToShortDateString() : value.ToString());
                        }

                        if (!string.IsNullOrWhiteSpace(strValor))
                        {
                            rt += $"<{field.ToString()} desc=\"{SecurityElement.Escape(GetResourceKey(field.ToString().ToUpper()))}\">{SecurityElement.Escape(strValor)}</{field.ToString()}>";
                        }
                    }
                }

                // Campos do Formulario detalhado que devem ser anonimizados (além dos campos fixos)
                foreach (spoformularios_detalhe item in db.spoformularios_detalhe.Where(c => c.frd_frmid == 10 && (c.frd_visivel == true  || c.frd_mandatorio == true) && c.frd_nomecampo != "ind_id" && c.frd_anonimizar == true))
                {
                    if (!Enum.GetValues(typeof(AnonimyzeFieldsFixed)).Cast<AnonimyzeFieldsFixed>().ToList().Any(c => c.ToString() == item.frd_nomecampo.ToLower()))
                    {
                        if (item.frd_inicial ?? false)
                        {
                            // campo inicial do individuo
                            strValor = "";
                            object value = individual.GetType().GetProperty(item.frd_nomecampo.ToLower()).GetValue(individual, null);
                            if (value != null)
                            {
                                // frd_tipocampo 2 is treated as a date. If the value does not
                                // parse, the raw text is exported.
                                strValor = (item.frd_tipocampo == 2 && DateTime.TryParse(value.ToString(), out DateTime dd)) ? dd.ToShortDateString() : value.ToString();
                            }

                            if (!string.IsNullOrWhiteSpace(strValor))
                            {
                                rt += $"<{item.frd_nomecampo.ToLower()} desc=\"{SecurityElement.Escape(item.frd_labelcampo)}\"{(item.frd_tipocampo == 2 ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{item.frd_nomecampo.ToLower()}>";
                            }
                        }
                        else
                        {
                            var frdId = item.frd_id;
                            // campo de formulario do individuo
                            spoindadicionais campo = db.spoindadicionais.FirstOrDefault(c => c.iad_frdid == frdId && c.iad_indid == enr.enq.indId);
                            if (campo != null)
                            {
                                strValor = (item.frd_tipocampo == 2 && DateTime.TryParse(campo.iad_valor, out DateTime dd)) ? dd.ToShortDateString() : campo.iad_valor;

                                if (!string.IsNullOrWhiteSpace(strValor))
                                {
                                    rt += $"<{item.frd_nomecampo.ToLower()} desc=\"{SecurityElement.Escape(item.frd_labelcampo)}\"{(item.frd_tipocampo == 2 ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{item.frd_nomecampo.ToLower()}>";
                                }
                            }
                        }

                    }
                }

                rt += $"</DADOS>";

                // extras do individuo
                IEnumerable<spoavaliacao> qenr = db.spoavaliacao.Where(c => c.ava_indid == enr.enq.indId && (c.ava_status == null || c.ava_status == true));

                // The query runs twice, once for Any and once for the loop. Only assessments with
                // a null or true status are exported.
                if (qenr.Any())
                {
                    rt += $"<AVALIACOES>";
                    foreach (spoavaliacao avaliacao in db.spoavaliacao.Where(c => c.ava_indid == enr.enq.indId && (c.ava_status == null || c.ava_status == true)))
                    {
                        rt += $"<AVALIACAO>";
                        PropertyInfo[] properties = avaliacao.GetType().GetProperties();

                        int avaId = avaliacao.ava_id;
                        // The assessment date comes from the first schedule of the inscription in
                        // the calendar slot that references this assessment, plus that schedule's
                        // first start hour. When the calendar row, the inscription, the schedule
                        // or the detail row is missing, today and midnight are used instead.
                        spoavaliacao_calendario avatuacal = db.spoavaliacao_calendario.FirstOrDefault(c => c.aca_avaid1a == avaId || c.aca_avaid1r == avaId || c.aca_avaid2r == avaId || c.aca_avaid3r == avaId);
                        Guid? insId = avatuacal == null ? (Guid?)null : ((avatuacal.aca_avaid1a == avaId) ? avatuacal.aca_insid1a : ((avatuacal.aca_avaid1r == avaId) ? avatuacal.aca_insid1r : ((avatuacal.aca_avaid2r == avaId) ? avatuacal.aca_insid2r : avatuacal.aca_insid3r)));
                        var hom = db.spoinscricoes.FirstOrDefault(c => c.ins_id == insId)?.spohorarios_master.FirstOrDefault();
                        var horaIni = hom?.spohorarios_detalhe.FirstOrDefault()?.hod_horaini;
                        DateTime ts = (hom?.hom_inicio ?? DateTime.Today).Add(horaIni != null ? TimeSpan.Parse(horaIni) : TimeSpan.Zero);

                        rt += $"<ava_data desc=\"{External.Data}\" format=\"{dateFormat}\">{ts.ToShortDateString()}</ava_data>";

                        // ########################################################
                        // Dados da Avaliação Inicial
                        foreach (var property in properties.Where(c => c.Name.StartsWith("ava_")))
                        {
                            // Properties with a Lt_ resource are exported generically. The rest
                            // are handled by name in the switch, and unknown names are dropped.
                            string name = GetResourceKey($"Lt_{property.Name}");
                            if (!string.IsNullOrWhiteSpace(name))
                            {
                                object value = property.GetValue(avaliacao, null);
                                if (value != null)
                                {
                                    strValor = (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime) ? ((DateTime)value).ToShortDateString() : value.ToString());

                                    if (!string.IsNullOrWhiteSpace(strValor))
                                    {
                                        rt += $"<{property.Name} desc=\"{SecurityElement.Escape(name)}\"{(property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime) ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{property.Name}>";
                                    }
                                }
                            }
                            else
                            {
                                switch(property.Name)
                                {
                                    // Parq
                                    case "ava_pq_cardio":
                                        rt += $"<{property.Name} desc=\"{External.Questao1PAR_Q}\">{avaliacao.ava_pq_cardio.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_peitocom":
                                        rt += $"<{property.Name} desc=\"{External.Questao2PAR_Q}\">{avaliacao.ava_pq_peitocom.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_peitosem":
                                        rt += $"<{property.Name} desc=\"{External.Questao3PAR_Q}\">{avaliacao.ava_pq_peitosem.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_equilibrio":
                                        rt += $"<{property.Name} desc=\"{External.Questao4PAR_Q}\">{avaliacao.ava_pq_equilibrio.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_ossos":
                                        rt += $"<{property.Name} desc=\"{External.Questao5PAR_Q}\">{avaliacao.ava_pq_ossos.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_pressao":
                                        rt += $"<{property.Name} desc=\"{External.Questao6PAR_Q}\">{avaliacao.ava_pq_pressao.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_pq_outra":
                                        rt += $"<{property.Name} desc=\"{External.Questao7PAR_Q}\">{avaliacao.ava_pq_outra.ToString()}</{property.Name}>";
                                        break;
                                    case "ava_obj_dorid":
                                        if (avaliacao.ava_obj_dorid != null)
                                        {
                                            rt += $"<{property.Name} desc=\"{SecurityElement.Escape(External.DOR_OBJECTIVO)}\" fk=\"{avaliacao.ava_obj_dorid}\">{SecurityElement.Escape(avaliacao.spodores.dor_descricao)}</{property.Name}>";
                                        }
                                        break;
                                }
                            }
                        }

                        // ########################################################
                        // Anamnese
                        spoavaliacao_anamnese ana = avaliacao.spoavaliacao_anamnese;
                        properties = ana.GetType().GetProperties();

                        foreach (var property in properties.Where(c => c.Name.StartsWith("ava_")))
                        {
                            // An "obs" property uses the label of its base field with an
                            // Observações suffix. For example, ava_xobs uses Lt_ava_x.
                            string name = GetResourceKey($"Lt_{(property.Name.EndsWith("obs") ? property.Name.Replace("obs", "") : property.Name)}");
                            if (!string.IsNullOrWhiteSpace(name))
                            {
                                object value = property.GetValue(ana, null);
                                if (value != null)
                                {
                                    strValor = (property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime) ? ((DateTime)value).ToShortDateString() : value.ToString());

                                    if (!string.IsNullOrWhiteSpace(strValor))
                                    {
                                        rt += $"<{property.Name} desc=\"{SecurityElement.Escape(name)}{(property.Name.EndsWith("obs") ? SecurityElement.Escape($" ({External.Observacoes})") : "")}\"{(property.PropertyType == typeof(DateTime?) || property.PropertyType == typeof(DateTime) ? " format=\"" + SecurityElement.Escape(dateFormat) + "\"" : "")}>{SecurityElement.Escape(strValor)}</{property.Name}>";
                                    }
                                }
                            }
                        }

                        rt += $"</AVALIACAO>";
                    }    
                    rt += $"</AVALIACOES>";
                }
            }

            rt += "</INDIVIDUO>";

            return rt;
        }
        #endregion

        #region AnonimizeIndividual
        public static bool AnonymizeIndividual(ESDataModel db, Guid id, Guid operatorId)
        {
            // faz a migração em transação
            using(DbContextTransaction transact = db.Database.BeginTransaction())
            {
                try
                {
                    // Any exception is caught and turns into false, so a caller cannot tell
                    // "nothing to anonymise" from "failed and rolled back". Nested calls must
                    // throw, not return false, to undo their work.
                    bool anonimized = AnonymizeOneIndividual(db, id, operatorId);
                    transact.Commit();
                    return anonimized;
                }
                catch (Exception)
                {
                    // houve erros, rollback !!!
                    transact.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// Order matters. The placeholder individual is saved first so every later step can point
        /// history rows at newId. Personal fields on the original are wiped only after documents,
        /// payments, contacts and inscriptions have moved.
        /// </summary>
        private static bool AnonymizeOneIndividual(ESDataModel db, Guid id, Guid operatorId)
        {
            // today holds DateTime.Now with the time of day, while some steps below use
            // DateTime.Today. Comparisons against enq.today therefore include the current time.
            var enq = new
            {
                operatorId = operatorId,
                today = DateTime.Now,
                individual = db.spoindividuos.Find(id),
                newId = Guid.NewGuid()
            };

            // The placeholder gets ind_anonimo = 1 and the original later gets 2, so the two sides
            // can be told apart. Name, first address line, tax number and country stay on the
            // placeholder, which keeps identifying data there.
            db.spoindividuos.Add(new spoindividuos
            {
                ind_id = enq.newId,
                ind_nome = enq.individual.ind_nome,                                 // o nome mantêm-se para indicar que era outro individuo
                ind_morada1 = enq.individual.ind_morada1,                           // e também por isso mantêm-se a morada 1
                ind_anonimo = 1,                                                    // O anonimo fica com 'Sim'
                ind_ncont = enq.individual.ind_ncont,                               // o N.º Contribuínte mantêm-se para indicar que era outro individuo
                ind_pais = enq.individual.ind_pais,                                 // o País também se mantêm pelo mesmo motivo
                ind_codpostal = enq.individual.ind_codpostal,                       // o Código Postal pode ser utilizado em censos
                ind_sociol = enq.individual.ind_sociol,                             // a actividade laboral pode ser utilizada para estatísticas
                ind_socion = enq.individual.ind_socion,                             // a actividade laboral pode ser utilizada para estatísticas
                ind_estado = 4,
                ind_segid = enq.individual.ind_segid,                               // o segmento pode ser utilizado em censos
                ind_opinsert = operatorId,
                ind_dtinsert = enq.today,
                ind_opmodified = operatorId,
                ind_dtmodified = enq.today
            });

            // This save has to happen before the raw SQL below, because that SQL refers to newId
            // in sposaft rows.
            _ = db.SaveChanges();

            // correção dos IBAN
            var indId = new SqlParameter("@indId", System.Data.DbType.Guid);
            indId.Value = enq.individual.ind_id;
            var newId = new SqlParameter("@newId", System.Data.DbType.Guid);
            newId.Value = enq.newId;
            // This swaps the two ids in one statement. Rows with the original id move to newId,
            // and any row already on newId moves back to the original. Running it twice for the
            // same pair would undo the swap.
            db.Database.ExecuteSqlCommand("UPDATE sposaft SET saft_indid=CASE WHEN saft_indid=@newId THEN @indId ELSE @newId END WHERE saft_indid=@newId OR saft_indid=@indId", indId, newId);

            // substitui o ind_id nas mensagens anteriores
            db.spocontactos.Where(p => p.inf_indid == enq.individual.ind_id && p.spomensanexos.Any(c => c.max_nomeficheirocomextensao.EndsWith("_INS.pdf") || c.max_nomeficheirocomextensao.EndsWith("_PARQ.pdf") || c.max_nomeficheirocomextensao.EndsWith("_SEPA.pdf")) ).ToList().ForEach(p => p.inf_indid = enq.newId);

            _ = db.SaveChanges();

            // repõe o cartão de sócio, e continua a contar a partir do último numero
            // mantêm-se os mesmos títulos, porque os cartões podem estar numa caixa de arquivo numerados -> então titulos ficam exclusivos para anonimo
            db.spocartoes.Add(new spocartoes()
            {
                car_indid = enq.newId,
                car_tipo = enq.individual.spocartoes.FirstOrDefault(x => x.car_status == true)?.car_tipo,
                car_visnum = enq.individual.spocartoes.FirstOrDefault(x => x.car_status == true)?.car_visnum,
                car_visstr = enq.individual.spocartoes.FirstOrDefault(x => x.car_status == true)?.car_visstr,
                car_opinsert = operatorId,
                car_dtinicio = enq.today,
                car_opmodified = operatorId,
                car_dtmodified = enq.today
            });
            _ = db.SaveChanges();

            // substitui o ind_id nos documentos
            db.spodocumentos_master.Where(p => p.cma_indid == enq.individual.ind_id).ToList().ForEach(p => p.cma_indid = enq.newId);     // Documentos, tipo Atestados, Rececionista, etc.
            _ = db.SaveChanges();

            // substitui o ind_id nos pagamentos online
            db.spopagamentos_online.Where(p => p.pol_indid == enq.individual.ind_id).ToList().ForEach(p => p.pol_indid = enq.newId);  
            _ = db.SaveChanges();

            // 2. CLONAR TODAS AS INSCRIÇÕES
            foreach(Guid? inscription in db.spodocumentos_detalhe.Where(p => p.spodocumentos_master.cma_indid == enq.newId && p.cde_insid != null).Select(p => p.cde_insid).Distinct().ToList())
            {
                var enz = new 
                {
                    enq = enq,
                    inscription = inscription
                };

                Guid newInsId = Guid.NewGuid();

                // The original inscription is never changed here. It stays with the original
                // individual and is cancelled further down.
                spoinscricoes ins = db.spoinscricoes.Find(enz.inscription);
                // Insurir as antigas inscrições com o novo individuo
                db.spoinscricoes.Add(new spoinscricoes
                {
                    ins_id = newInsId,
                    ins_indid = enz.enq.newId,

                    // Dados de inscrição
                    ins_quant = ins.ins_quant,                      // Valor da inscrição (de acordo com o periodo da taxa inscrição)
                    ins_qtacumulada = ins.ins_qtacumulada,          // Valor pontos da inscrição (de acordo com o periodo da taxa inscrição)
                    ins_qtconsumida = ins.ins_qtconsumida,          // Valor pontos consumidos (de acordo com o periodo da taxa inscrição)
                    ins_ptindid = ins.ins_ptindid,                  // Titular inscrição caso seja juniores, seniores, etc
                    ins_tipo = ins.ins_tipo,                        // Tipo (propostas ou aulas)

                    ins_mpid = ins.ins_mpid,                        // modalidade de pagamento
                    ins_obs = ins.ins_obs,                          // observações da inscrição (não interferem com as manter neste caso)

                    ins_inicio = ins.ins_inicio,                       // início da inscrição
                    ins_termino = ins.ins_termino,                     // término da inscrição
                    ins_cancelarem = ins.ins_cancelarem,               // caso de cancelamento agendado, caso contrário será null.
                    ins_jacancelou = ins.ins_jacancelou,               // já cancelou? 

                    ins_dataultdeb = ins.ins_dataultdeb,               // última data de débito da quota
                    ins_txpid = ins.ins_txpid,                         // Taxa de inscrição
                    ins_cprid = ins.ins_cprid,                         // Colaborador que proporcionou a inscrição

                    ins_ultvisita = ins.ins_ultvisita,                 // última visita ao clube
                    ins_preco = ins.ins_preco,                         // preço efectivo da inscrição
                    ins_ivaperc = ins.ins_ivaperc,                     // percentagem de IVA
                    ins_ivacod = ins.ins_ivacod,                       // código de IVA ATCUD
                    ins_docempid = ins.ins_docempid,                   // Empresa do documento de venda
                    ins_doccentro = ins.ins_doccentro,                 // Centro de facturacao do documento de venda
                    ins_doccodtd = ins.ins_doccodtd,                   // Código do tipo do documento de venda
                    ins_docnumero = ins.ins_docnumero,                 // Número de documento de venda

                    ins_respindid = ins.ins_respindid,                 // Responsável monetário de inscrição - individual
                    ins_respentid = ins.ins_respentid,                 // Responsável monetário de inscrição - empresa
                    ins_tsusid = ins.ins_tsusid,                       // Suspensões isentas de quotas!
                    ins_nib = "PT50000000000000000000000",             // IBAN não disponível

                    // Dados Canceladas ou não
                    ins_jarenovou = 0,                                              //cancelada

                    // Dados de regularização do PT
                    ins_status = false,

                    // Operadores
                    ins_opinsert = enq.operatorId,
                    ins_dtinsert = enq.today,
                    ins_opmodified = enq.operatorId,
                    ins_dtmodified = enq.today
                });

                // Substituição do Inscrição para o Novo Inscrição IND
                db.spodocumentos_detalhe.Where(p => p.spodocumentos_master.cma_indid == enq.newId && p.cde_insid == enz.inscription).ToList().ForEach(p => p.cde_insid = newInsId);
            }
            // grava as alterações das inscrições do novo individuo
            _ = db.SaveChanges();

            // limpa os dados dos cartões do individuo anonimizado
            db.spocartoes.Where(p => p.car_indid == enq.individual.ind_id).ToList().ForEach(p => {
                p.car_visnum = null;
                p.car_visstr = "A";
                p.car_chave = "";
                p.car_codbarras = "";
                p.car_acompanhante = "";
                p.car_opmodified = enq.operatorId;
                p.car_dtmodified = enq.today;
            });
            _ = db.SaveChanges();

            // corrige o prospecto
            db.spoprospectind.Where(p => p.prp_id == enq.individual.ind_id).ToList().ForEach(p => {
                p.prp_anonimo = 1;                                      // Prospecto está Anonimo
                p.prp_dtnasc = DateTime.Today;                          // Não disponível à Data
                p.prp_email = null;                                     // Email não disponível
                p.prp_email1 = null;                                    // Email1 não disponível
                p.prp_facebookid = null;                                // FacebookId não disponível
                p.prp_ncont = null;                                     // N.º Contribuínte não disponível
                p.prp_nome = " A N O N I M I Z A D O ";                 // Nome do individuo anonimizado
                p.prp_pais = null;                                      // País não disponível
                p.prp_refindind = null;                                 // Referencia do prospecto no individuo não disponível
                p.prp_telemovel1 = null;                              // Telemóvel não disponível
                p.prp_telemovel2 = null;                               // Telemóvel2 não disponível
            });
            _ = db.SaveChanges();

            // rubricas a anonimizar --------------------------------------------
            enq.individual.ind_anonimo = 2;                           // Individuo anonimizado
            enq.individual.ind_nome = " A N O N I M I Z A D O ";      // Nome do individuo anonimizado
            enq.individual.ind_foto = null;                        // Foto não disponível
            enq.individual.ind_email = null;                       // Email não disponível
            enq.individual.ind_email1 = null;                      // Email1 não disponível
            enq.individual.ind_telemovel1 = null;                // Telemóvel não disponível
            enq.individual.ind_telemovel2 = null;                // Telemóvel2 não disponível
            enq.individual.ind_morada1 = null;                   // Morada1 não disponível
            enq.individual.ind_morada2 = null;                   // Morada2 não disponível
            enq.individual.ind_facebookid = null;                // FacebookId não disponível
            enq.individual.ind_pais = null;                      // País não disponível
            enq.individual.ind_ncont = null;                     // N.º Contribuínte não disponível
            // Birth date gets today instead of null, the same as for the prospect above, so a
            // value is always present.
            enq.individual.ind_dtnasc = DateTime.Today;          // Não disponível à Data
            enq.individual.ind_sociol = null;                    // Actividade laboral não disponível (não tem dados identificadores)
            enq.individual.ind_socion = null;                    // Actividade laboral não disponível (não tem dados identificadores)
            enq.individual.ind_nomecartao = null;                // Nome no cartão de socio não disponível
            enq.individual.ind_refind = null;                    // Referencia do individuo no prospecto não disponível
            enq.individual.ind_refsdd = null;                    // Referencia da mandato não disponível
            enq.individual.ind_refmb = null;                     // Referencia de pagamento multibanco não disponível
            enq.individual.ind_refulmb = null;                   // Ultimas referencias de pagamento multibanco não disponível
            // The same fixed placeholder IBAN is used for the individual, the inscriptions, the
            // SDD references and the emissions, so a non-null bank field remains everywhere.
            enq.individual.ind_nib = "PT50000000000000000000000"; // IBAN não disponível

            // utilizador portal privado / backoffice
            enq.individual.ind_opmodified = enq.operatorId;
            enq.individual.ind_dtmodified = enq.today;
            spoindusers user = db.spoindusers.FirstOrDefault(p => p.inu_indid == enq.individual.ind_id);
            if (user != null)
            {
                user.inu_certifnum = null; // Certificado Médico não disponível
                user.inu_apoliceAT = null; // Apólice Seguro AT
                user.inu_apoliceRC = null; // Apólice Seguro RC
                user.inu_nomead = null;    // Nome de utilizador não disponível
            }
            _ = db.SaveChanges();

            // corrige o individuo de origem
            if(enq.individual.ind_clonadode != null)
            {
                AnonymizeOneIndividual(db, enq.individual.ind_clonadode.Value, enq.operatorId);
            }

            // anonimiza os prospectos associados aos contactos
            db.spocontactos.Where(p => p.inf_indid == enq.individual.ind_id && p.inf_prpid != null).ToList().ForEach(p => AnonymizeOneIndividual(db, p.inf_prpid.Value, enq.operatorId));

            // IBAN das inscrições
            db.spoinscricoes.Where(p => p.ins_indid == enq.individual.ind_id).ToList().ForEach(p =>
            {
                p.ins_nib = "PT50000000000000000000000";
                p.ins_opmodified = enq.operatorId;
                p.ins_dtmodified = DateTime.Today;
            });
            _ = db.SaveChanges();

            // IBAN das referências SDD
            db.spoSDDReferencias.Where(p => p.ref_indidadesao == enq.individual.ind_id).ToList().ForEach(p =>
            {
                p.ref_nib = "PT50000000000000000000000";
                p.ref_novonib = "PT50000000000000000000000";
                p.ref_opmodified = enq.operatorId;
                p.ref_dtmodified = DateTime.Today;
            });
            _ = db.SaveChanges();

            // IBAN das emissões SDD
            db.spoSDDEmissoesDetalhes.Where(p => p.sed_indid == enq.individual.ind_id).ToList().ForEach(p => p.sed_nib = "PT50000000000000000000000");
            _ = db.SaveChanges();

            // remove os acordos familiares
            db.spoacordofamiliar.RemoveRange(db.spoacordofamiliar.Where(p => p.afa_indid_cabcasal == enq.individual.ind_id || p.afa_indid_familiar == enq.individual.ind_id));
            _ = db.SaveChanges();

            // ***********************************************************************
            // anonimiza as inscrições
            db.spoinscricoes.Where(p => p.ins_indid == enq.individual.ind_id && p.ins_status == true && p.ins_tipo == null &&         
                                        ((p.spotaxas.tax_pt != true &&                                                                  
                                          (p.ins_jarenovou != 1 ||                                                                       
                                           (p.ins_jarenovou == 1 && p.ins_termino >= DateTime.Today)
                                          )
                                         ) ||
                                         (p.spotaxas.tax_pt == true &&
                                          (
                                           (p.ins_qtconsumida < p.ins_qtacumulada) ||
                                           (p.ins_qtconsumida == 0 && p.ins_qtacumulada == 0) ||
                                           (p.spotaxas.tax_renovacao == false)
                                          )
                                         )
                                        ) &&
                                        (p.ins_jacancelou == false || (p.ins_jacancelou == true && p.ins_cancelarem >= enq.today))).ToList().ForEach(p => {

                                            // The inscription stays active only if a debit was
                                            // taken on or after its start and it has at least one
                                            // payment. In that case cancellation takes effect at
                                            // the last debit date. Otherwise it takes effect today
                                            // and its debts are removed.
                                            p.ins_status = (p.ins_dataultdeb >= p.ins_inicio && p.ins_npagam > 0);
                                            p.ins_pago = 2;    // Anulação a débito
                                            p.ins_jacancelou = true;
                                            p.ins_cancelarem = (p.ins_status == false ? enq.today : p.ins_dataultdeb);
                                            p.ins_opcancelamento = enq.operatorId;
                                            p.ins_dtcancelamento = enq.today;
                                            p.ins_opmodified = enq.operatorId;
                                            p.ins_dtmodified = enq.today;
                                            p.ins_obs = "ANONIMIZAÇÃO";

                                            if (p.ins_status == false)
                                            {
                                                // elimina as dívidas para não aparecerem na lista de dívidas pendentes
                                                db.spoDividasInscricoes.Where(c => c.din_insid == p.ins_id).ToList().ForEach(c => {
                                                    db.spoDividasInscricoes.Remove(c);
                                                });
                                            }

                                            // cancela as suspensões que vão até ao fim da inscrição
                                            if (p.sposuspensoes != null)
                                            {
                                                // Inscriptions linked by ins_susinsid inherit the
                                                // parent's final status and cancel date, so a
                                                // suspension does not outlast the inscription.
                                                p.sposuspensoes.spoinscricoes.Where(c => c.ins_susinsid == p.ins_id).ToList().ForEach(c =>
                                                {
                                                    c.ins_status = p.ins_status;    // cumpriu o periodo de dias pago?
                                                    c.ins_pago = 2;    // Anulação a débito
                                                    c.ins_jacancelou = true;
                                                    c.ins_cancelarem = p.ins_cancelarem;
                                                    c.ins_opcancelamento = enq.operatorId;
                                                    c.ins_dtcancelamento = enq.today;
                                                    c.ins_opmodified = enq.operatorId;
                                                    c.ins_dtmodified = enq.today;
                                                    c.ins_obs = "ANONIMIZAÇÃO";
                                                });
                                            }

                                            // termina os horários em curso da inscrição
                                            db.spoinshorarios.Where(c => c.inh_insid == p.ins_id && (c.inh_inicio == null || c.inh_inicio <= enq.today) &&
                                                                         (c.inh_termino == null || c.inh_termino >= enq.today)).ToList().ForEach(c => {
                                                                            c.inh_termino = p.ins_cancelarem;
                                                                            c.inh_opmodified = enq.operatorId;
                                                                            c.inh_dtmodified = enq.today;
                                                                        });
                                        });
            _ = db.SaveChanges();

            // informação adicional
            db.spoindadicionais.Where(p => p.iad_indid == enq.individual.ind_id && p.spoformularios_detalhe.frd_anonimizar == true).ToList().ForEach(p => p.iad_valor = null);
            _ = db.SaveChanges();

            string fields = "";
            // informação complementar
            db.spoformularios_detalhe.Where(p => p.frd_frmid == 10 && p.frd_inicial == true && p.frd_nomecampo != "ind_id" && p.frd_anonimizar == true).ToList().ForEach(p => {
                fields += (!string.IsNullOrWhiteSpace(fields) ? "," : "");
                fields += " [" + p.frd_nomecampo.Replace("]", "]]") + "] = null";
            });
            // If form 10 has no initial fields, the UPDATE is skipped, because "SET" with nothing
            // after it would be invalid SQL.
            if (!string.IsNullOrWhiteSpace(fields))
            {
                var sqlIndId = new SqlParameter("@indId", System.Data.DbType.Guid);
                sqlIndId.Value = enq.individual.ind_id;
                db.Database.ExecuteSqlCommand("UPDATE spoindividuos SET " + fields + " WHERE IND_ID = @indId", sqlIndId);
            }

            // The raw UPDATE writes straight to the database. Any loaded entity still holds the
            // old column values, and this SaveChanges persists only tracked changes.
            _ = db.SaveChanges();

            return true;
        }
        #endregion

        #region GetResourceKey
        /// <summary>
        /// Obtem o resource correspondente à chave indicada
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetResourceKey(string key)
        {
            try
            {
                if (key == null)
                    return null;

                // Lookups ignore case, so the callers can pass upper-case field names.
                ESPORT.Resources.External.ResourceManager.IgnoreCase = true;
                return ESPORT.Resources.External.ResourceManager.GetString(key);
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
    }
}
