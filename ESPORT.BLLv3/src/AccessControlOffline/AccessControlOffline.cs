/*
 * Builds, serves and uploads the daily file of individuals, enrollments and allowed schedules used
 * for offline access control. SetAccessControlOffline reads qualifying enrollments, staff and user
 * payment cards, schedules, center grace days and pending direct-debit batches. It merges them
 * into one record per individual and writes the list as JSON to the folder set in spoconf row 918.
 * GetAccessControlOffline reads the current day's file back, compressed unless asked otherwise.
 * UpdateAccessControlOffline stores the movements devices logged offline as movement,
 * companion-movement and passback rows. GetImportFileOfflineTime reports how long the latest
 * successful build took, using the process rows that manual builds record.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Shared.AccessControl.Devices;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.AccessControlOffline
{
    /// <summary>
    /// Uses two EF contexts. The class's db member serves the Get methods, process records and
    /// passback rows. A short-lived context from EFLoader.LoadInstance handles the file build and
    /// the movement inserts.
    /// </summary>
    public class AccessControlOffline : BaseManager
    {

        /// <summary>
        /// Returns the file named after today's date, not tomorrow's, even after 19:00, read whole
        /// from the folder in spoconf row 918. If the file is missing, the StreamReader constructor
        /// throws and the exception propagates. id is not used.
        /// </summary>
        public Contracts.AccessControlOffline GetAccessControlOffline(string id, AccessControlOfflineInputParameters request)
        {
            DateTime filedate = DateTime.Now.Date;
            // The file name is the date as eight digits, year first, followed by _records.json,
            // the same pattern SetAccessControlOffline writes.
            var filePath = db.spoconf.Find(918)?.spo_valor + "\\" + filedate.ToString("yyyyMMdd") + "_records.json";

            using (StreamReader filereader = new StreamReader(filePath))
            {
                string recordsList = filereader.ReadToEnd();

                // `??` binds tighter than the conditional, so the text is compressed when request
                // is null, Compress is null or Compress is true; only an explicit false returns
                // raw JSON. NumberOfRecords here is the character length of the uncompressed text,
                // not the count of individuals that SetAccessControlOffline returns.
                var accessControlOfflineBLL = new Contracts.AccessControlOffline()
                {
                    AccessControlOfflineList = request?.Compress ?? true ? JsonUtilities.Compress(recordsList) : recordsList,
                    Id = Guid.NewGuid(),
                    FilePath = filePath,
                    NumberOfRecords = recordsList.Length
                };

                return accessControlOfflineBLL;
            }
        }
        /// <summary>
        /// Writes the offline file for the target day and returns its path and the number of
        /// individuals written. id is not used. Manual runs are recorded as spoprocessos rows;
        /// scheduled runs leave no record here.
        /// </summary>
        public Contracts.AccessControlOffline SetAccessControlOffline(string id, AccessControlOfflineInputParameters request)
        {
            // Counts distinct individuals started in the loop below; it becomes NumberOfRecords
            // and both item counts of the process row.
            var n = 0;
            var filePath = "";
            List<Shared.AccessControl.Devices.AccessControlMovementIndividual> individualsList = new List<Shared.AccessControl.Devices.AccessControlMovementIndividual>();

            // Created only for manual runs and held in memory until the outcome is known. It is
            // saved through the class's db member, because the local context is disposed by the
            // time the result is recorded.
            spoprocessos spoprocess = null;
            if (request?.ManualStart ?? false)
            {
                spoprocess = new spoprocessos
                {
                    prc_proctipo = (short) ESVariables.Process.CreateAccessControlOfflineFile,
                    prc_inicio = DateTime.Now,
                    prc_nitens = 0,
                    prc_status = true,
                    prc_detail = "Criação de ficheiro para controlo de acessos offline - iniciado pelo utilizador",
                    prc_dtinserted = DateTime.Now,
                    prc_opinserted = request.UsrId.ToString()
                };
            }

            try
            {
                var date = DateTime.Now;

                // Scheduled runs from 19:00 onward prepare the next day, so a job at 20:15 writes
                // the file named after tomorrow and uses tomorrow's weekday. A run at 18:59, or
                // any manual run, targets today. Both branches truncate to midnight so the start
                // and end date comparisons cover the whole day.
                if (date.Hour >= 19 && !(request?.ManualStart ?? false))
                {
                    date = date.AddDays(1).Date;
                }
                else
                {
                    date = date.Date;
                }

                // This local context shadows the class's db member for the whole build; every
                // query in this block runs against it.
                using (var db = EFLoader.LoadInstance())
                {
                    //obter pasta raiz
                    var filePath2 = db.spoconf.Find(918)?.spo_valor;

                    // The folder must be configured and must exist. If not, the code tries to
                    // insert row 918 with an empty value; if that save fails, for example because
                    // the row already exists, the error is only logged. The build then stops with
                    // an exception in every case.
                    if (string.IsNullOrWhiteSpace(filePath2) || !Directory.Exists(filePath2))
                    {
                        try
                        {
                            db.spoconf.Add(new spoconf()
                            {
                                spo_id = 918,
                                spo_desc = "Path para ficheiro de controlo de acessos offline",
                                spo_valor = ""
                            });
                            db.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            Logger?.LogException(ex);
                        }

                        throw new Exception(
                            "O path para o ficheiro de controlo de acessos offline não está configurado, linha 918 da tabela spoconf");


                    }

                    //criar registos de cenid - cenmutadiaria
                    var centerFine = db.spocentros.AsNoTracking()
                        .Select(p => new {cen_id = p.cen_id, cen_cfgmultadia = p.cen_cfgmultadia}).ToList();

                    // obter sdds processadas
                    var sddDate = DateTime.Now.AddMonths(-2);
                    // Lists individuals with a detail line in a direct-debit emission that is
                    // active, not concluded, of file type ENVCOB and dated within the last two
                    // months. Only membership in this list matters; it sets
                    // RecurringPaymentInCourse.
                    var sdds = db.spoSDDEmissoesDetalhes.Where(p =>
                        p.spoSDDEmissoes.sdd_status == true &&
                        p.spoSDDEmissoes.sdd_concluida == false &&
                        p.spoSDDEmissoes.sdd_tipoficheiro.Equals("ENVCOB") &&
                        p.spoSDDEmissoes.sdd_data >= sddDate).Select(p => p.sed_indid).ToList();

                    //obter todos os hoarários activos e existentes na data a ser tratada eexistem no horario esse dia da semana
                    var currentHorarios =  db
                        .spohorarios_master
                        .AsNoTracking()
                        .Include("spohorarios_detalhe")
                        .Where(p => p.hom_status == true && p.hom_inicio <= date && p.hom_termino >= date &&
                                    p.hom_taxid != null && p.hom_thorid >= 3000 && 
                                    p.hom_thorid <= 3999 && p.spohorarios_detalhe.Any(d => d.hod_status == true && d.hod_diasemana == ((int) date.DayOfWeek + 1) && 
                                                                     (d.hod_marcacaocheckin??false) == false)).ToList();



                    // obter os alunos susceptiveis de ter controlo de acessos
                    var currentStudents = db.spoinscricoes.AsNoTracking()
                        .Include("spoindividuos1.spocartoes")
                        .Include("spoinshorarios.spohorarios_master.spohorarios_detalhe")
                        .Include("spotaxas")
                        .Include("spocenproj")
                        .Where(p =>
                            (p.ins_status ?? false) == true && (((p.ins_jacancelou ?? false) == false) || p.ins_cancelarem >= date) &&
                            p.ins_tipo == null && p.ins_txpid != null && p.ins_inicio <= date &&
                            p.ins_termino >= date && p.ins_indid != null &&
                            p.spotaxas.tax_validaca > 0 && (p.spoindividuos1.ind_anonimo??0) == 0 &&
                            p.spoindividuos1.spocartoes.Any(c => c.car_tipo == "U" && (c.car_status??false) == true) &&
                            (new[] {"HLTT", "HLTL", "HAFE", "HAT", "MR", "MS"}).Contains(p.spotaxas.tax_unidut))
                        .Select(p => new AccessControlEnrollments
                        {
                            Id = p.ins_indid,
                            Name = p.spoindividuos1.ind_nome,
                            CardNumberId = (p.spoindividuos1.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status??false) == true).car_numero),
                            CardNumber = (p.spoindividuos1.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status??false) == true).car_visnum),
                            CardKey = (p.spoindividuos1.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status??false) == true).car_chave),
                            CardBarCode = (p.spoindividuos1.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status??false) == true).car_codbarras),
                            CardCompanionCode = (p.spoindividuos1.spocartoes.FirstOrDefault(c => c.car_tipo == "U" && (c.car_status??false) == true).car_acompanhante),
                            VAT = p.spoindividuos1.ind_ncont,
                            Gender = p.spoindividuos1.ind_sexo,
                            EMail = p.spoindividuos1.ind_email,
                            BirthDate = p.spoindividuos1.ind_dtnasc,
                            LastDebtDate = p.ins_dataultdeb.Value,
                            TaxId = p.ins_txpid.Value,
                            TaxType = p.spotaxas.tax_unidut,
                            TaxName = p.spotaxas.tax_descricao,
                            TaxTowels = p.spotaxas.tax_toalhas ?? 0,
                            TaxAnyCenter = p.spotaxas.tax_todoscentros ?? false,
                            TaxNumberOcurrencesAllowedByDay = p.spotaxas.tax_nacessosdia ?? 0,
                            EnrollmentSchedules = p.spoinshorarios.ToList(),
                            CenterId = p.spocenproj.cpr_cenid,
                            MemberState = p.spoindividuos1.ind_estado ?? 0,
                            EnrollmentId = p.ins_id,
                            MemberType = "U",
                            BlockedUser = p.spoindividuos1.ind_bloqueado ?? false,
                            InternalMessage = p.spoindividuos1.ind_msginterna
                        }).ToList();
                    //individuals
                    var studentsPayments = db.spocartoes
                        .AsNoTracking()
                        .Where(p =>
                            p.car_tipo == "P" && p.car_status == true &&
                            (p.spoindividuos.ind_colaborador == true || p.spoindividuos.ind_user == true))
                        .Select(p => new AccessControlEnrollments
                        {
                            Id = p.car_indid,
                            Name = p.spoindividuos.ind_nome,
                            CardNumberId = p.car_numero,
                            CardNumber = p.car_visnum,
                            CardKey = p.car_chave,
                            CardBarCode = p.car_codbarras,
                            //reset do saldo da conta  
                            LastDebtDate = DateTime.Today.Date,
                            TaxType = "HLTT",
                            VAT = p.spoindividuos.ind_ncont,
                            Gender = p.spoindividuos.ind_sexo,
                            EMail = p.spoindividuos.ind_email,
                            BirthDate = p.spoindividuos.ind_dtnasc,
                            CenterId = p.spoindividuos.ind_cenidinsc,
                            MemberState = 1, //activo
                            MemberType = "P",
                            BlockedUser = p.spoindividuos.ind_bloqueado ?? false
                        }).ToList();

                    // Merges two sources. The first has one row per enrollment that is active, not
                    // cancelled (or cancelled only from the target date on), running on the target
                    // date, with an active U card, a non-anonymous individual, tax_validaca above
                    // zero and one of the six listed unit types. The second has one row per active
                    // P card of a collaborator or user. P rows carry no enrollment id or
                    // schedules, TaxType HLTT and today as last debit, so they fall to the
                    // full-day branch below.
                    currentStudents.AddRange(studentsPayments);
                    
                    // Produces one output record per distinct individual id, holding all of that
                    // person's rows. Because Where keeps list order and AddRange appends, a
                    // person's enrollment rows come before their P card row.
                    foreach (var indId in currentStudents.Select(p => p.Id).Distinct())
                    {
                        Shared.AccessControl.Devices.AccessControlMovementIndividual individual = null;
                        var individualAdded = false;
                        // Set after the individual's first full-day HLTT entry; later HLTT rows
                        // for the same person are then skipped, while other tax types are still
                        // added.
                        var exit = false;
                        
                        foreach (var enrollment in currentStudents.Where(p => p.Id == indId))
                        {

                            // Each row's exceptions are caught and logged, and the loop moves to
                            // the person's next row. If creating the individual fails before it is
                            // listed, individualAdded stays false and the next row tries again.
                            try
                            {
                                // Only the person's first row fills the shared fields such as
                                // name, card and center; later rows with different card or center
                                // values do not change them.
                                if (individualAdded == false)
                                {
                                    n++;
                                    individual = new Shared.AccessControl.Devices.AccessControlMovementIndividual();
                                    individual.Id = indId.Value;
                                    individual.Name = enrollment.Name;
                                    individual.VAT = enrollment.VAT;
                                    individual.EMail = enrollment.EMail;
                                    individual.Gender = enrollment.Gender;
                                    individual.BirthDate = enrollment.BirthDate;
                                    individual.CenterId = enrollment.CenterId;
                                    individual.CardNumberId = enrollment.CardNumberId;
                                    individual.CardNumber = enrollment.CardNumber?.ToString();
                                    individual.CardKey = enrollment.CardKey;
                                    individual.CardBarCode = enrollment.CardBarCode;
                                    individual.CardCompanionCode = enrollment.CardCompanionCode;
                                    individual.Enrollment =
                                        new List<AccessControlMovementEnrollment>();
                                    individual.MemberState = enrollment.MemberState?.ToString();
                                    individual.BlockedUser = enrollment.BlockedUser;
                                    individual.InternalMessage = enrollment.InternalMessage;
                                    // True when the individual's id is in the sdds list built
                                    // above.
                                    individual.RecurringPaymentInCourse =
                                        sdds.Any(p => p == individual.Id);

                                    
                                    individualsList.Add(individual);
                                    individualAdded = true;
                                }

                                // Example: the first HLTT row adds a 00:00–23:59 schedule and sets
                                // exit, a second HLTT row is skipped, and a later HLTL row is
                                // still added. An HLTT row with booked schedules takes the first
                                // branch and does not set exit.
                                if (!exit || !enrollment.TaxType.Equals("HLTT"))
                                {
                                    var enrollmentInfo = new AccessControlMovementEnrollment();
                                    enrollmentInfo.Id = enrollment.EnrollmentId;
                                    // Grace period: the last debit date moves forward by the
                                    // center's cen_cfgmultadia days, looked up by the row's
                                    // center. A last debit on day D with 5 configured gives D + 5,
                                    // and an unknown center adds 0. If LastDebtDate has no value,
                                    // .Value throws and the row's catch logs it.
                                    enrollmentInfo.LastDebtDate = enrollment.LastDebtDate.Value.AddDays(centerFine
                                        .FirstOrDefault(p => p.cen_id == enrollment.CenterId)?.cen_cfgmultadia ?? 0);
                                    enrollmentInfo.TaxType = enrollment.TaxType;
                                    enrollmentInfo.TaxName = enrollment.TaxName;
                                    enrollmentInfo.TaxTowels = enrollment.TaxTowels;
                                    enrollmentInfo.TaxNumberOcurrencesAllowedByDay = enrollment.TaxNumberOcurrencesAllowedByDay;
                                    enrollmentInfo.TaxAnyCenter = enrollment.TaxAnyCenter;
                                    enrollmentInfo.EnrollmentCenter = enrollment.CenterId;
                                    // Enrollments of type HAFE, HAT, MR or MS without booked
                                    // schedules keep this list empty.
                                    enrollmentInfo.Schedule = new List<AccessControlMovementSchedule>();

                                    // The enrollment is attached before its schedules exist; the
                                    // branches below fill the list through the enrollmentInfo
                                    // reference.
                                    individual.Enrollment.Add(enrollmentInfo);

                                    // marcou horario
                                    if (enrollment.EnrollmentSchedules?.Count > 0)
                                    {
                                        // First case, schedules the member booked: for each booked
                                        // master, it copies only details for the target weekday
                                        // that are active and have hod_marcacaocheckin false or
                                        // null.
                                        foreach (var enrollmentSchedules in enrollment.EnrollmentSchedules)
                                        {
                                            // Compares hod_diasemana with DayOfWeek + 1, so Sunday
                                            // (0) matches 1 and Wednesday (3) matches 4.
                                            foreach (var enrollmentScheduleDetail in enrollmentSchedules
                                                .spohorarios_master.spohorarios_detalhe.Where(d =>
                                                    d.hod_status == true && d.hod_diasemana ==
                                                    ((short) date.DayOfWeek + 1) &&
                                                    (d.hod_marcacaocheckin ?? false) == false))
                                            {
                                                var schedule = new AccessControlMovementSchedule();
                                                schedule.MasterScheduleId =
                                                    enrollmentScheduleDetail.hod_homid;
                                                schedule.DetailScheduleId =
                                                    enrollmentScheduleDetail.hod_id;
                                                schedule.WeekDay =
                                                    (byte) enrollmentScheduleDetail.hod_diasemana;
                                                schedule.From =
                                                    enrollmentScheduleDetail.hod_horaini;
                                                schedule.To = enrollmentScheduleDetail
                                                    .hod_horafim;
                                                enrollmentInfo.Schedule.Add(schedule);
                                            }
                                        }
                                    } // tem matrícula horár cujo plano de matrícula é apenas de centro
                                    else if (enrollment.TaxType?.Equals("HLTL") ?? false)
                                    {
                                        // Second case, HLTL without bookings: it takes masters in
                                        // currentHorarios whose hom_taxid equals the enrollment's
                                        // tax, with the same weekday and check-in filter.
                                        // currentHorarios holds only masters active on the target
                                        // date with hom_thorid from 3000 to 3999. The Select
                                        // yields one filtered detail sequence per master, and the
                                        // two loops below flatten them.
                                        var times = currentHorarios
                                            .Where(p => p.hom_taxid == enrollment.TaxId).Select(p =>
                                                p.spohorarios_detalhe.Where(d =>
                                                    d.hod_status == true && d.hod_diasemana ==
                                                    ((short) date.DayOfWeek + 1) &&
                                                    (d.hod_marcacaocheckin ?? false) == false)).ToList();

                                        foreach (var time in times)
                                        {
                                            foreach (var t in time)
                                            {
                                                var schedule = new AccessControlMovementSchedule();
                                                schedule.MasterScheduleId = t.hod_homid;
                                                schedule.DetailScheduleId = t.hod_id;
                                                schedule.WeekDay = (byte) t.hod_diasemana;
                                                schedule.From = t.hod_horaini;
                                                schedule.To = t.hod_horafim;
                                                enrollmentInfo.Schedule.Add(schedule);
                                            }
                                        }
                                    } // fim matriculado horariamente
                                    // tem matrícula mas não marcou horário
                                    else if (enrollment.TaxType?.Equals("HLTT") ?? false)
                                    {
                                        // Third case, HLTT without bookings: adds one open
                                        // schedule for the whole target weekday with no master or
                                        // detail id.
                                        exit = true;
                                        var schedule = new AccessControlMovementSchedule();
                                        schedule.WeekDay = (byte) ((int) date.DayOfWeek + 1);
                                        schedule.From = "00:00";
                                        schedule.To = "23:59";
                                        enrollmentInfo.Schedule.Add(schedule);
                                    }
                                    
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger?.LogException(ex);
                            }
                        }
                    }
                    // File.CreateText creates the file or overwrites it, so rerunning for the same
                    // target day replaces the earlier file. The JSON is written uncompressed;
                    // GetAccessControlOffline compresses it when read.
                    filePath = filePath2 + "\\" + date.ToString("yyyyMMdd") + "_records.json";
                    using (StreamWriter file = File.CreateText(filePath ?? ""))
                    {
                        // An empty list is still written, as an empty JSON array.
                        file.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(individualsList));
                    }
                }
            }
            catch (Exception ex)
            {
                // spoprocess is non-null here, since it was created under the same ManualStart
                // condition. The error row keeps prc_nitens at 0, and the exception is rethrown so
                // the caller still sees the failure.
                if (request?.ManualStart ?? false)
                {
                    spoprocess.prc_result = (short) ProcessoResultado.Erros;
                    spoprocess.prc_termino = DateTime.Now;
                    db.spoprocessos.Add(spoprocess);
                    db.SaveChanges();
                }
                throw ex;
            }

            // Like the checks above, a null request counts as a scheduled run.
            if (request?.ManualStart ?? false)
            {
                // n is stored as both total and successful items; rows that failed inside the loop
                // were only logged and do not reduce it.
                spoprocess.prc_result = (short) ProcessoResultado.Sucesso;
                spoprocess.prc_nitens = n;
                spoprocess.prc_nitemsok = n;
                spoprocess.prc_termino = DateTime.Now;
                db.spoprocessos.Add(spoprocess);
                db.SaveChanges();
            }

            // Only the path and the count are returned; the records themselves are not.
            var accessControlOfflineBLL = new Contracts.AccessControlOffline()
            {
                Id = Guid.NewGuid(),
                FilePath = filePath,
                NumberOfRecords = n
            };

            return accessControlOfflineBLL;
        }

        /// <summary>
        /// Stores the movements devices recorded offline. request.AccessControlMovements holds
        /// compressed JSON of a movement list, decompressed with the same utility
        /// GetAccessControlOffline uses to compress. Each movement is saved on its own, so a
        /// failing one does not stop the rest, and the response holds only the count saved. id is
        /// not used.
        /// </summary>
        public Contracts.AccessControlOffline UpdateAccessControlOffline(string id, AccessControlOfflineInputParameters request)
        {
            
            var response = new Contracts.AccessControlOffline();

            int i = 0;
            var movements = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Contracts.AccessControlMovement>>(Shared.Utils.Utilities.JsonUtilities.Decompress(request.AccessControlMovements));
            

            using (var db = EFLoader.LoadInstance())
            {
                
                //validate if the communication with the central is available
                
                db.Database.Connection.Open();
                // The Connection.Open above throws at once if the database can't be reached,
                // before any movement is processed. Movements with OfflineMovementStatus true are
                // skipped; null counts as false.
                foreach (var offlineMovement in movements.Where(p => !(p.OfflineMovementStatus ?? false)))
                {
                    try
                    {
                        // An unparsable date leaves movementDate at DateTime.MinValue, and the
                        // movement is still stored with that value. Parsing follows the current
                        // culture.
                        DateTime.TryParse(offlineMovement.Date, out var movementDate);
                        
                        // Companion false or null stores the card holder's own movement in
                        // spomovime. True stores a companion movement in spomovaco with the same
                        // ids and status but without the checkin, online, manual and offline
                        // flags.
                        if (!(offlineMovement.Companion ?? false))
                        {
                            // The direction is the first character of MovementWay, so Entrada
                            // gives E. The device status fills both dmsgcod and dmsgcodreal.
                            db.spomovime.Add(new spomovime
                            {
                                mov_id = offlineMovement.MovementId ?? Guid.NewGuid(),
                                mov_indid = offlineMovement.IndividualId,
                                mov_status = true,
                                mov_sentido = offlineMovement.MovementWay.Substring(0, 1),
                                mov_checkin = 0,
                                mov_carnumero = offlineMovement.CardNumberId,
                                mov_cenid = offlineMovement.CenterId,
                                mov_data = movementDate,
                                mov_dmsgcod = offlineMovement.Status,
                                mov_disid = offlineMovement.DeviceId,
                                mov_opinsert = request.UsrId,
                                mov_opmodified = request.UsrId,
                                mov_dmsgcodreal = offlineMovement.Status,
                                mov_dtinsert = DateTime.Now,
                                mov_dtmodified = DateTime.Now,
                                mov_scaidentity = offlineMovement.ServerId,
                                mov_insid = offlineMovement.InscriptionId,
                                mov_homid = offlineMovement.SchedulleMasterId,
                                mov_hodid = offlineMovement.SchedulleDetailId,
                                mov_regonline = 0,
                                mov_manual = false,
                                mov_offline = true
                            });
                        }
                        else
                        {
                            //movimento de acompanhante
                            db.spomovaco.Add(new spomovaco
                            {
                                mac_id = offlineMovement.MovementId ?? Guid.NewGuid(),
                                mac_indid = offlineMovement.IndividualId,
                                mac_status = true,
                                mac_sentido = offlineMovement.MovementWay.Substring(0, 1),
                                mac_carnumero = offlineMovement.CardNumberId,
                                mac_cenid = offlineMovement.CenterId,
                                mac_data = movementDate,
                                mac_dmsgcod = offlineMovement.Status,
                                mac_disid = offlineMovement.DeviceId,
                                mac_opinsert = request.UsrId,
                                mac_opmodified = request.UsrId,
                                mac_dmsgcodreal = offlineMovement.Status,
                                mac_dtinsert = DateTime.Now,
                                mac_dtmodified = DateTime.Now,
                                mac_scaidentity = offlineMovement.ServerId,
                                mac_insid = offlineMovement.InscriptionId,
                                mac_homid = offlineMovement.SchedulleMasterId,
                                mac_hodid = offlineMovement.SchedulleDetailId
                            });
                        } // fim do acompanhante
                        
                        // Passback state changes only for movements the device accepted with
                        // Status OK and that asked for passback validation. The change is made on
                        // the class's db member.
                        if((offlineMovement.PassbackValidation ?? false) && offlineMovement.Status.Equals("OK"))
                            SetPassback(offlineMovement);

                        
                        // The passback change is made on the inherited db and saved there once the
                        // movement has been saved through this local context.
                        db.SaveChanges();
                        // Counted once the movement row is saved, before the passback save on the
                        // other context.
                        i++;
                        this.db.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged, and the pending changes of both contexts are
                        // detached so later movements can still be saved.
                        Logger?.LogException(ex);
                        DetachPending(db);
                        DetachPending(this.db);
                    }
                }
            }

            // Number of movements whose own row was saved in this call.
            response.NumberOfRecords = i;

            return response;
        }

        /// <summary>
        /// Reports the duration, in whole minutes, of the most recent successful, active offline
        /// file build in spoprocessos, or 0 when there is none. In this class only manual builds
        /// write such rows. A run from 10:00:00 to 10:02:45 lasts 2.75 minutes and reports 2.
        /// </summary>
        public Contracts.AccessControlOffline GetImportFileOfflineTime(string id, GeneralInputParameters request)
        {
            var processo= db.spoprocessos.Where(p => p.prc_proctipo == (short) ESVariables.Process.CreateAccessControlOfflineFile && p.prc_status == true && p.prc_result == (short) ProcessoResultado.Sucesso).OrderByDescending(p => p.prc_inicio).FirstOrDefault();
            var tempPro = 0.0;

            if (processo != null)
            {
                // SetAccessControlOffline sets both prc_inicio and prc_termino on every row it
                // saves, so both values exist for its rows.
                tempPro = (processo.prc_termino.Value.Subtract(processo.prc_inicio.Value)).TotalMinutes;
            }

            var response = new Contracts.AccessControlOffline();

            response.ImportFileTime = (int)tempPro;

            return response;
        }

        #region Private methods
        /// <summary>
        /// Stops tracking every added, modified or deleted entry so the next SaveChanges on that
        /// context won't try them again; unchanged entries stay tracked. ToList takes a snapshot
        /// first because changing an entry's state alters the tracker being enumerated.
        /// </summary>
        private static void DetachPending(DbContext context)
        {
            foreach (var entry in context.ChangeTracker.Entries().Where(e => e.State != EntityState.Unchanged && e.State != EntityState.Detached).ToList())
                entry.State = EntityState.Detached;
        }

        /// <summary>
        /// Flat row from the two queries in SetAccessControlOffline, one per enrollment or per P
        /// card, later grouped by Id into one record per individual. Those queries never fill Photo
        /// or RecurringPaymentInCourse.
        /// </summary>
        private class AccessControlEnrollments
        {
            public Guid? Id { get; set; }
            public byte[] Photo { get; set; }
            public int? CardNumberId { get; set; }
            public int? CardNumber { get; set; }
            public string CardKey { get; set; }
            public string CardBarCode { get; set; }
            public string CardCompanionCode { get; set; }
            public string Name { get; set; }
            public string VAT { get; set; }
            public string EMail { get; set; }
            public bool BlockedUser { get; set; }
            public DateTime? BirthDate { get; set; }
            public string Gender { get; set; }
            /// <summary>
            /// ind_estado, or 0 when it is null, for enrollment rows; fixed at 1 for P card rows.
            /// It is written to the file as text.
            /// </summary>
            public int? MemberState { get; set; }
            /// <summary>
            /// U for enrollment rows, P for card-only rows.
            /// </summary>
            public string MemberType { get; set; }
            public DateTime? LastDebtDate { get; set; }
            public string TaxType { get; set; }
            /// <summary>
            /// Left as the empty Guid on P card rows.
            /// </summary>
            public Guid TaxId { get; set; }
            public string TaxName { get; set; }
            public bool TaxAnyCenter { get; set; }
            public short TaxTowels { get; set; }

            public short TaxNumberOcurrencesAllowedByDay { get; set; }

            /// <summary>
            /// Null on P card rows.
            /// </summary>
            public Guid? EnrollmentId { get; set; }
            public string CenterId { get; set; }
            public string InternalMessage { get; set; }
            public bool RecurringPaymentInCourse { get; set; }
            /// <summary>
            /// The enrollment's booked schedules with their masters and details; null on P card
            /// rows.
            /// </summary>
            public List<spoinshorarios> EnrollmentSchedules { get; set; }
        }

        /// <summary>
        /// Records the latest passback direction for an individual and passback number on the
        /// class's db member; the caller saves it. A movement not newer than the stored row is
        /// ignored, so older uploads do not replace newer state. With a row dated 09:00, a movement
        /// at 08:30 or 09:00 changes nothing, and one at 10:00 updates it.
        /// </summary>
        private void SetPassback(Contracts.AccessControlMovement offlineMovement)
        {
            DateTime.TryParse(offlineMovement.Date, out var movementDate);

            if (!db.spopassback.Any(p =>
                p.pbk_indid == offlineMovement.IndividualId &&
                p.pbk_id == offlineMovement.PassBackNumber && p.pbk_data >= movementDate))
            {
                var passbackCtr = db.spopassback.FirstOrDefault(p =>
                    p.pbk_indid == offlineMovement.IndividualId &&
                    p.pbk_id == offlineMovement.PassBackNumber);

                if (passbackCtr != null)
                {
                    // True means the movement's way was Entrada, and any other way gives false.
                    // Holder and companion keep separate flags on the same row.
                    passbackCtr.pbk_data = movementDate;
                    if (offlineMovement.Companion ?? false)
                    {
                        passbackCtr.pbk_passbackacmp = offlineMovement.MovementWay.Equals("Entrada");
                    }
                    else
                    {
                        passbackCtr.pbk_passback = offlineMovement.MovementWay.Equals("Entrada");
                    }
                }
                else
                {
                    // New row: pbk_id falls back to -1 when the movement has no passback number,
                    // and only the flag for the movement's role is set while the other stays null.
                    // IndividualId.Value throws when the id is missing.
                    db.spopassback.Add(new spopassback()
                    {
                        pbk_id = offlineMovement.PassBackNumber ?? -1,
                        pbk_indid = offlineMovement.IndividualId.Value,
                        pbk_insid = offlineMovement.InscriptionId,
                        pbk_data = movementDate,
                        pbk_passback = offlineMovement.Companion ?? false
                            ? (bool?) null
                            : offlineMovement.MovementWay.Equals("Entrada"),
                        pbk_passbackacmp = !(offlineMovement.Companion ?? false)
                            ? (bool?) null
                            : offlineMovement.MovementWay.Equals("Entrada")
                    });
                }
            }
        }

        #endregion
        
    }
}
