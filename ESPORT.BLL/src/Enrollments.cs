/*
 * Creates and cancels signups (spoinscricoes rows) for ticket packages and activity packages
 * through an ESDataModel context that the caller supplies. The ticket path builds a one-day
 * Ticket, then insertTicketEnrollment checks event capacity and day availability (via
 * UnavailableDates), inserts the signup through ProjectAndUserEnrollement, optionally links a
 * schedule, and has insertIdentifiers issue the entry identifiers. The activity path wraps one tax
 * in an EnrollmentDataWS and hands it to insertProjectEnrollmentsAndSchedules, which uses
 * fillProjectEnrollment to work out dates and prices before inserting and attaching schedules. The
 * cancel methods mark signups inactive and switch off their tickets, schedules or debts. After
 * saving, they pass the comma-joined schedule ids to spo_UpdateVagas. Two stored-procedure
 * wrappers update or cancel a signup and read a boolean output parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.ServiceModel.Web;
using System.Data.Entity.Core.Objects;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System.Net;

namespace ESPORT.BLL
{
    /// <summary>
    /// Holds only static methods. Every method works on a context passed in by the caller, except
    /// the fallback branch of DeleteEnrollmentPortal, which opens and disposes its own context from
    /// EFLoader.
    /// </summary>
    public class Enrollments
    {
        /// <summary>
        /// The document a ticket enrolment is issued with: a proof of purchase, or an invitation.
        /// </summary>
        public enum DocumentType
        {
            /// <summary>
            /// Issues identifiers with no file flag: insertIdentifiers passes null for it.
            /// </summary>
            Comprovativo,
            /// <summary>
            /// The only value that insertIdentifiers turns into file flag 1.
            /// </summary>
            Convite
        }

        /// <summary>
        /// Insert a complete package enrollment with ticket
        /// </summary>
        public static Guid InsertPackageTicketEnrollments(ref ESDataModel ctxTrx, portalbilpacotes ticket, DateTime date, int? quantity, Guid indID, Guid FirstUser)
        {
            List<EnrollmentDataWS> lstTax = new List<EnrollmentDataWS>();
            //SELECIONAR TAXA
            Tax_UnidMed unidMed = ticket.spotaxas.tax_unidmedEnum;

            EnrollmentDataWS dataWS = new EnrollmentDataWS(ticket.spotaxas.tax_id, date, 1, null, ticket.spotaxas);
            lstTax.Add(dataWS);

            // The ticket covers a single day. Event, start and end dates are all the date part of
            // the requested date, so any time of day is dropped. The quantity stays null when the
            // caller gives none.
            Ticket item = new Ticket()
            {
                checkHorario = true,
                dataEvento = date.Date,
                dataInicio = date.Date,
                dataTermino = date.Date,
                eventoID = ticket.bil_bevid,
                quantidade = quantity.HasValue ? quantity.Value : (Decimal?)null,
                reserva = false
            };

            // The two limits are the event's maximum sale capacity and the venue capacity, which
            // is null when the package has no venue. insertTicketEnrollment either returns a list
            // with one id or throws, so this yields that single signup id.
            return insertTicketEnrollment(ref ctxTrx, FirstUser, indID, item, ticket.spotaxas, DocumentType.Comprovativo
                , null, quantity.HasValue ? quantity.Value : (Decimal?)null, ticket.bileventos.bev_lotmaximavenda, ticket.sporecintos?.rec_lotacao, ticket).FirstOrDefault();
        }

        /// <summary>
        /// Runs the ticket signup in a fixed order: capacity check, day check, signup insert,
        /// optional schedule link, then identifier issue. It returns as soon as a check fails, by
        /// throwing a WebFaultException with status 417 (ExpectationFailed). Because the checks
        /// come first, a full or unavailable day stops the process before any row is added through
        /// the context.
        /// </summary>
        private static List<Guid> insertTicketEnrollment(ref ESDataModel ctxTrx
            , Guid userId
            , Guid indEntGuid, Ticket item
            , spotaxas tax
            , DocumentType _documentType
            , String _nReserva
            , Decimal? quantidadeVenda
            , Int32? maxSellOcupation
            , Int32? maxFacilityOcupation
            , portalbilpacotes package)
        {
            //create list of inserted items
            List<Guid> lstIDs = new List<Guid>();

            try
            {
                ProjectAndUserEnrollement enrol = new ProjectAndUserEnrollement();
                Int32? iDes = null;
                Decimal? fPerc = null;
                // Without a discount, both the discount id and the percentage stay null and are
                // passed to the insert as such.
                if (item.desconto != null)
                {
                    iDes = item.desconto.des_id;
                    fPerc = item.desconto.des_percdesc;
                }

                // Verificar se a data dos lugares selecionados encontra-se lotada
                // previne que dois utilizadores carreguem em Pagar ao mesmo tempo e proceda as duas a entrada do pagamento para o mesmo lugar
                // o check returna true caso o limite do grupo ou do recinto seja atingido
                if ((maxSellOcupation > 0) || (maxFacilityOcupation > 0))
                {
                    // Reads the event's current occupancy for the start date, falling back to the
                    // event date and then to today. This expects the procedure to return at least
                    // one row.
                    Decimal? lotacao = ctxTrx.spo_selectBilLotacao(item.eventoID, null, item.dataInicio ?? item.dataEvento ?? DateTime.Now.Date).FirstOrDefault().Value;

                    // A null or non-positive limit is skipped, and a null quantity counts as 0.
                    // Example: sale limit 100, occupancy 98, quantity 3 gives 98 + 3 = 101 > 100,
                    // so the sale is refused. With a quantity of 2 it would pass, at exactly 100.
                    if ((maxSellOcupation > 0 && lotacao + (quantidadeVenda ?? 0) > maxSellOcupation)
                        || (maxFacilityOcupation > 0 && lotacao + (quantidadeVenda ?? 0) > maxFacilityOcupation))
                        //se lotacao esgotada
                        throw new WebFaultException<string>(Resources.Internal.ALotacaoParaADataSelecionadoEncontra_seEsgotada, HttpStatusCode.ExpectationFailed);
                }
            
                //validação da data do horário
                var startDate = item.dataInicio ?? item.dataEvento ?? DateTime.Now.Date;
                // The end is one day after the start's date, so UnavailableDates checks only the
                // requested day. For the ticket path the start is already at midnight, so the loop
                // runs once.
                var endDate = startDate.Date.AddDays(1);

                var mondayClosedToPublic = false;
                // Reads configuration row 5010 as a boolean. A missing row or a value that does
                // not parse leaves it false. The value reaches UnavailableDates as its holidays
                // flag.
                Boolean.TryParse(ctxTrx.spoconf.Find(5010)?.spo_valor, out mondayClosedToPublic);
                // DayOfWeek counts Sunday as 0, while the schedule rows store weekdays one higher
                // (Sunday = 1). That is why the queries compare against dayOfWeek + 1.
                var dayOfWeek = (int)startDate.DayOfWeek;
                // Closure rows are active detail rows under an active master of type 1999. They
                // must belong to the package tax's centre, match this weekday, and have a date
                // range that covers the start date.
                var lstEncerramentos = ctxTrx.spohorarios_detalhe.Include("spohorarios_master")
                    .Where(c => (short)(dayOfWeek + 1) == c.hod_diasemana && c.spohorarios_master.hom_cenid == package.spotaxas.spocenproj.cpr_cenid && c.hod_status == true && c.spohorarios_master.hom_status == true && c.spohorarios_master.hom_thorid == 1999 && c.hod_dataini <= startDate && c.hod_datafim >= startDate).ToList() ?? new List<spohorarios_detalhe>();
              
                // Any date returned means the requested day is blocked: it is outside the sale or
                // schedule window, in the past, on a non-scheduled weekday, inside a closure, or
                // too close to closing time.
                if (UnavailableDates(ctxTrx, package, startDate, mondayClosedToPublic, lstEncerramentos, endDate).Any())
                    //se dia indisponivel
                    throw new WebFaultException<string>(Resources.External.SelecionouUmDiaIndisponivelQueiraPorFavorProcederACorrecao, HttpStatusCode.ExpectationFailed);

                // The signup dates fall back to the event date and then to today. Price, VAT code
                // and VAT percentage come from the tax, while quantity and discount come from the
                // ticket item.
                enrol.InsertIndividuoInscricao(ref ctxTrx, userId, indEntGuid, tax.tax_cprid, null, tax.tax_id, tax.tax_pontosins,
                tax.tax_promid, null, item.dataInicio ?? item.dataEvento ?? DateTime.Now.Date, item.dataTermino ?? item.dataEvento ?? DateTime.Now.Date,
                tax.tax_preco, item.quantidade, null, iDes, fPerc, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
                tax.tax_ivacod, tax.tax_perciva, null, null, null, null, null);

                // Only projects of type "L" get a schedule link. The first active master of the
                // tax's centre-project that overlaps the signup period is used. If none overlaps,
                // the signup stays without a schedule.
                if (tax.spocenproj.spoprojectos.pro_tipo.Equals("L"))
                {
                    var hom = ctxTrx.spohorarios_master.FirstOrDefault(p => p.hom_cprid == tax.tax_cprid && p.hom_status == true && p.hom_inicio <= item.dataTermino && p.hom_termino >= item.dataInicio);
                                      
                    if (hom != null)
                        enrol.InsertPersonScheduleEnrollement(ref ctxTrx, userId, enrol.InsertedEnrollementId, hom.hom_id, hom.hom_inicio, hom.hom_termino);
                }
                Guid insID = enrol.InsertedEnrollementId;
                // insertIdentifiers returns false only when the number of chosen seats differs
                // from the ticket count. That case becomes a 417 fault here.
                if (!insertIdentifiers(ref ctxTrx, userId, item, tax, insID, _documentType, _nReserva))
                    throw new WebFaultException<string>(Resources.Internal.NaoFoiPossivelAdicionarOitem, HttpStatusCode.ExpectationFailed);
                lstIDs.Add(insID);
            }
            catch (Exception ex)
            {
                // Every failure, including the WebFaultExceptions thrown above, goes up to the
                // caller.
                throw ex;
            }
            return lstIDs;
        }
        
        /// <summary>
        /// Issues entry identifiers for a new signup through spo_insertBilIdentificadores, but only
        /// for projects of type "L". For other project types it issues nothing and still returns
        /// true.
        /// </summary>
        private static bool insertIdentifiers(ref ESDataModel ctxTrx, Guid userId, Ticket item, spotaxas tax, Guid insID, DocumentType _documentType, String _nReserva)
        {
            // Invitations are flagged with file value 1; proofs of purchase pass null.
            Int16? _ficheiro = _documentType.Equals(DocumentType.Convite) ? (Int16?)1 : null; // 1 => convite
            try
            {
                Boolean insUniqueTicket = false;
                // Configuration row 5000 parsed as a boolean; a missing row or an unparseable
                // value gives false. It is passed straight to the procedure.
                Boolean.TryParse(ctxTrx.spoconf.Find(5000)?.spo_valor, out insUniqueTicket);
                // When true, one procedure call covers the whole quantity instead of one call per
                // ticket. A null tax_bilgrupo counts as false.
                var uniqueTicket = tax.tax_bilgrupo ?? false;

                if (tax.spocenproj.spoprojectos.pro_tipo.Equals("L"))
                {
                    decimal? qtdBil = item.quantidade;

                    // For combo tickets sent with no seats, the count becomes quantity times the
                    // number of activities in the combo. Example: 2 combos with tax_quant 3 become
                    // 6 tickets.
                    if (tax.tax_unidmed.Equals(Tax_UnidMed.BILHETE_COMBO.ToString()))
                    {
                        if (tax.tax_quant > 0)
                        {
                            //se for bilhete combo e o item tenha 0 lugares (vem do front-end assim) a quantidade de bilhetes combo = numero de ativ.
                            if (item.lugares == null || item.lugares.Count < 1)
                                qtdBil = qtdBil * tax.tax_quant;
                        }
                    }


                    // When seats are chosen, their count must equal the ticket count. Example: 3
                    // tickets with 2 seats returns false, and no identifier is issued.
                    if (item.lugares != null && item.lugares.Count > 0 && qtdBil != item.lugares.Count)
                        return false;

                    // With a null quantity the loop never runs. Otherwise there is one procedure
                    // call per unit, each asking for tax_quant identifiers. Example: qtdBil 3
                    // gives three calls, and a fractional 2.5 also gives three (2.5, 1.5, 0.5).
                    while (qtdBil > 0)
                    {
                        // Every call uses the first chosen seat's detail id, or null when there
                        // are no seats, together with the event date, the file flag and the
                        // reservation number.
                        ctxTrx.spo_insertBilIdentificadores(userId, null, insID, item.eventoID, null, uniqueTicket ? qtdBil : tax.tax_quant, insUniqueTicket,
                        item.dataEvento, item.lugares?.Count > 0 ? item.lugares[0].tde_id : (int?)null, _ficheiro, _nReserva);

                        //Bilhetes são individuais

                        if (uniqueTicket)
                            qtdBil = 0;//so emite 1 bilhete para todas as atividades

                        // For a group ticket, qtdBil was just set to 0, so this takes it to -1 and
                        // the loop ends after one call.
                        qtdBil--;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Insert a complete package enrollment with activities
        /// </summary>
        public static Guid InsertPackageActivityEnrollments(ref ESDataModel ctxTrx, Guid taxID, int mpID, Tax_UnidMed taxUnidMed, Tax_Tipo taxTipo, Tax_UnidUt? taxUnidUt, DateTime ini, Guid indID, Guid FirstUser, List<spoepocas> oEpocas, List<Guid> lstHomId = null, Int32? desid = null, Decimal? desperc = null)
        {
            List<EnrollmentDataWS> lstTax = new List<EnrollmentDataWS>();
            spotaxas tax = ctxTrx.spotaxas.Find(taxID);
            // Wraps the tax found by id, together with the requested start, payment method and
            // optional schedule ids, as the single entry for the shared insert routine.
            EnrollmentDataWS eData = new EnrollmentDataWS(taxID, ini, mpID, lstHomId, tax);

            lstTax.Add(eData);

            // Always uses the subscription form with no bank number. The first id is the main
            // signup, because extra signup ids are appended after it. If nothing was inserted, the
            // result is Guid.Empty.
            return insertProjectEnrollmentsAndSchedules(ref ctxTrx, FirstUser, DynamicFormTypes.SubscriptionForm, indID, null, lstTax, oEpocas, desid, desperc).FirstOrDefault();
        }

        /// <summary>
        /// For each tax entry, builds a signup with fillProjectEnrollment and inserts it. It
        /// collects the new id plus any extra signup ids the insert produced. For taxes with an
        /// attendance unit, it also links the requested schedules, after clipping them to the
        /// signup period.
        /// </summary>
        public static List<Guid> insertProjectEnrollmentsAndSchedules(ref ESDataModel ctxTrx, Guid userId, DynamicFormTypes frmType, Guid indEntGuid, String nib, List<EnrollmentDataWS> oTaxs, List<spoepocas> oEpocas, Int32? desid, Decimal? desperc)
        {
            // Only taxes whose usage unit is one of these six values get schedule links.
            string[] tax_AttendanceTypes = new string[] { Tax_UnidUt.DAUL.ToString(), Tax_UnidUt.DSES.ToString(), Tax_UnidUt.DHOR.ToString(), Tax_UnidUt.DDIA.ToString(), Tax_UnidUt.DSEG.ToString(), Tax_UnidUt.DSER.ToString() };

            //create list of inserted items
            List<Guid> lstIDs = new List<Guid>();

            try
            {
                // A null or empty tax list inserts nothing and returns an empty list.
                if (oTaxs?.Count > 0)
                {
                    Guid? respSignupId = null;
                    // If the individual appears as a family member in an agreement, the first
                    // matching agreement's head becomes the responsible person on every signup in
                    // this call.
                    if (ctxTrx.spoacordofamiliar.Any(c => c.afa_indid_familiar == indEntGuid))
                        respSignupId = ctxTrx.spoacordofamiliar.FirstOrDefault(c => c.afa_indid_familiar == indEntGuid).afa_indid_cabcasal;

                    foreach (EnrollmentDataWS oTax in oTaxs)
                    {
                        Guid? ptIndId = null;
                        
                        // Taxes flagged for a personal trainer take the centre's default trainer.
                        // Otherwise no trainer is set.
                        if (oTax.Taxa.tax_pt.GetValueOrDefault(false))
                        {
                            var cprid = oTax.Taxa.tax_cprid;
                            ptIndId = ctxTrx.spocenproj.FirstOrDefault(c => c.cpr_id == cprid).spocentros.cen_defaultpt;
                        }

                        ProjectAndUserEnrollement enrol = fillProjectEnrollment(userId, frmType, indEntGuid, oTax, oEpocas, ptIndId, desid, desperc, respSignupId);
                        enrol.InsertIndividuoInscricao(ref ctxTrx);
                        Guid insID = enrol.InsertedEnrollementId;

                        // An empty id means the insert produced no signup, so neither ids nor
                        // schedules are added for this tax.
                        if (insID != Guid.Empty) //se inscricao inserida
                        {
                            lstIDs.Add(insID);

                            if (enrol.ExtraEnrollementId != null && enrol.ExtraEnrollementId.Count > 0)
                            {
                                foreach (Guid inscid in enrol.ExtraEnrollementId)
                                {
                                    lstIDs.Add(inscid);
                                }
                            }


                            // The usage unit is trimmed before matching, so padded values still
                            // count.
                            if (oTax.Taxa.tax_unidut != null && tax_AttendanceTypes.Contains(oTax.Taxa.tax_unidut.Trim()))
                            {
                                if (oTax.HomLst?.Count > 0)
                                { 
                                    foreach (ProjectsToSchedule p in oTax.HomLst)
                                    {
                                        // Open schedule ends become the maximum date and open
                                        // starts become now. Both are then clipped to the signup
                                        // period. Example: a signup from 1 Jan to 30 Jun with an
                                        // open-ended schedule ends up as 1 Jan to 30 Jun.
                                        if (p.EndDate == null) p.EndDate = Constants.MAX_DATE;
                                        if (p.StartDate == null) p.StartDate = DateTime.Now;

                                        // The clipped dates are written back into the caller's
                                        // ProjectsToSchedule objects, including for form types
                                        // that get no link below.
                                        if (p.EndDate > enrol.INS_TERMINO) //para repor a data para o fim do projeto
                                            p.EndDate = enrol.INS_TERMINO;

                                        if (p.StartDate < enrol.INS_INICIO) //para repor a data para o inicio do projeto
                                            p.StartDate = enrol.INS_INICIO;

                                        // inserir horarios apenas para plano e projetos e não para mensalidades de escola e eventos
                                        if (frmType == DynamicFormTypes.SubscriptionForm)
                                            enrol.InsertPersonScheduleEnrollement(ref ctxTrx, enrol.IDUSER, insID, p.HomId, p.StartDate, p.EndDate);
                                    }
                                }
                                    
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return lstIDs;
        }

        /// <summary>
        /// Maps a tax entry onto a new ProjectAndUserEnrollement without touching the database. It
        /// works out the start date (season-aware), the end date (by period unit), the price,
        /// quantity, discount, VAT and payment method.
        /// </summary>
        private static ProjectAndUserEnrollement fillProjectEnrollment(Guid userId,  DynamicFormTypes frmType, Guid indEntGuid, EnrollmentDataWS oTax, List<spoepocas> oEpocas, Guid? ptIndId = null, int? desid = null, decimal? desperc = null, Guid? respIndId = null)
        {
            ProjectAndUserEnrollement pe = null;

            try
            {
                pe = new ProjectAndUserEnrollement();
                pe.PROF_ID = ptIndId;

                Tax_UnidMedRen? taxPerIns = null;
                try
                {
                    // A null or unknown renewal unit makes Enum.Parse throw; the exception is
                    // swallowed and the unit stays null.
                    taxPerIns = (Tax_UnidMedRen)Enum.Parse(typeof(Tax_UnidMedRen), oTax.Taxa.tax_unidmedren);
                }
                catch { }

                pe.IDUSER = userId;

                // Only subscription forms set the individual. Other form types leave IND_ID and
                // ENT_ID as the object was created.
                if (frmType == DynamicFormTypes.SubscriptionForm)
                {
                    pe.IND_ID = indEntGuid;
                    pe.ENT_ID = null;
                }

                pe.CPR_ID = oTax.Taxa.tax_cprid;
                pe.PRO_NOME = null;
                pe.TAX_ID = oTax.Taxa.tax_id;
                pe.TAX_PONTOSINS = oTax.Taxa.tax_pontosins;
                pe.PRM_ID = oTax.Taxa.tax_promid;
                pe.INS_INICIO = oTax.InsInicio;

                if (oTax.Taxa.tax_unidmedren != null) //verificar inicio com epocas (e nao por unidade de medida)
                {
                    // For season-renewed taxes, the start must fall inside a season window with
                    // the same special flag. The window runs from the season start minus
                    // epo_diasantinsc days to its end plus epo_diaspostinsc days. Seasons with no
                    // end never match. Example: a season from 1 Sep with 15 days before opens on
                    // 17 Aug.
                    if ((oTax.Taxa.tax_unidmedren.ToUpper() == Tax_UnidMedRen.EPOCAS.ToString().ToUpper()) && (oEpocas.FirstOrDefault(p => p.epo_inicio.AddDays(-(p.epo_diasantinsc ?? 0)) <= pe.INS_INICIO && (p.epo_termino.HasValue && p.epo_termino.Value.AddDays(p.epo_diaspostinsc ?? 0) >= pe.INS_INICIO) && (p.epo_especial == oTax.Taxa.tax_epoespecial)) == null))
                    {
                        //se nao estiver atualmente numa epoca
                        try
                        {
                            // When the start is outside every season, it becomes the end date of
                            // the season whose window contains today. If no such season exists,
                            // the null access is caught and the start stays as given.
                            pe.INS_INICIO = oEpocas.FirstOrDefault(p => p.epo_inicio.AddDays(-(p.epo_diasantinsc ?? 0)) <= DateTime.Today && (p.epo_termino.HasValue && p.epo_termino.Value.AddDays(p.epo_diaspostinsc ?? 0) >= DateTime.Today) && (p.epo_especial == oTax.Taxa.tax_epoespecial)).epo_termino;
                        }
                        catch
                        {
                            //emergencia caso entre epocas
                        }
                    }
                }

                //colocar as datas do fim
                if ((oTax.Taxa.tax_unidmed == null) || (oTax.Taxa.tax_unidmed.ToUpper() != Tax_UnidMed.SEMANAL.ToString().ToUpper()))
                {
                    // Non-weekly taxes compute the end from the start, the tax end date, the tax
                    // type, the renewal unit and the day count. The tax end date must not be null.
                    pe.INS_TERMINO = ProjectAndUserEnrollement.LastDayofPeriod(0, pe.INS_INICIO.Value, oTax.Taxa.tax_termino.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), oTax.Taxa.tax_tipo), taxPerIns, oTax.Taxa.tax_ndias, oTax.Taxa.tax_epoespecial);
                }
                else
                {
                    // Weekly taxes compute the end from the measure unit instead of the renewal
                    // unit. The special-season flag is not passed here.
                    pe.INS_TERMINO = ProjectAndUserEnrollement.LastDayofPeriod(0, pe.INS_INICIO.Value, oTax.Taxa.tax_termino.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), oTax.Taxa.tax_tipo), (Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), oTax.Taxa.tax_unidmed), oTax.Taxa.tax_ndias);
                }

                pe.INS_PRECO = oTax.Taxa.tax_preco;
                pe.INS_QUANT = oTax.Taxa.tax_quant;
                pe.INS_PROTEMP = null;
                pe.INS_RESPINDID = respIndId;
                pe.INS_DESCOD = desid;
                pe.INS_DESPERC = desperc;
                pe.INS_IVACOD = oTax.Taxa.tax_ivacod;
                pe.INS_IVAPERC = oTax.Taxa.tax_perciva;

                // A payment method given with the request wins over the tax's default.
                if (oTax.MpId != null)
                    pe.INS_MPID = oTax.MpId;
                else
                    pe.INS_MPID = oTax.Taxa.tax_mp;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return (pe);
        }

        /// <summary>
        /// Cancelar uma venda no caso do utilizador não ter efetuado nenhum pagamento (via multibanco)
        /// Usado em processo de inscrição e processo de pagamento de débitos
        /// </summary>
        public static bool DeleteEnrollmentPortal(ESDataModel db, Guid signupId)
        {
            // Cancels an unpaid portal signup whose last debit date is before its start. It frees
            // its tickets, debts and schedule places. Any exception in the first attempt switches
            // to a fallback on a fresh context, and the method still returns true unless the
            // places update fails.
            bool result = false;
            string _sUpdateInscVagasItemIds = String.Empty;

            try
            {
                // A missing signup makes the next line throw, which sends control to the fallback;
                // the fallback finds nothing either and saves nothing.
                var sDel = db.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId);

                // A null paid amount counts as 0. A null last-debit date makes the comparison
                // false, so such signups are left untouched.
                if ((sDel.ins_pago ?? 0) == 0 && sDel.ins_dataultdeb < sDel.ins_inicio)
                {
                    foreach (spoinshorarios h in sDel.spoinshorarios)
                    {
                        // Builds a comma-joined list of schedule master ids, for example "12,15",
                        // for spo_UpdateVagas.
                        _sUpdateInscVagasItemIds += (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds) ? "," : "") + h.inh_homid.ToString();
                    }

                    //cancelar identificadores de entrada
                    if (sDel.bilidentificadores?.Any() ?? false)
                    {
                        foreach (bilidentificadores b in sDel.bilidentificadores)
                            //serve tanto para anular bilhetes na inscrição como no pagamento de débitos
                            b.bid_status = false;
                    }

                    //cancelar dividas (iniciais)
                    db.spoDividasInscricoes.RemoveRange(sDel.spoDividasInscricoes);

                    sDel.ins_status = false;

                    db.SaveChanges();
                }
            }
            catch (Exception)
            {
                // The fallback repeats the cancellation without the paid check. It also removes
                // schedule links, and it flags debts inactive instead of deleting them.
                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    // Same date rule as above: a null last-debit date matches nothing.
                    var sDel = ctx.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId && c.ins_dataultdeb < c.ins_inicio);

                    if (sDel != null)
                    {
                        sDel.ins_status = false;

                        if (sDel.bilidentificadores != null)
                        {
                            foreach (bilidentificadores b in sDel.bilidentificadores)
                                //serve tanto para anular bilhetes na inscrição como no pagamento de débitos
                                b.bid_status = false;
                        }

                        //cancelar horarios
                        ctx.spoinshorarios.RemoveRange(sDel.spoinshorarios);

                        //cancelar dividas (iniciais)
                        if (sDel.spoDividasInscricoes != null)
                        {
                            foreach (spoDividasInscricoes d in sDel.spoDividasInscricoes)
                            {
                                d.din_status = false;
                            }
                        }
                        ctx.SaveChanges();
                    }
                }
            }

            try
            {

                // Runs on the caller's context even after the fallback. The id list is empty if
                // the first attempt failed before collecting ids, and then the call is skipped.
                if (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds))
                    db.spo_UpdateVagas(_sUpdateInscVagasItemIds);

                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Cancels a reservation signup. It records who cancelled and when, deactivates every
        /// detail row of every linked schedule master, and removes scheduled processes tied to
        /// those rows. After saving, it refreshes places for the linked masters.
        /// </summary>
        public static bool DeleteReservation(ESDataModel db, Guid signupId, Guid opId, bool isPacSignUp = false, bool ev = true)
        {
            bool result = false;
            try
            {
                string _sUpdateInscVagasItemIds = string.Empty;

                // A missing signup throws on the next line, and the exception is rethrown to the
                // caller.
                var sCancel = db.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId);
                sCancel.ins_status = false;
                // The evaluation note is used only when ev is true and isPacSignUp is true; every
                // other combination writes the portal note.
                sCancel.ins_obs = ev == false ? "Reserva cancelada pelo utente no portal" : isPacSignUp ? "Avaliação cancelada automaticamente porque o utente inscreveu-se num plano depois de utilizar o código recebido dessa avaliação" : "Reserva cancelada pelo utente no portal";
                sCancel.ins_opmodified = opId;
                sCancel.ins_dtmodified = DateTime.Now;

                foreach (spoinshorarios h in sCancel.spoinshorarios)
                    _sUpdateInscVagasItemIds += (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds) ? "," : "") + h.inh_homid.ToString();

                // Flattens signup to schedule link, then to master, then to all its detail rows.
                // Every detail of each linked master is switched off.
                foreach (var schedule in from inh in sCancel.spoinshorarios
                                         let hom = inh.spohorarios_master
                                         from schedule in hom.spohorarios_detalhe
                                         select schedule)
                {
                    schedule.hod_status = false;

                    // Matches a process when its query text contains the detail id as a substring.
                    // At most one process is removed per detail row.
                    var ag = db.spoagendamentoprocessos.FirstOrDefault(ae => !string.IsNullOrEmpty(ae.apr_query) && ae.apr_query.Contains(schedule.hod_id.ToString()));
                    if (ag != null)
                    {
                        db.spoagendamentoprocessos.Remove(ag);
                    }
                }

                // Saves the status changes and removals before calling the places procedure with
                // the ids gathered earlier.
                db.SaveChanges();

                if (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds))
                    db.spo_UpdateVagas(_sUpdateInscVagasItemIds);

                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Cancels a service booking the same way as DeleteReservation, with a fixed note.
        /// </summary>
        public static bool DeleteService(ESDataModel db, Guid signupId, Guid opId)
        {
            bool result = false;
            try
            {
                string _sUpdateInscVagasItemIds = string.Empty;

                var sCancel = db.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId);
                sCancel.ins_status = false;
                sCancel.ins_obs = "Marcação de serviço cancelada pelo utente no portal";
                sCancel.ins_opmodified = opId;
                sCancel.ins_dtmodified = DateTime.Now;

                foreach (spoinshorarios h in sCancel.spoinshorarios)
                    _sUpdateInscVagasItemIds += (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds) ? "," : "") + h.inh_homid.ToString();

                foreach (spohorarios_detalhe schedule in from inh in sCancel.spoinshorarios
                                                          let hom = inh.spohorarios_master
                                                          from schedule in hom.spohorarios_detalhe
                                                          select schedule)
                {
                    schedule.hod_status = false;

                    // Removes at most one scheduled process per detail row, matched by substring
                    // of its query text.
                    var ag = db.spoagendamentoprocessos.FirstOrDefault(ae => !string.IsNullOrEmpty(ae.apr_query) && ae.apr_query.Contains(schedule.hod_id.ToString()));
                    if (ag != null)
                    {
                        db.spoagendamentoprocessos.Remove(ag);
                    }
                }

                db.SaveChanges();

                if (!String.IsNullOrWhiteSpace(_sUpdateInscVagasItemIds))
                    db.spo_UpdateVagas(_sUpdateInscVagasItemIds);

                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Cancelar envio de um voucher sem ter utilizado o serviço correspondente (dependente ou plano)
        /// </summary>
        public static bool DeleteVoucher(ESDataModel db, Guid? signupId, spovouchers_issued voucher, Boolean byU, Guid opId)
        {
            // Deactivates the optional linked signup and deletes the issued voucher. If the delete
            // or save fails, the voucher is reset to Unchanged and flagged inactive instead.
            bool result = false;
            try
            {
                string _sUpdateInscVagasItemIds = String.Empty;

                // A null or unknown signup id finds nothing, and only the voucher is handled.
                var _inscToCancel = db.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId);

                if (_inscToCancel != null)
                {
                    _inscToCancel.ins_status = false;
                    // Cancellations not made by the user get an empty note.
                    _inscToCancel.ins_obs = byU ? "Voucher cancelado pelo utente no portal" : "";
                    _inscToCancel.ins_opmodified = opId;
                    _inscToCancel.ins_dtmodified = DateTime.Now;

                }

                db.spovouchers_issued.Remove(voucher);

                db.SaveChanges();

                result = true;
            }
            catch
            {
                try
                {
                    // Resetting the voucher to Unchanged drops the pending delete. The signup
                    // changes from the first attempt are still tracked, so this save also writes
                    // them.
                    db.Entry(voucher).State = EntityState.Unchanged;
                    voucher.voi_status = false;
                    db.SaveChanges();

                    result = true;

                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            return result;
        }

        /// <summary>
        /// Alterar uma inscricao
        /// </summary>
        /// <param name="db"></param>
        /// <param name="userId">Parameter input PARAM_USERIDSTR</param>
        /// <param name="signupId">Parameter input PARAM_INSID</param>
        /// <param name="dateIni">Parameter input PARAM_INSINICIO</param>
        /// <param name="dateEnd">Parameter input PARAM_INSTERMINO</param>
        /// <param name="profIdPT">Parameter input PARAM_PROFID</param>
        /// <param name="cafId">Parameter input PARAM_ITEMCAFID</param>
        /// <param name="price">Parameter input PARAM_INSPRECO</param>
        /// <param name="discountId">Parameter input PARAM_INSPERCDESC</param>
        /// <param name="discountPerc">Parameter input PARAM_INSPERCDESC</param>
        /// <param name="notes">Parameter input PARAM_INSOBS</param>
        /// <returns>Parameter output Alterada (Boolean)</returns>
        public static bool SetSignupUpdate(ESDataModel db, string userId, Guid signupId, DateTime? dateIni, DateTime? dateEnd, Guid? profIdPT, int? cafId, decimal price, int? discountId, decimal? discountPerc, string notes)
        {
            // Calls spo_updateInscricao and returns its Alterada output as a boolean.
            bool result = false;
            
            try
            {
                // A userId that is not a valid Guid throws FormatException, which is rethrown.
                Guid _athenticatedUserId = new Guid(userId);

                // A percentage without a discount id is dropped, so the procedure never gets a
                // percentage on its own.
                if (discountId == null)
                    discountPerc = null;

                ObjectParameter resultDb = new ObjectParameter("Alterada", typeof(Boolean));

                db.spo_updateInscricao(_athenticatedUserId, signupId, dateIni, dateEnd, profIdPT, cafId, price, discountId, discountPerc, notes, resultDb);

                if (resultDb != null)
                    Boolean.TryParse(resultDb.Value.ToString(), out result);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Identificar os dias sem marcação, ou nos encerramentos ou fora da data de introdução
        /// </summary>
        public static List<DateTime?> UnavailableDates(ESDataModel db, portalbilpacotes package, DateTime startDate, Boolean holidays, List<spohorarios_detalhe> lstEncerramentos, DateTime? end = null)
        {
            // Returns every day from startDate up to the end that cannot be booked. The original
            // start, time included, is kept in marcacaoInicio for the closing-hour check on today.
            var marcacaoInicio = startDate;
            // Starts true and is set false for the rest of the loop once a weekend-only holiday
            // substitution happens; it is never reset.
            bool feriados = true;

            // With no event schedule or no active detail row, the method has nothing to check and
            // reports every day as available.
            if (package.bileventos == null || package.bileventos.spohorarios_master == null || !package.bileventos.spohorarios_master.spohorarios_detalhe.Any(p => p.hod_status == true))
            {
                return new List<DateTime?>();
            }

            var list = new List<DateTime?>();
            // The default end is the package end, capped at six months after the start. A null
            // package end compares false, so the minimum date is used and the loop does not run.
            var endDate = end ?? (package.bil_termino > (startDate.AddMonths(6)) ? startDate.AddMonths(6) : package.bil_termino.GetValueOrDefault());

            // Converts the stored weekdays (Sunday = 1) to DayOfWeek numbering (Sunday = 0),
            // without duplicates.
            var validDaysOfWeek = package.bileventos.spohorarios_master.spohorarios_detalhe.Where(p => p.hod_status == true).Select(p => p.hod_diasemana == null ? (int?)null : p.hod_diasemana - 1).Distinct().ToList();

            // True only when the active weekdays are exactly Sunday and Saturday.
            var isTwoDaysAWeek = validDaysOfWeek.Count == 2 && validDaysOfWeek.Where(aw => aw == 0 || aw == 6).Count() == 2;

            while (startDate < endDate)
            {
                // Days before the package start, before today, or before the schedule start are
                // unavailable, and so are days after a set schedule end. The package start must
                // not be null.
                if (startDate.Date < package.bil_inicio.Value.Date || startDate.Date < DateTime.Today || startDate < package.bileventos.spohorarios_master.hom_inicio ||
                    ((startDate > package.bileventos.spohorarios_master.hom_termino) && (package.bileventos.spohorarios_master.hom_termino != null)))
                {
                    /* datas para além da data final do espaço/servico venda */
                    /* datas anteriores à data de inicio da espaço/servico venda */
                    list.Add(startDate);
                    startDate = startDate.AddDays(1);
                    continue;//avanço imediatamente para o próximo
                }

                var diaSemana = (int)startDate.DayOfWeek;

                /* por feriado */
                if (holidays && isTwoDaysAWeek && lstEncerramentos.Any(c => c.spohorarios_master.hom_cenid == package.spotaxas?.spocenproj?.cpr_cenid && c.hod_diasemana == (short)(diaSemana + 1) && c.hod_dataini <= startDate.Date && c.hod_datafim >= startDate.Date))
                {
                    diaSemana = 0;
                    feriados = false; //conta segunda-feira
                }
                

                // Otherwise a day is unavailable when its weekday has no active schedule or an
                // active closure of the package's centre covers it.
                if (!validDaysOfWeek.Contains(diaSemana) || (feriados && lstEncerramentos.Any(c => c.spohorarios_master.hom_cenid == package.spotaxas?.spocenproj?.cpr_cenid && c.hod_diasemana == (short)(diaSemana + 1) && c.hod_dataini <= startDate.Date && c.hod_datafim >= startDate.Date)))
                {
                    list.Add(startDate);
                    startDate = startDate.AddDays(1);
                    continue;//avanço imediatamente para o próximo
                }

                // Today is unavailable once the requested time, or the current time, is within one
                // hour of the day's closing time. Example: closing at "20:00" blocks requests after 19:00.
                // hod_horafim must be "HH:mm".
                if (startDate.Date == DateTime.Today)
                {
                    var hodHora = validDaysOfWeek.Where(ac => ac == diaSemana).Select(ac => package.bileventos.spohorarios_master.spohorarios_detalhe.FirstOrDefault(p => p.hod_status == true && p.hod_diasemana - 1 == ac).hod_horafim).FirstOrDefault();
                    var horaFimPorDiaSemana = new DateTime(startDate.Year, startDate.Month, startDate.Day, Convert.ToInt32(hodHora.Split(':')[0]), Convert.ToInt32(hodHora.Split(':')[1]), 0).AddHours(-1);

                    if (marcacaoInicio > horaFimPorDiaSemana || DateTime.Now > horaFimPorDiaSemana)
                    {
                        list.Add(startDate);
                        startDate = startDate.AddDays(1);
                        continue;//avanço imediatamente para o próximo
                    }
                }

                // Available days are not added; the loop simply moves on.
                startDate = startDate.AddDays(1);
            }

            if (list == null)
            {
                list = new List<DateTime?>();
            }
            return list;
        }

        /// <summary>
        /// Cancelar uma inscricao
        /// </summary>
        /// <param name="ctxTrx"></param>
        /// <param name="userId">Parameter input PARAM_USERIDSTR</param>
        /// <param name="signupId">Parameter input PARAM_INSID</param>
        /// <param name="dateCancel">Parameter input PARAM_INSINICIO</param>
        /// <param name="reason">Parameter input PARAM_INSMOTCANID</param>
        /// <param name="isNoDebt">Parameter input PARAM_INSINATIVA</param>
        /// <param name="notes">Parameter input PARAM_INSOBSAPOIO</param>
        /// <returns>Parameter output Cancelada (Boolean)</returns>
        public static bool SetSignupCancel(ESDataModel ctxTrx, string userId, Guid signupId, DateTime dateCancel, int reason, bool isNoDebt, string notes, Guid? transferId)
        {
            // Cancels a signup through spo_updateInscricaoCancelamento, then revokes seat or
            // service markings depending on the tax's usage unit. The procedure's Cancelada output
            // is returned as the result.
            bool result = false;

            try
            {
                Guid athenticatedUserId = new Guid(userId);

                // Read before the procedure runs, so the checks below use the entity as loaded by
                // this context.
                var insc = ctxTrx.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId);

                ObjectParameter resultDb = new ObjectParameter("Cancelada", typeof(Boolean));

                ctxTrx.spo_updateInscricaoCancelamento(athenticatedUserId, signupId, dateCancel, reason, isNoDebt, notes, true, transferId, resultDb);

                if (insc != null)
                {
                    var spot = ctxTrx.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId).spotaxas;
                    // A null paid amount counts as 0.
                    var pago = ctxTrx.spoinscricoes.FirstOrDefault(c => c.ins_id == signupId).ins_pago.GetValueOrDefault(0);

                    #region ESCOLHA DE LUGAR
                    if (spot != null)
                    {                        
                        String _unitMedUt = spot.tax_unidut;

                        if (_unitMedUt != null)
                        {
                            if (_unitMedUt.Equals(Tax_UnidUt.DSEG.ToString()))
                            {
                                try
                                {
                                    // For seat-choice taxes, the signup's venue marking is set to
                                    // the revoked status. Any failure is ignored.
                                    var markingUpdateResult = ctxTrx.spo_MAR_updateMarcacaoRecintos(null, null, signupId, (int)SysConf.MarkStatus.SEREVOGADA, null, null, null, null, null, null, notes, null, null, null, null, null, null, null, null, null, athenticatedUserId).First().RESULT;
                                }
                                catch
                                {
                                    //Ignorar este momento - a utlização é feita em associações com acção de ESCOLHA DE LUGAR
                                }
                            }

                            // Service markings are revoked only for unpaid signups that have at
                            // least one schedule master, and only under the first master.
                            if (_unitMedUt.Equals(Tax_UnidUt.DSER.ToString()) && pago == 0 && insc.spohorarios_master.FirstOrDefault() != null)
                            {
                                foreach (spohorarios_detalhe horDetalhe in insc.spohorarios_master.FirstOrDefault().spohorarios_detalhe)
                                {
                                    try
                                    {
                                        // Each detail of that master is revoked separately, so one
                                        // failure does not stop the rest.
                                        var markingUpdateResult = ctxTrx.spo_MAR_updateMarcacaoServicos(horDetalhe.hod_id, (int)SysConf.MarkStatus.SEREVOGADA, null, null, null, null, null, null, notes, athenticatedUserId, false, false).First().RESULT;
                                    }
                                    catch
                                    {
                                        //Ignorar este momento - a utlização é feita em associações com acção de ESCOLHA DE LUGAR
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }

                if (resultDb != null)
                    Boolean.TryParse(resultDb.Value.ToString(), out result);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
