/*
 * Holds the state of a stepwise project enrolment and booking flow, and supplies the database
 * calls that flow needs, all through stored procedures on ESDataModel. The static lookups for
 * projects, fees and schedules each open and dispose their own context from EFLoader. The insert
 * and booking methods instead run on a context the caller passes by ref, so they share whatever
 * transaction is open on it. GetInsTermino picks one of two LastDayofPeriod overloads to derive an
 * enrolment's end date. The insert methods read the public enrolment properties, so those must be
 * filled first, and they report back through InsertedEnrollementId, ExtraEnrollementId and
 * InsertedSocioN.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Web;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using ESPORT.Enums;

namespace ESPORT.BLL
{
    /// <summary>
    /// Binary serialization walks every instance field, including the lists and the result objects
    /// kept in properties such as TaxMS. Any field added to this class must therefore be of a
    /// serializable type, or serializing an instance throws at run time.
    /// </summary>
    [Serializable()]
    public class ProjectAndUserEnrollement
    {
        #region .: Student Project Enrollment :.

        /// <summary>
        /// Each member has an explicit value, so numbers already stored or compared elsewhere keep
        /// their meaning if members are reordered or added. None is 0, which makes it the value a
        /// new instance holds before Step3Type is set.
        /// </summary>
        public enum Step3Types
        {
            MS =1,
            MR =2,
            None=0,
            AG =3
        }

        private Step3Types _step3Type;

        private string _cenMR;
        private spo_selectInscreverTaxa_Result _taxMR;
        private List<WeekDaysTranslated> _weekDaysTranslated;

        /// <summary>
        /// Fee unit codes handled by the step-3 booking flow.
        /// </summary>
        public static string[] TaxUniduts
        {
            get
            {
                // A fresh array is built on every read, so a caller that changes an element cannot
                // alter what the next caller sees. The cost is one allocation per access, so code
                // that checks membership in a loop should read the property once into a local.
                return new[] { "HLTT", "HLTL", "HAFE", "HAT", "MR", "MS", "SE" };
            }
        }

        public Step3Types Step3Type { get => _step3Type; set => _step3Type = value; }

        
        public string CenMR { get => _cenMR; set => _cenMR = value; }
        public spo_selectInscreverTaxa_Result TaxMR { get => _taxMR; set => _taxMR = value; }
        public List<WeekDaysTranslated> WeekDaysTranslatedLst { get => _weekDaysTranslated; set => _weekDaysTranslated = value; }
        /// <summary>
        /// Set to null explicitly, which is also the default for the other list properties here. No
        /// constructor creates these lists, so any caller enumerating SchedulingsMr, SchedulingsMS,
        /// WeekDaysTranslatedLst or CurrentTaxChoosed must check for null first.
        /// </summary>
        public List<Scheduling> SchedulingsMr { get; set; } = null;
        /// <summary>
        /// Defaults to 0, which is also the index of a first row, so the value alone cannot tell
        /// whether a row was chosen. The same holds for CurrentStep3MsGridItemIndex, and callers
        /// that need the distinction must track it separately.
        /// </summary>
        public int CurrentStep3MrGridItemIndex { get; set; }

        #region .: Marcar Servi?os :.
        private string _step1Cenid;
        private spo_selectInscreverTaxa_Result _taxMS;
        /// <summary>
        /// The date is nullable, so an unchosen date reads as null. _schStartTime and _schEndTime
        /// are plain DateTime and read as DateTime.MinValue until set, so a check for an unset time
        /// must compare against that value, not null.
        /// </summary>
        private DateTime? _schDate;
        private DateTime _schStartTime;
        private DateTime _schEndTime;
        private bool _isHolliday;
        private string _hollidayName;
        private string _schCenterStartTime;
        private string _schCenterEndTime;
        private string _choosedProId;
        private string _choosedProName;
        private int _currentStep3MsTreeItemIndex;
        private List<Scheduling> _schedulingsMS;
        /// <summary>
        /// The count and the eight day flags below are stored separately, and nothing in this class
        /// derives one from the others. A caller that ticks or clears a day must also update
        /// _daysSelected and _choosedWeekDays itself.
        /// </summary>
        private int _daysSelected;
        private bool _choosedWeekDays;
        private bool _choosedSun;
        private bool _choosedMon;
        private bool _choosedTue;
        private bool _choosedWed;
        private bool _choosedThu;
        private bool _choosedFri;
        private bool _choosedSat;
        private List<spo_selectInscreverTaxa_Result> _currentTaxChoosed;

        public string Step1CenidForStep3Ms { get => _step1Cenid; set => _step1Cenid = value; }
        public spo_selectInscreverTaxa_Result TaxMS { get => _taxMS; set => _taxMS = value; }
        /// <summary>
        /// SchStartDate wraps _schDate, while SchEndDate has its own hidden backing field. Both are
        /// nullable, so a range with a start but no end can be held.
        /// </summary>
        public DateTime? SchStartDate { get => _schDate; set => _schDate = value; }
        public DateTime SchStartTime { get => _schStartTime; set => _schStartTime = value; }
        public DateTime SchEndTime { get => _schEndTime; set => _schEndTime = value; }
        public DateTime? SchEndDate { get; set; }

        public bool IsHolliday { get => _isHolliday; set => _isHolliday = value; }
        public string HollidayName { get => _hollidayName; set => _hollidayName = value; }

        /// <summary>
        /// The centre's opening times are kept as text, not as DateTime like SchStartTime and
        /// SchEndTime. Any comparison between them therefore needs a parse with a fixed format
        /// first.
        /// </summary>
        public string SchCenterStartTime { get => _schCenterStartTime; set => _schCenterStartTime = value; }
        public string SchCenterEndTime { get => _schCenterEndTime; set => _schCenterEndTime = value; }

        /// <summary>
        /// The chosen id is held as a string, while the booking methods take Guid? for profId,
        /// recId and proId. A caller must convert it with Guid.Parse or Guid.TryParse before
        /// passing it on, and an empty string fails that conversion.
        /// </summary>
        public string ChoosedProIdSpaceId { get => _choosedProId; set => _choosedProId = value; }
        public string ChoosedProSpaceName { get => _choosedProName; set => _choosedProName = value; }

        /// <summary>
        /// The property says grid while its field says tree, but both names refer to the same
        /// stored int, so search for either when tracing its use.
        /// </summary>
        public int CurrentStep3MsGridItemIndex { get => _currentStep3MsTreeItemIndex; set => _currentStep3MsTreeItemIndex = value; }

        public List<Scheduling> SchedulingsMS { get => _schedulingsMS; set => _schedulingsMS = value; }
        public int DaysSelected { get => _daysSelected; set => _daysSelected = value; }
        public bool ChoosedWeekDays { get => _choosedWeekDays; set => _choosedWeekDays = value; }
        public bool Sunday { get => _choosedSun; set => _choosedSun = value; }
        public bool Monday { get => _choosedMon; set => _choosedMon = value; }
        public bool Tuesday { get => _choosedTue; set => _choosedTue = value; }
        public bool Wednesday { get => _choosedWed; set => _choosedWed = value; }
        public bool Thursday { get => _choosedThu; set => _choosedThu = value; }
        public bool Friday { get => _choosedFri; set => _choosedFri = value; }
        public bool Saturday { get => _choosedSat; set => _choosedSat = value; }
        public List<spo_selectInscreverTaxa_Result> CurrentTaxChoosed { get => _currentTaxChoosed; set => _currentTaxChoosed = value; }

        #endregion

        /// <summary>
        /// TaxType, TaxQuant, TaxUnidMed and TaxPrice hold text and are not read by the insert
        /// methods, which send INS_QUANT and INS_PRECO instead. Quantity and price must be parsed
        /// with a known culture before any arithmetic, since a decimal comma and a decimal point
        /// parse differently.
        /// </summary>
        private string _taxType;

        public string TaxType { get => _taxType; set => _taxType = value; }

        private string _taxQuant;

        public string TaxQuant { get => _taxQuant; set => _taxQuant = value; }

        private string _taxUnidMed;

        public string TaxUnidMed { get => _taxUnidMed; set => _taxUnidMed = value; }

        private string _taxPrice;

        public string TaxPrice { get => _taxPrice; set => _taxPrice = value; }

        /// <summary>
        /// Lists only projects that have fees.
        /// </summary>
        public static List<spo_selectInscreverProjecto_Result> GetAllProjects(string cenid)
        {
            List<spo_selectInscreverProjecto_Result> list = null;

            try
            {
                // Delegates with so_com_taxas set to true. The bare throw; in the catch rethrows
                // without resetting the stack trace, so any error reaches the caller exactly as
                // the inner overload raised it.
                list = GetAllProjects(cenid, true);
            }
            catch
            {
                throw;
            }

            return list;
        }

        public static List<spo_selectInscreverProjecto_Result> GetAllProjects(string cenid, bool so_com_taxas)
        {
            List<spo_selectInscreverProjecto_Result> list = null;

            try
            {
                // Each call opens its own context and disposes it on leaving the using block. This
                // read therefore runs on its own connection, outside any transaction held by a
                // caller's context.
                using (ESDataModel context = EFLoader.LoadInstance())
                {
                    // int.MaxValue lifts the command time limit so long procedure runs are not cut
                    // off.
                    context.Database.CommandTimeout = int.MaxValue;
                    // ToList runs the procedure and copies its rows while the context is still
                    // open. Returning the procedure's result directly would leave it to be read
                    // after the using block has disposed the context, and that read fails.
                    list = context.spo_selectInscreverProjecto(cenid, so_com_taxas).ToList();
                }
            }
            catch
            {
                throw;
            }

            return list;            
        }
        
        /// <summary>
        /// Fetches the fees that can be chosen for a project. pid must be a Guid string, and indid
        /// is optional. Any failure, including a bad Guid, is swallowed and returns null, so
        /// callers must check for null.
        /// </summary>
        public static List<spo_selectInscreverTaxa_Result> GetProjectTax(string cenid, string pid, int? prolevel, string indid, int? seguid, bool novaInscricao)
        {
            List<spo_selectInscreverTaxa_Result> list = null;

            try
            {
                // new Guid throws ArgumentNullException for a null pid and FormatException for a
                // malformed one. The empty catch below turns either into a null return before any
                // database work happens.
                Guid projectId = new Guid(pid);
                Guid? individuoId = null;

                // Only null skips the parse. An empty string for indid still reaches new Guid and
                // throws, which also ends in a null list rather than in a call with no individual.
                if (indid != null)
                {
                    individuoId = new Guid(indid);
                }

                using (ESDataModel context = EFLoader.LoadInstance())
                {
                    context.Database.CommandTimeout = int.MaxValue;
                    // Nullable arguments such as prolevel, seguid and individuoId go to the
                    // procedure as database nulls when they have no value. The result is copied
                    // with ToList before the context is disposed.
                    list = context.spo_selectInscreverTaxa(cenid, projectId, prolevel, individuoId, seguid, novaInscricao).ToList();
                }
            }
            catch
            {

            }

            // A null return means the call failed, while an empty list means the procedure ran and
            // gave no fees, so callers must treat the two cases differently.
            return list;
        }
        
        /// <summary>
        /// Shorthand that passes no individual id and fixes _espera to false. Callers that need to
        /// send an individual or _espera true must call the longer overload.
        /// </summary>
        public static List<spo_selectInscreverTaxaHorarios_Result> GetProjectSchedule(string cenid, Guid? projectId, Guid? taxId, string taxUnidut, 
                                                                                        int? taxNxPsemanaHor, DateTime? dtIni)
        {
            return GetProjectSchedule(cenid, projectId, taxId, taxUnidut, taxNxPsemanaHor, dtIni, null, false);
        }
        
        /// <summary>
        /// A missing per-week count is sent as 0.
        /// </summary>
        public static List<spo_selectInscreverTaxaHorarios_Result> GetProjectSchedule(string cenid, Guid? projectId, Guid? taxId, string taxUnidut,
                                                                                        int? taxNxPsemanaHor, DateTime? dtIni, Guid? _indID, bool? _espera)
        {
            List<spo_selectInscreverTaxaHorarios_Result> list = null;

            try
            {
                using (ESDataModel context = EFLoader.LoadInstance())
                {
                    context.Database.CommandTimeout = int.MaxValue;
                    // The seventh procedure argument is fixed to null, so neither overload can set
                    // it. dtIni is passed with its time part, if any, untouched.
                    list = context.spo_selectInscreverTaxaHorarios(cenid, projectId, taxId, taxUnidut, taxNxPsemanaHor.GetValueOrDefault(0), dtIni, null, _indID, _espera).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Failures propagate instead of being swallowed, so unlike GetProjectTax a returned
            // list is never null. An empty list means the procedure found no rows.
            return list;
        }

        /// <summary>
        /// The step number, project id, centre id and description fields start at 0 or null.
        /// Nothing in this class advances the step, so its value is whatever the caller last set.
        /// </summary>
        private int _projectEnrollementStep;

        private string _projectID;
        private string _projectCenterID;
        private string _projectDesc;
        #endregion

  

        #region .: Inscrever User :.

        /// <summary>
        /// Works out when an enrolment ends from its start and the fee. The fee's renewal unit is
        /// used when it has one and is not Horas. Otherwise the billing unit is used. The result is
        /// null when the fee has no tax_inicio.
        /// </summary>
        public static DateTime? GetInsTermino(DateTime? _insInicio, spo_selectUserCentrosTipoProjetoTaxas_Result _taxa)
        {
            // _insInicio is read with .Value in the tax_inicio branch, so a null start with a fee
            // that has tax_inicio throws InvalidOperationException. The special-season branch
            // accepts a null start, because its SQL date comparisons with null are never true.
            DateTime? new_ins_termino = null;

            // This context stays open while LastDayofPeriod runs, and that method opens a second
            // one for its table lookups, so two connections can be held at the same time.
            using (ESDataModel context = EFLoader.LoadInstance())
            {
                // A fee renewed by special season whose start falls outside every ordinary season
                // (no special code) takes the end of the ordinary season covering today. If no
                // such season exists, the failed lookup is swallowed and null is returned.
                if (_taxa.tax_unidmedren != null && _taxa.tax_unidmedren.ToString().ToUpper() == Tax_UnidMedRen.Epoca_Especial.ToString().ToUpper() &&
                    !context.spoepocas.Any(p => p.epo_inicio <= _insInicio && p.epo_termino >= _insInicio && p.epo_especial == ""))
                {
                    try
                    {
                        // The season is found by today's date, not by _insInicio, so the result
                        // depends on the day the code runs. When two ordinary seasons cover today,
                        // whichever row the database returns first wins.
                        new_ins_termino = context.spoepocas.FirstOrDefault(p => p.epo_inicio <= DateTime.Today && p.epo_termino >= DateTime.Today && p.epo_especial == "").epo_termino;
                    }
                    catch { }
                }
                else if (_taxa.tax_inicio.HasValue)
                {
                    // The check ignores letter case, so a stored value that spells Horas in any
                    // case takes the else branch. A null renewal unit takes that branch too.
                    if (_taxa.tax_unidmedren != null && !Tax_UnidMedRen.Horas.ToString().Equals(_taxa.tax_unidmedren.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        // tax_termino and tax_tipo must be set here. Enum.Parse throws if the
                        // stored codes do not match enum member names.
                        new_ins_termino = LastDayofPeriod(0, _insInicio.Value,
                        _taxa.tax_termino.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), _taxa.tax_tipo), (Tax_UnidMedRen)Enum.Parse(typeof(Tax_UnidMedRen), _taxa.tax_unidmedren),
                        _taxa.tax_ndias, _taxa.tax_epoespecial);
                    }
                    else
                    {
                        // Hour-based fees go through the billing-unit overload, where Horas means
                        // a span of tax_ndias days.
                        new_ins_termino = LastDayofPeriod(0, _insInicio.Value,
                        _taxa.tax_termino.Value, (Tax_Tipo)Enum.Parse(typeof(Tax_Tipo), _taxa.tax_tipo), (Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), _taxa.tax_unidmed),
                        _taxa.tax_ndias);
                    }
                }
            }

            return new_ins_termino;
        }


        /// <summary>
        /// Defaults to false. Only the bool constructor and the NeedAssistantInProjectEnrollement
        /// setter change it.
        /// </summary>
        private bool _needAssistanInProjectEnrollement;

        public bool NeedAssistantInProjectEnrollement
        {
            get { return _needAssistanInProjectEnrollement; }
            set { _needAssistanInProjectEnrollement = value; }
        }

        public int ProjectEnrollementStep
        {
            get { return _projectEnrollementStep; }
            set { _projectEnrollementStep = value; }
        }

        public string ProjectID
        {
            get { return _projectID; }
            set { _projectID = value; }
        }

        public string ProjectCenterID
        {
            get { return _projectCenterID; }
            set { _projectCenterID = value; }
        }

        public string ProjectDesc
        {
            get { return _projectDesc; }
            set { _projectDesc = value; }
        }

        private bool _viewNewTax;

        public bool ViewProjectNewTaxes
        {
            get { return _viewNewTax; }
            set { _viewNewTax = value; }
        }

        /// <summary>
        /// Every constructor leaves the rest of the state at its defaults: Step3Type is None,
        /// nullable dates and lists are null, and the enrolment properties used by the inserts are
        /// unset.
        /// </summary>
        public ProjectAndUserEnrollement()
        {
            
        }

        public ProjectAndUserEnrollement(bool needAssistant)
        {
            NeedAssistantInProjectEnrollement = needAssistant;
            
        }

        public ProjectAndUserEnrollement(string projId)
        {
            ProjectID = projId;
        }

        /// <summary>
        /// The only constructor that sets ViewProjectNewTaxes; every other one leaves it false.
        /// </summary>
        public ProjectAndUserEnrollement(string projId, string projDesc, bool viewProjectNewTaxes)
        {
            ProjectDesc = projDesc;
            ProjectID = projId;
            ViewProjectNewTaxes = viewProjectNewTaxes;
        }

        public ProjectAndUserEnrollement(string projId, string projDesc)
        {
            ProjectDesc = projDesc;
            ProjectID = projId;
        }

        /// <summary>
        /// The only constructor that fills ProjectCenterID; the others leave it null.
        /// </summary>
        public ProjectAndUserEnrollement(string projId, string projDesc, string centerId)
        {
            ProjectDesc = projDesc;
            ProjectID = projId;
            ProjectCenterID = centerId;
        }

        /// <summary>
        /// Fills the enrolment fields for a company (ENT_ID) enrolment, then runs the stored insert
        /// with them. IND_ID keeps whatever value the instance already had.
        /// </summary>
        public void InsertEntidadeInscricao(ref ESDataModel Fe, Guid? _IDUSER, Guid? _ENT_ID, Guid? _CPR_ID, string _PRO_NOME, Guid? _TAX_ID, int? _TAX_PONTOSINS, Guid? _PRM_ID, string _INSTIPO, DateTime? _INS_INICIO, DateTime? _INS_TERMINO, decimal? _INS_PRECO, decimal? _INS_QUANT, Guid? _INS_RESPINDID, int? _INS_DESCOD, decimal? _INS_DESPERC, int? _INS_DESFAMCOD, decimal? _INS_DESFAMPERC, int? _INS_DESPROCOD1, decimal? _INS_DESPROPERC1, System.Int16? _INS_DESPRONPER1, int? _INS_DESPROPON1, int? _INS_DESPROCOD2, decimal? _INS_DESPROPERC2, System.Int16? _INS_DESPRONPER2, int? _INS_DESPROPON2, int? _INS_DESPROCOD3, decimal? _INS_DESPROPERC3, System.Int16? _INS_DESPRONPER3, int? _INS_DESPROPON3, int? _INS_DESPROCOD4, decimal? _INS_DESPROPERC4, System.Int16? _INS_DESPRONPER4, int? _INS_DESPROPON4, int? _INS_DESPROCOD5, decimal? _INS_DESPROPERC5, System.Int16? _INS_DESPRONPER5, int? _INS_DESPROPON5, int? _INS_DESPROCOD6, decimal? _INS_DESPROPERC6, System.Int16? _INS_DESPRONPER6, int? _INS_DESPROPON6, int? _INS_IVACOD, decimal? _INS_IVAPERC, int? _INS_MPID, string _INS_PROTEMP, decimal? _INS_PERCEMP, Guid? _INS_RESPENTID, Guid? _PROID)
        {
            // Each argument overwrites its property even when null, so passing null clears an
            // earlier value. Properties with no argument here, such as INS_OBS, INS_CACIFO,
            // INS_NPERIODOS, INS_NPAGAM, INS_RENOVOUDE, INS_COBRADOR and IND_DTNASC, keep what the
            // caller assigned beforehand and are sent as they stand.
            IDUSER = _IDUSER;
            ENT_ID = _ENT_ID;
            CPR_ID = _CPR_ID;
            PRO_NOME = _PRO_NOME;
            TAX_ID = _TAX_ID;
            TAX_PONTOSINS = _TAX_PONTOSINS;
            PRM_ID = _PRM_ID;
            INSTIPO = _INSTIPO;
            INS_INICIO = _INS_INICIO;
            INS_TERMINO = _INS_TERMINO;
            INS_PRECO = _INS_PRECO;
            INS_QUANT = _INS_QUANT;
            INS_RESPINDID = _INS_RESPINDID;
            INS_DESCOD = _INS_DESCOD;
            INS_DESPERC = _INS_DESPERC;
            INS_DESFAMCOD = _INS_DESFAMCOD;
            INS_DESFAMPERC = _INS_DESFAMPERC;
            INS_DESPROCOD1 = _INS_DESPROCOD1;
            INS_DESPROPERC1 = _INS_DESPROPERC1;
            INS_DESPRONPER1 = _INS_DESPRONPER1;
            INS_DESPROPON1 = _INS_DESPROPON1;
            INS_DESPROCOD2 = _INS_DESPROCOD2;
            INS_DESPROPERC2 = _INS_DESPROPERC2;
            INS_DESPRONPER2 = _INS_DESPRONPER2;
            INS_DESPROPON2 = _INS_DESPROPON2;
            INS_DESPROCOD3 = _INS_DESPROCOD3;
            INS_DESPROPERC3 = _INS_DESPROPERC3;
            INS_DESPRONPER3 = _INS_DESPRONPER3;
            INS_DESPROPON3 = _INS_DESPROPON3;
            INS_DESPROCOD4 = _INS_DESPROCOD4;
            INS_DESPROPERC4 = _INS_DESPROPERC4;
            INS_DESPRONPER4 = _INS_DESPRONPER4;
            INS_DESPROPON4 = _INS_DESPROPON4;
            INS_DESPROCOD5 = _INS_DESPROCOD5;
            INS_DESPROPERC5 = _INS_DESPROPERC5;
            INS_DESPRONPER5 = _INS_DESPRONPER5;
            INS_DESPROPON5 = _INS_DESPROPON5;
            INS_DESPROCOD6 = _INS_DESPROCOD6;
            INS_DESPROPERC6 = _INS_DESPROPERC6;
            INS_DESPRONPER6 = _INS_DESPRONPER6;
            INS_DESPROPON6 = _INS_DESPROPON6;
            INS_IVACOD = _INS_IVACOD;
            INS_IVAPERC = _INS_IVAPERC;
            INS_MPID = _INS_MPID;
            INS_PROTEMP = _INS_PROTEMP;
            INS_PERCEMP = _INS_PERCEMP;
            INS_RESPENTID = _INS_RESPENTID;
            // The _PROID argument fills PROF_ID, which the procedure call passes in its own
            // position after the first run of literal nulls.
            PROF_ID = _PROID;
            // The short overload reads only the properties, never these arguments, so every
            // assignment above must come before this call.
            InsertEntidadeInscricao(ref Fe);
        }

        /// <summary>
        /// Runs spo_insertIndividuoInscricao with the instance fields. It sets
        /// InsertedEnrollementId, ExtraEnrollementId and InsertedSocioN from the outcome. All work
        /// is done on the caller's context, so it joins any transaction open there.
        /// </summary>
        public void InsertEntidadeInscricao(ref ESDataModel Fe)
        {
            try
            {
                // Entity Framework binds each ObjectParameter to the procedure's parameter of the
                // same name, so these names must match exactly.
                ObjectParameter vInd = new ObjectParameter("IND_SOCION", typeof(int));
                // IND_SOCION is passed in and out. A member number already held is sent to the
                // procedure, and the one it returns replaces it.
                if (InsertedSocioN != null) vInd.Value = InsertedSocioN;
                // vInscricaoFinal has no value until the procedure sets it. If it is still null
                // when read after a RETVALUE of 0, ToString throws NullReferenceException.
                ObjectParameter vInscricaoFinal = new ObjectParameter("INS_ID", typeof(Guid));
                List<spo_insertIndividuoInscricao_Result> inscricaoFinal = null;

                // Arguments are positional and must follow the procedure's parameter order. The
                // literal nulls and the false fill slots this class has no property for. The same
                // call appears in InsertIndividuoInscricao, so a new property must replace the
                // matching literal in both places.
                inscricaoFinal = Fe.spo_insertIndividuoInscricao(
                                                                    IDUSER,
                                                                    IND_ID,
                                                                    ENT_ID,
                                                                    CPR_ID,
                                                                    PRO_NOME,
                                                                    TAX_ID,
                                                                    TAX_PONTOSINS,
                                                                    PRM_ID,
                                                                    INSTIPO,
                                                                    INS_INICIO,
                                                                    INS_TERMINO,
                                                                    INS_PRECO,
                                                                    INS_QUANT,
                                                                    INS_RESPINDID,
                                                                    INS_DESCOD,
                                                                    INS_DESPERC,
                                                                    INS_DESFAMCOD,
                                                                    INS_DESFAMPERC,
                                                                    INS_DESPROCOD1,
                                                                    INS_DESPROPERC1,
                                                                    INS_DESPRONPER1,
                                                                    INS_DESPROPON1,
                                                                    INS_DESPROCOD2,
                                                                    INS_DESPROPERC2,
                                                                    INS_DESPRONPER2,
                                                                    INS_DESPROPON2,
                                                                    INS_DESPROCOD3,
                                                                    INS_DESPROPERC3,
                                                                    INS_DESPRONPER3,
                                                                    INS_DESPROPON3,
                                                                    INS_DESPROCOD4,
                                                                    INS_DESPROPERC4,
                                                                    INS_DESPRONPER4,
                                                                    INS_DESPROPON4,
                                                                    INS_DESPROCOD5,
                                                                    INS_DESPROPERC5,
                                                                    INS_DESPRONPER5,
                                                                    INS_DESPROPON5,
                                                                    INS_DESPROCOD6,
                                                                    INS_DESPROPERC6,
                                                                    INS_DESPRONPER6,
                                                                    INS_DESPROPON6,
                                                                    INS_IVACOD,
                                                                    INS_IVAPERC,
                                                                    INS_MPID,
                                                                    INS_PROTEMP,
                                                                    INS_PERCEMP,
                                                                    INS_RESPENTID,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    PROF_ID,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    INS_NPERIODOS,
                                                                    INS_NPAGAM,
                                                                    null,
                                                                    INS_RENOVOUDE,
                                                                    INS_OBS,
                                                                    INS_CACIFO,
                                                                    null,
                                                                    INS_COBRADOR,
                                                                    IND_DTNASC,
                                                                    false,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    vInd,
                                                                    vInscricaoFinal
                                                                 ).ToList();

                // The first result row must exist; an empty result throws here. RETVALUE 0 means
                // success, and any other value leaves an empty Guid and no member number.
                if (inscricaoFinal[0].RETVALUE == 0) // OK
                {
                    // new Guid throws FormatException if the output is not a Guid string. The
                    // procedure has already written by then, so whether its rows stay depends on
                    // the caller's transaction.
                    InsertedEnrollementId = new Guid(vInscricaoFinal.Value.ToString());

                    // Rows after the first carry further enrolments created by the same call. With
                    // a single row, ExtraEnrollementId keeps its earlier value.
                    if(inscricaoFinal.Count > 1)
                    {
                        ExtraEnrollementId = new List<Guid>();

                        for(var x = 1; x < inscricaoFinal.Count; x++)
                        {
                            // INS_ID.Value throws InvalidOperationException when an extra row
                            // carries a null INS_ID.
                            ExtraEnrollementId.Add(inscricaoFinal[x].INS_ID.Value);
                        }
                    }

                    try
                    {
                        // A null or unconvertible output leaves no member number rather than
                        // failing the insert.
                        InsertedSocioN = Convert.ToInt32(vInd.Value);
                    }
                    catch
                    {
                        InsertedSocioN = null;
                    }
                }
                else
                {
                    // The RETVALUE itself is not kept, so callers recognise a failed insert only
                    // by InsertedEnrollementId being Guid.Empty. ExtraEnrollementId keeps whatever
                    // it held before.
                    InsertedEnrollementId = Guid.Empty;
                    InsertedSocioN = null;
                }
            }
            catch (Exception ex) 
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the last day of the period that starts on InitialDate, moved on by up to
        /// nPeriodsNext whole periods while the next period still starts before MaxDate. Fees that
        /// are not Mensalidades end on MaxDate.
        /// </summary>
        public static DateTime? LastDayofPeriod(int nPeriodsNext, DateTime InitialDate, DateTime MaxDate, Tax_Tipo TaxType, Tax_UnidMed TaxUnidMed, int? TaxNDias)
        {
            // AuxDate starts at InitialDate, but every path overwrites it. The start date comes
            // back unchanged only for Unica, or for Horas with TaxNDias 1.
            DateTime AuxDate = InitialDate;
            DateTime? AuxResult = new DateTime?();
            // i counts the extra periods taken. Each loop goes on while the day after the current
            // end is before MaxDate and fewer than nPeriodsNext steps have run, so nPeriodsNext 0
            // means no extra period.
            int i = 1;

            if (TaxType == Tax_Tipo.Mensalidades)
            {
                switch (TaxUnidMed)
                {
                    case Tax_UnidMed.Anos:
                        // The end is 31 December of InitialDate's year, so a start in month 3 ends
                        // on the last day of month 12 of that same year.
                        AuxDate = new DateTime(InitialDate.Year, 12, 31);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            AuxDate = new DateTime(InitialDate.Year, 12, 31);
                            i++;
                        }
                        break;
                    // The end is the day before the first of the month twelve months on. A start
                    // in month 3 ends on the last day of month 2 of the next year.
                    case Tax_UnidMed.Meses:
                        AuxResult = InitialDate.AddMonths(12);
                        AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                        AuxDate = AuxResult.Value.AddDays(-1);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            // Each extra period starts on the first of a month, the day after the
                            // previous end, and so covers twelve whole months. A start in month 3
                            // with one extra period ends on the last day of month 2 two years on,
                            // if MaxDate is later still.
                            AuxResult = AuxDate.AddDays(1).AddMonths(12);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            i++;
                        }
                        break;
                    // The end is the day before the first of the month two months on, so the start
                    // month and the next one are covered. A start on the 15th of month 1 ends on
                    // the last day of month 2.
                    case Tax_UnidMed.Bimestres:
                        AuxResult = InitialDate.AddMonths(2);
                        AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                        AuxDate = AuxResult.Value.AddDays(-1);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            // Worked: take a start on the 15th of month 1, nPeriodsNext 1 and
                            // MaxDate far ahead. The first end is the last day of month 2. The
                            // next period then starts on the 1st of month 3 and ends on the last
                            // day of month 4.
                            AuxResult = AuxDate.AddDays(1).AddMonths(2);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            i++;
                        }
                        break;
                    // No season table is read in this overload; the fee's end date, MaxDate, is
                    // returned as the period end.
                    case Tax_UnidMed.Epocas_Especiais:
                        AuxDate = MaxDate;
                        break;
                    // TaxNDias must have a value, or .Value throws. With 7 days, a start on day 1
                    // ends on day 7.
                    case Tax_UnidMed.Horas:
                        AuxDate = InitialDate.AddDays(TaxNDias.Value - 1);
                        break;
                    case Tax_UnidMed.Trimestres:
                    case Tax_UnidMed.Semestres:
                        // The period bounds come from the spotaxperiodos table, not from
                        // arithmetic. Rows are matched on tpe_tipo against the enum name, ignoring
                        // case, and only rows overlapping InitialDate..MaxDate are loaded.
                        var periodos = new List<spotaxperiodos>();

                        // A separate context is opened even when GetInsTermino already holds one.
                        // The rows are copied into a list, so the walk below runs in memory after
                        // this context is disposed.
                        using (ESDataModel context = EFLoader.LoadInstance())
                        {
                            context.Database.CommandTimeout = int.MaxValue;

                            var sUnidMed = TaxUnidMed.ToString();

                            // The overlap filter keeps a period that began before InitialDate but
                            // ends on or after it, which lets the first lookup below find the
                            // period holding the start.
                            periodos = context.spotaxperiodos.Where(p => p.tpe_tipo.ToUpper() == sUnidMed.ToUpper() && p.tpe_termino >= InitialDate && p.tpe_inicio <= MaxDate).ToList();
                        }

                        // No ordering is applied, so if two loaded periods both contain
                        // InitialDate, the row that FirstOrDefault meets first is used.
                        var AuxResultPeriodosGen = periodos.FirstOrDefault(p => p.tpe_inicio <= InitialDate && p.tpe_termino >= InitialDate);

                        if (AuxResultPeriodosGen != null)
                        {
                            // tpe_termino must hold a value, because the loop test reads it with
                            // .Value and throws on null.
                            DateTime? AuxTermino = AuxResultPeriodosGen.tpe_termino;

                            // Walks from each period's end to the period holding the following
                            // day. A gap in the table stops the walk with a null row, and the
                            // method then returns null.
                            while ((AuxTermino.Value.AddDays(1) < MaxDate) && (AuxResultPeriodosGen != null) && (i <= nPeriodsNext - 1))
                            {
                                AuxResultPeriodosGen = periodos.FirstOrDefault(p => p.tpe_inicio <= AuxTermino.Value.AddDays(1) && p.tpe_termino >= AuxTermino.Value.AddDays(1));

                                if (AuxResultPeriodosGen != null)
                                    AuxTermino = AuxResultPeriodosGen.tpe_termino;

                                // Here the walk is bounded by nPeriodsNext - 1. With nPeriodsNext
                                // 2 it moves on at most once, and with 0 or 1 it never moves past
                                // the starting period.
                                i++;
                            }
                        }
                        
                        if(AuxResultPeriodosGen != null)
                        {
                            AuxDate = AuxResultPeriodosGen.tpe_termino.Value;
                        }
                        else
                        {
                            // Null means no table period covers the chain of dates asked for.
                            return null;
                        }
                        break;
                    // The end is the last day of the start month. A start on the 15th ends on the
                    // month's final day.
                    case Tax_UnidMed.Mensais:
                    case Tax_UnidMed.Sessoes:
                        AuxResult = InitialDate.AddMonths(1);
                        AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                        AuxDate = AuxResult.Value.AddDays(-1);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            // Each extra period adds one calendar month. With a start on the 15th
                            // of month 1 and nPeriodsNext 2, the end moves from month 1 to month 2
                            // to month 3. It stops earlier once the next first of month is not
                            // before MaxDate.
                            AuxResult = AuxDate.AddDays(1).AddMonths(1);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            i++;
                        }
                        break;
                    // The end is the day before the first of the month six months on.
                    case Tax_UnidMed.Semestrais:
                        AuxResult = InitialDate.AddMonths(6);
                        AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                        AuxDate = AuxResult.Value.AddDays(-1);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            // Worked: a start in month 8 first ends on the last day of month 1 of
                            // the next year, and one extra period moves the end to the last day of
                            // month 7.
                            AuxResult = AuxDate.AddDays(1).AddMonths(6);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            i++;
                        }
                        break;
                    // A one-off fee ends on its start day.
                    case Tax_UnidMed.Unica:
                        AuxDate = InitialDate;
                        break;
                    // The end is the day before the first of the month three months on.
                    case Tax_UnidMed.Trimestrais:
                        AuxResult = InitialDate.AddMonths(3);
                        AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                        AuxDate = AuxResult.Value.AddDays(-1);
                        while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                        {
                            // AddMonths carries into the next year, so a start in month 11 first
                            // ends on the last day of month 1 of the following year.
                            AuxResult = AuxDate.AddDays(1).AddMonths(3);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            i++;
                        }
                        break;
                    case Tax_UnidMed.Nenhum:
                        AuxDate = MaxDate;
                        break;
                    // Units with no case of their own end on MaxDate, as Nenhum does.
                    default:
                        AuxDate = MaxDate;
                        break;
                }
            }
            else
            {
                AuxDate = MaxDate;
            }

            // This overload applies no final clamp to MaxDate, so a computed end can lie after it.
            // A Mensais start on the 15th with MaxDate on the 20th of the same month returns the
            // month's last day. Only the Trimestres and Semestres branch returns null.
            return AuxDate;
        }

        /// <summary>
        /// Renewal-unit version of LastDayofPeriod. It adds special seasons, null type and null
        /// unit (both give MaxDate), and a final clamp to MaxDate.
        /// </summary>
        public static DateTime? LastDayofPeriod(int nPeriodsNext, DateTime InitialDate, DateTime MaxDate, Tax_Tipo? TaxType, Tax_UnidMedRen? TaxUnidMedRen, int? TaxNDias, string Tax_epoespecial)
        {
            // The cases follow the billing-unit overload. Mensalidades, Semestral and Trimestral
            // here take the month steps that Mensais, Semestrais and Trimestrais take there, and
            // Epoca_Especial reads the season table instead of returning MaxDate.
            DateTime AuxDate = InitialDate;
            DateTime? AuxResult = new DateTime?();
            int i = 1;
            // A null season code is treated as empty so the season lookup compares strings rather
            // than null.
            if (Tax_epoespecial == null) Tax_epoespecial = "";
            if (TaxType.HasValue && TaxType == Tax_Tipo.Mensalidades)
            {
                if (TaxUnidMedRen.HasValue)
                {
                    switch (TaxUnidMedRen)
                    {
                        case Tax_UnidMedRen.Anos:
                            AuxDate = new DateTime(InitialDate.Year, 12, 31);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxDate = new DateTime(InitialDate.Year, 12, 31);
                                i++;
                            }
                            break;
                        case Tax_UnidMedRen.Meses:
                            AuxResult = InitialDate.AddMonths(12);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxResult = AuxDate.AddDays(1).AddMonths(12);
                                AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                                AuxDate = AuxResult.Value.AddDays(-1);
                                i++;
                            }
                            break;
                        case Tax_UnidMedRen.Bimestres:
                            AuxResult = InitialDate.AddMonths(2);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxResult = AuxDate.AddDays(1).AddMonths(2);
                                AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                                AuxDate = AuxResult.Value.AddDays(-1);
                                i++;
                            }
                            break;
                        // The season must contain InitialDate and carry exactly the fee's season
                        // code. When none matches, an exception stops the enrolment instead of
                        // returning a date.
                        case Tax_UnidMedRen.Epoca_Especial:
                            spoepocas epoca = null;

                            using (ESDataModel context = EFLoader.LoadInstance())
                            {
                                context.Database.CommandTimeout = int.MaxValue;
                                // Equality with Tax_epoespecial, made empty above when null, is
                                // translated to SQL. A fee with no season code therefore matches
                                // only seasons stored with an empty code, and a season whose code
                                // is null never matches.
                                epoca = context.spoepocas.Where(E => E.epo_inicio <= InitialDate && E.epo_termino >= InitialDate && E.epo_especial == Tax_epoespecial).FirstOrDefault();
                            }

                            if (epoca != null)
                            {
                                // epo_termino.Value throws InvalidOperationException if the
                                // matching season has no end date.
                                AuxDate = epoca.epo_termino.Value;
                            }
                            else
                            {
                                // GetInsTermino does not catch this exception when it calls this
                                // method, so the exception goes on to that method's caller.
                                throw new Exception("A data de inicio indicada não é abrangida por nenhuma época");
                            }
                            break;
                        case Tax_UnidMedRen.Horas:
                            // TaxNDias must have a value or .Value throws. A TaxNDias of 0 gives
                            // the day before the start, which the final clamp leaves alone when
                            // MaxDate is later.
                            AuxDate = InitialDate.AddDays(TaxNDias.Value - 1);
                            break;
                        // Same table walk as the billing-unit version. Any missing period yields
                        // null.
                        case Tax_UnidMedRen.Trimestres:
                        case Tax_UnidMedRen.Semestres:
                            var periodos = new List<spotaxperiodos>();

                            using (ESDataModel context = EFLoader.LoadInstance())
                            {
                                context.Database.CommandTimeout = int.MaxValue;

                                // The HasValue check above guarantees a value, so ToString gives
                                // the member name, which is compared with tpe_tipo ignoring case.
                                var sUnidMed = TaxUnidMedRen.ToString();

                                periodos = context.spotaxperiodos.Where(p => p.tpe_tipo.ToUpper() == sUnidMed.ToUpper() && p.tpe_termino >= InitialDate && p.tpe_inicio <= MaxDate).ToList();
                            }

                            var AuxResultPeriodosRen = periodos.FirstOrDefault(p => p.tpe_inicio <= InitialDate && p.tpe_termino >= InitialDate);

                            if (AuxResultPeriodosRen != null)
                            {
                                DateTime? AuxTermino = AuxResultPeriodosRen.tpe_termino;

                                // This walk allows up to nPeriodsNext further periods, one more
                                // than the billing-unit overload. With nPeriodsNext 1 it may move
                                // once, into the period holding the day after the first end.
                                while ((AuxTermino.Value.AddDays(1) < MaxDate) && (AuxResultPeriodosRen != null) && (i <= nPeriodsNext))
                                {
                                    AuxResultPeriodosRen = periodos.FirstOrDefault(p => p.tpe_inicio <= AuxTermino.Value.AddDays(1) && p.tpe_termino >= AuxTermino.Value.AddDays(1));

                                    if (AuxResultPeriodosRen != null)
                                        AuxTermino = AuxResultPeriodosRen.tpe_termino;

                                    i++;
                                }
                            }

                            if (AuxResultPeriodosRen != null)
                            {
                                AuxDate = AuxResultPeriodosRen.tpe_termino.Value;
                            }
                            else
                            {
                                return null;
                            }

                            break;
                        case Tax_UnidMedRen.Mensalidades:
                            // A start on the 15th ends on the last day of that month, and each
                            // extra period adds one calendar month.
                            AuxResult = InitialDate.AddMonths(1);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxResult = AuxDate.AddDays(1).AddMonths(1);
                                AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                                AuxDate = AuxResult.Value.AddDays(-1);
                                i++;
                            }
                            break;
                        case Tax_UnidMedRen.Semestral:
                            // A start in month 1 ends on the last day of month 6.
                            AuxResult = InitialDate.AddMonths(6);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxResult = AuxDate.AddDays(1).AddMonths(6);
                                AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                                AuxDate = AuxResult.Value.AddDays(-1);
                                i++;
                            }
                            break;
                        case Tax_UnidMedRen.Trimestral:
                            // A start in month 2 ends on the last day of month 4.
                            AuxResult = InitialDate.AddMonths(3);
                            AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                            AuxDate = AuxResult.Value.AddDays(-1);
                            while ((AuxDate.AddDays(1) < MaxDate) && (i <= nPeriodsNext))
                            {
                                AuxResult = AuxDate.AddDays(1).AddMonths(3);
                                AuxResult = new DateTime(AuxResult.Value.Year, AuxResult.Value.Month, 1);
                                AuxDate = AuxResult.Value.AddDays(-1);
                                i++;
                            }
                            break;
                        // Renewal units with no case of their own end on MaxDate before the clamp
                        // below.
                        default:
                            AuxDate = MaxDate;
                            break;
                    }
                }
                else
                {
                    AuxDate = MaxDate;
                }
            }
            else
            {
                AuxDate = MaxDate;
            }

            // The computed end never passes MaxDate, as long as MaxDate is not before the start.
            // When MaxDate is earlier than the start, the computed date is kept.
            if (MaxDate.Date >= InitialDate.Date && MaxDate.Date < AuxDate)
            {
                // Worked: a Mensalidades start on the 15th of month 1 with MaxDate on the 20th
                // computes the 31st, and the clamp returns the 20th. MaxDate is assigned with its
                // own time of day, while the test compares only its date.
                AuxDate = MaxDate;
            }

            // Only the Trimestres and Semestres path returns null; a missing season makes
            // Epoca_Especial throw instead.
            return AuxDate;
        }

        /// <summary>
        /// InsertedEnrollementId is Guid.Empty until a successful insert, and again after a failed
        /// one. InsertedSocioN is both input and output: its current value is sent to the
        /// procedure, then replaced by the returned number, or by null when none comes back.
        /// </summary>
        public Guid InsertedEnrollementId { get; set; }
        /// <summary>
        /// Replaced only when the result has more than one row, so an instance reused for a second
        /// insert can still hold ids from the first.
        /// </summary>
        public List<Guid> ExtraEnrollementId { get; set; }
        public int? InsertedSocioN { get; set; }        

        public bool? EmiteAbatimento { get; set; }
        public decimal? ValorAbatimento { get; set; }
        public decimal? ValorAcrescimo { get; set; }
        public int Resultado { get; set; }

        /// <summary>
        /// Both insert methods send all of these properties as spo_insertIndividuoInscricao
        /// arguments on every call. A value left from an earlier use of the same instance therefore
        /// goes into the next insert unless it is reassigned.
        /// </summary>
        public Guid? IDUSER { get; set; }
        /// <summary>
        /// IND_ID and ENT_ID are always both sent. The company overload sets only ENT_ID and the
        /// individual one sets only IND_ID, so an instance used for one kind and then the other
        /// sends both ids.
        /// </summary>
        public Guid? IND_ID { get; set; }
        public Guid? ENT_ID { get; set; }
        public Guid? CPR_ID { get; set; }
        public string PRO_NOME { get; set; }
        public Guid? TAX_ID { get; set; }
        public int? TAX_PONTOSINS { get; set; }
        public Guid? PRM_ID { get; set; }
        public string INSTIPO { get; set; }
        public DateTime? INS_INICIO { get; set; }
        public DateTime? INS_TERMINO { get; set; }
        public decimal? INS_PRECO { get; set; }
        public decimal? INS_QUANT { get; set; }
        public Guid? INS_RESPINDID { get; set; }
        public int? INS_DESCOD { get; set; }
        public decimal? INS_DESPERC { get; set; }
        public int? INS_DESFAMCOD { get; set; }
        public decimal? INS_DESFAMPERC { get; set; }
        public int? INS_DESPROCOD1 { get; set; }
        public decimal? INS_DESPROPERC1 { get; set; }
        public short? INS_DESPRONPER1 { get; set; }
        public int? INS_DESPROPON1 { get; set; }
        public int? INS_DESPROCOD2 { get; set; }
        public decimal? INS_DESPROPERC2 { get; set; }
        public short? INS_DESPRONPER2 { get; set; }
        public int? INS_DESPROPON2 { get; set; }
        public int? INS_DESPROCOD3 { get; set; }
        public decimal? INS_DESPROPERC3 { get; set; }
        public short? INS_DESPRONPER3 { get; set; }
        public int? INS_DESPROPON3 { get; set; }
        public int? INS_DESPROCOD4 { get; set; }
        public decimal? INS_DESPROPERC4 { get; set; }
        public short? INS_DESPRONPER4 { get; set; }
        public int? INS_DESPROPON4 { get; set; }
        public int? INS_DESPROCOD5 { get; set; }
        public decimal? INS_DESPROPERC5 { get; set; }
        public short? INS_DESPRONPER5 { get; set; }
        public int? INS_DESPROPON5 { get; set; }
        public int? INS_DESPROCOD6 { get; set; }
        public decimal? INS_DESPROPERC6 { get; set; }
        public short? INS_DESPRONPER6 { get; set; }
        public int? INS_DESPROPON6 { get; set; }
        public int? INS_IVACOD { get; set; }
        public decimal? INS_IVAPERC { get; set; }
        public int? INS_MPID { get; set; }
        public string INS_PROTEMP { get; set; }
        public decimal? INS_PERCEMP { get; set; }
        public Guid? INS_RESPENTID { get; set; }
        public string INS_OBS { get; set; }
        public int? INS_CACIFO { get; set; }
        public Guid? PROF_ID { get; set; }
        public Guid? INS_TRANSFERENCIA { get; set; }
        public Guid? INS_RENOVOUDE { get; set; }
        public int? INS_NPAGAM { get; set; }
        public decimal? INS_NPERIODOS { get; set; }
        public Guid? INS_COBRADOR { get; set; }
        /// <summary>
        /// Neither long overload sets IND_DTNASC, so it must be assigned directly before the insert
        /// if the procedure is to receive it.
        /// </summary>
        public DateTime? IND_DTNASC { get; set; }

        /// <summary>
        /// Individual-member version of the enrolment insert. It sets IND_ID instead of ENT_ID,
        /// which keeps its earlier value.
        /// </summary>
        public void InsertIndividuoInscricao(ref ESDataModel Fe, Guid? _IDUSER, Guid? _IND_ID, Guid? _CPR_ID, string _PRO_NOME, Guid? _TAX_ID, int? _TAX_PONTOSINS, Guid? _PRM_ID, string _INSTIPO, DateTime? _INS_INICIO, DateTime? _INS_TERMINO, decimal? _INS_PRECO, decimal? _INS_QUANT, Guid? _INS_RESPINDID, int? _INS_DESCOD, decimal? _INS_DESPERC, int? _INS_DESFAMCOD, decimal? _INS_DESFAMPERC, int? _INS_DESPROCOD1, decimal? _INS_DESPROPERC1, System.Int16? _INS_DESPRONPER1, int? _INS_DESPROPON1, int? _INS_DESPROCOD2, decimal? _INS_DESPROPERC2, System.Int16? _INS_DESPRONPER2, int? _INS_DESPROPON2, int? _INS_DESPROCOD3, decimal? _INS_DESPROPERC3, System.Int16? _INS_DESPRONPER3, int? _INS_DESPROPON3, int? _INS_DESPROCOD4, decimal? _INS_DESPROPERC4, System.Int16? _INS_DESPRONPER4, int? _INS_DESPROPON4, int? _INS_DESPROCOD5, decimal? _INS_DESPROPERC5, System.Int16? _INS_DESPRONPER5, int? _INS_DESPROPON5, int? _INS_DESPROCOD6, decimal? _INS_DESPROPERC6, System.Int16? _INS_DESPRONPER6, int? _INS_DESPROPON6, int? _INS_IVACOD, decimal? _INS_IVAPERC, int? _INS_MPID, string _INS_PROTEMP, decimal? _INS_PERCEMP, Guid? _INS_RESPENTID, Guid? _PROID)
        {
            IDUSER = _IDUSER;
            // IND_ID takes the place of the ENT_ID assignment in the company overload; every other
            // assignment matches that one line for line.
            IND_ID = _IND_ID;
            CPR_ID = _CPR_ID;
            PRO_NOME = _PRO_NOME;
            TAX_ID = _TAX_ID;
            TAX_PONTOSINS = _TAX_PONTOSINS;
            PRM_ID = _PRM_ID;
            INSTIPO = _INSTIPO;
            INS_INICIO = _INS_INICIO;
            INS_TERMINO = _INS_TERMINO;
            INS_PRECO = _INS_PRECO;
            INS_QUANT = _INS_QUANT;
            INS_RESPINDID = _INS_RESPINDID;
            INS_DESCOD = _INS_DESCOD;
            INS_DESPERC = _INS_DESPERC;
            INS_DESFAMCOD = _INS_DESFAMCOD;
            INS_DESFAMPERC = _INS_DESFAMPERC;
            INS_DESPROCOD1 = _INS_DESPROCOD1;
            INS_DESPROPERC1 = _INS_DESPROPERC1;
            INS_DESPRONPER1 = _INS_DESPRONPER1;
            INS_DESPROPON1 = _INS_DESPROPON1;
            INS_DESPROCOD2 = _INS_DESPROCOD2;
            INS_DESPROPERC2 = _INS_DESPROPERC2;
            INS_DESPRONPER2 = _INS_DESPRONPER2;
            INS_DESPROPON2 = _INS_DESPROPON2;
            INS_DESPROCOD3 = _INS_DESPROCOD3;
            INS_DESPROPERC3 = _INS_DESPROPERC3;
            INS_DESPRONPER3 = _INS_DESPRONPER3;
            INS_DESPROPON3 = _INS_DESPROPON3;
            INS_DESPROCOD4 = _INS_DESPROCOD4;
            INS_DESPROPERC4 = _INS_DESPROPERC4;
            INS_DESPRONPER4 = _INS_DESPRONPER4;
            INS_DESPROPON4 = _INS_DESPROPON4;
            INS_DESPROCOD5 = _INS_DESPROCOD5;
            INS_DESPROPERC5 = _INS_DESPROPERC5;
            INS_DESPRONPER5 = _INS_DESPRONPER5;
            INS_DESPROPON5 = _INS_DESPROPON5;
            INS_DESPROCOD6 = _INS_DESPROCOD6;
            INS_DESPROPERC6 = _INS_DESPROPERC6;
            INS_DESPRONPER6 = _INS_DESPRONPER6;
            INS_DESPROPON6 = _INS_DESPROPON6;
            INS_IVACOD = _INS_IVACOD;
            INS_IVAPERC = _INS_IVAPERC;
            INS_MPID = _INS_MPID;
            INS_PROTEMP = _INS_PROTEMP;
            INS_PERCEMP = _INS_PERCEMP;
            INS_RESPENTID = _INS_RESPENTID;
            PROF_ID = _PROID;
            // The short overload reads only the properties, so all assignments must precede this
            // call, as in the company version.
            InsertIndividuoInscricao(ref Fe);
        }

        /// <summary>
        /// Runs the same spo_insertIndividuoInscricao call, argument for argument, as
        /// InsertEntidadeInscricao(ref ESDataModel), and fills InsertedEnrollementId,
        /// ExtraEnrollementId and InsertedSocioN the same way. A change to one call has to be
        /// copied into the other.
        /// </summary>
        public void InsertIndividuoInscricao(ref ESDataModel Fe)
        {
            try
            {
                ObjectParameter vInd = new ObjectParameter("IND_SOCION", typeof(int));
                if (InsertedSocioN != null) vInd.Value = InsertedSocioN;
                ObjectParameter vInscricaoFinal = new ObjectParameter("INS_ID", typeof(Guid));
                List<spo_insertIndividuoInscricao_Result> inscricaoFinal = null;

                inscricaoFinal = Fe.spo_insertIndividuoInscricao(
                                                                    IDUSER,
                                                                    IND_ID,
                                                                    ENT_ID,
                                                                    CPR_ID,
                                                                    PRO_NOME,
                                                                    TAX_ID,
                                                                    TAX_PONTOSINS,
                                                                    PRM_ID,
                                                                    INSTIPO,
                                                                    INS_INICIO,
                                                                    INS_TERMINO,
                                                                    INS_PRECO,
                                                                    INS_QUANT,
                                                                    INS_RESPINDID,
                                                                    INS_DESCOD,
                                                                    INS_DESPERC,
                                                                    INS_DESFAMCOD,
                                                                    INS_DESFAMPERC,
                                                                    INS_DESPROCOD1,
                                                                    INS_DESPROPERC1,
                                                                    INS_DESPRONPER1,
                                                                    INS_DESPROPON1,
                                                                    INS_DESPROCOD2,
                                                                    INS_DESPROPERC2,
                                                                    INS_DESPRONPER2,
                                                                    INS_DESPROPON2,
                                                                    INS_DESPROCOD3,
                                                                    INS_DESPROPERC3,
                                                                    INS_DESPRONPER3,
                                                                    INS_DESPROPON3,
                                                                    INS_DESPROCOD4,
                                                                    INS_DESPROPERC4,
                                                                    INS_DESPRONPER4,
                                                                    INS_DESPROPON4,
                                                                    INS_DESPROCOD5,
                                                                    INS_DESPROPERC5,
                                                                    INS_DESPRONPER5,
                                                                    INS_DESPROPON5,
                                                                    INS_DESPROCOD6,
                                                                    INS_DESPROPERC6,
                                                                    INS_DESPRONPER6,
                                                                    INS_DESPROPON6,
                                                                    INS_IVACOD,
                                                                    INS_IVAPERC,
                                                                    INS_MPID,
                                                                    INS_PROTEMP,
                                                                    INS_PERCEMP,
                                                                    INS_RESPENTID,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    PROF_ID,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    INS_NPERIODOS,
                                                                    INS_NPAGAM,
                                                                    null,
                                                                    INS_RENOVOUDE,
                                                                    INS_OBS,
                                                                    INS_CACIFO,
                                                                    null,
                                                                    INS_COBRADOR,
                                                                    IND_DTNASC,
                                                                    false,
                                                                    null,
                                                                    null,
                                                                    null,
                                                                    vInd,
                                                                    vInscricaoFinal
                                                                 ).ToList();

                // Same outcome handling as the company insert: RETVALUE 0 is success, and extra
                // rows become extra enrolment ids.
                if (inscricaoFinal[0].RETVALUE == 0) // OK
                {
                    InsertedEnrollementId = new Guid(vInscricaoFinal.Value.ToString());

                    if (inscricaoFinal.Count > 1)
                    {
                        ExtraEnrollementId = new List<Guid>();

                        for (var x = 1; x < inscricaoFinal.Count; x++)
                        {
                            ExtraEnrollementId.Add(inscricaoFinal[x].INS_ID.Value);
                        }
                    }

                    try
                    {
                        InsertedSocioN = Convert.ToInt32(vInd.Value);
                    }
                    catch
                    {
                        InsertedSocioN = null;
                    }
                }
                else
                {
                    InsertedEnrollementId = Guid.Empty;
                    InsertedSocioN = null;
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// Links a booked schedule to an enrolment on the caller's context. The procedure's rows
        /// are read only to force execution.
        /// </summary>
        public void InsertPersonScheduleEnrollement(ref ESDataModel ctx, Guid? IdUser, Guid? InsId, Guid? HomId, DateTime? start, DateTime? end)
        {
            try
            {
                // The last argument is always null. start and end go as full DateTime values,
                // unlike the booking methods below, which send only HH:mm text.
                ctx.spo_insertIndividuoInscricaoHorarios(IdUser, InsId, HomId, start, end, null).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Books a service slot through spo_MAR_insertMarcacaoServicos and returns the procedure's
        /// RESULT. can and insertedHomId are written only when RESULT is 1; otherwise the caller's
        /// values are kept.
        /// </summary>
        public int InsertServiceSchedule(ref ESDataModel ctxTrx, Guid? userId, Guid? indId, Guid? insId, string cenId, Guid? profId, Guid? recId, DateTime? schedulingDate, DateTime? startTime, DateTime? endTime, Guid? taxId, bool? taxPacote, string taxUnidMed, decimal? pUnit, Guid? cprId, int? thorId, int? lotacao, int? sessionNr, bool? isScheduled, string obs, bool? verificarEncerramentos, ref bool can, ref Guid? insertedHomId)
        {
            // resultado is assigned only after the procedure returns a row. An exception skips the
            // return, so callers never see a value from a failed call.
            int resultado;

            try
            {
                // Missing times go to the procedure as empty strings, not as null.
                string horaInicio = "";
                string horaFim = "";

                // The procedure takes times as 24-hour "HH:mm" text. Only the time of day is sent,
                // and the date travels in schedulingDate.
                if (startTime.HasValue)
                    horaInicio = startTime.Value.ToString("HH:mm");

                if (endTime.HasValue)
                    horaFim = endTime.Value.ToString("HH:mm");

                // Both are output parameters, and this method reads them only after First() has
                // pulled the result row.
                ObjectParameter vPode = new ObjectParameter("Pode", typeof(bool));
                ObjectParameter vHomId = new ObjectParameter("HOM_ID", typeof(Guid));

                // First throws InvalidOperationException if the procedure returns no row. The
                // arguments after obs (an empty string, 0m, false and true) are fixed and cannot
                // be set by callers.
                var marcacao = ctxTrx.spo_MAR_insertMarcacaoServicos(userId, indId, insId, cenId, profId, recId, schedulingDate, horaInicio, horaFim,
                                                                      taxId, taxPacote, taxUnidMed, pUnit, cprId, thorId, lotacao, sessionNr, isScheduled,
                                                                      obs, "", 0m, verificarEncerramentos, false, true, vPode, vHomId).First();

                if (marcacao.RESULT == 1)
                {
                    // Unboxing with (bool) throws when the output came back as null or DBNull, so
                    // a RESULT of 1 needs Pode set.
                    if (vPode != null)
                        can = (bool)vPode.Value;

                    // A schedule id is reported only when the procedure allowed the booking.
                    if (can && vHomId.Value != null)
                        insertedHomId = (Guid)vHomId.Value;
                }

                // RESULT.Value throws if RESULT is null, so a null result surfaces as an exception
                // rather than as a return code.
                resultado = marcacao.RESULT.Value;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return resultado;
        }

        /// <summary>
        /// Books a space through spo_MAR_insertMarcacaoRecinto. A given projeto takes priority over
        /// proId. As with services, can and insertedHomId change only on a return of 1.
        /// </summary>
        public void InsertSpaceSchedule(ref ESDataModel ctxTrx, Guid? userId, Guid? indId, Guid? entId, Guid? insId, string cenid, Guid? recId, DateTime? schedulingDate, DateTime? startTime, DateTime? endTime, Guid? taxId, string taxUnidMed, decimal? pUnit, Guid? cprId, Guid? proId, int? thorId, int? lotacao, int? sessionNr, bool verificarEncerramentos, Guid? projeto, string observacoes, ref bool can, ref Guid? insertedHomId)
        {
            try
            {
                string horaInicio = "";
                string horaFim = "";

                if (startTime.HasValue)
                    horaInicio = startTime.Value.ToString("HH:mm");

                if (endTime.HasValue)
                    horaFim = endTime.Value.ToString("HH:mm");

                ObjectParameter vPode = new ObjectParameter("Pode", typeof(bool));
                ObjectParameter vHomId = new ObjectParameter("HOM_ID", typeof(Guid));
                ObjectParameter vHomIdMarcacao = new ObjectParameter("HOM_IDMARCACAO", typeof(Guid));
                ObjectParameter vReturn = new ObjectParameter("RETURN", typeof(int));

                // The call's return value is not used; the outcome is read from vReturn and the
                // other output parameters. The sixth argument is fixed to null, an empty string
                // precedes observacoes and 0m follows it.
                ctxTrx.spo_MAR_insertMarcacaoRecinto(userId, indId, entId, insId, cenid, null, recId, schedulingDate, horaInicio, horaFim,
                                                     taxId, taxUnidMed, pUnit, cprId, thorId, lotacao, sessionNr, "", observacoes, 0m,
                                                     projeto.HasValue ? projeto : proId, verificarEncerramentos, vPode, vHomId, vHomIdMarcacao, vReturn);

                // If the procedure returns null, DBNull or text that is not a number, retorno is
                // not 1, so nothing is reported back.
                int retorno = int.MinValue;

                if (vReturn.Value != null && !(vReturn.Value is DBNull))
                {
                    // TryParse sets retorno to 0 when the text is not a number, so retorno stays
                    // int.MinValue only when the output is null or DBNull. Neither value equals 1.
                    int.TryParse(vReturn.Value.ToString(), out retorno);
                }

                if (retorno == 1)
                {
                    if (vPode != null)
                        can = (bool)vPode.Value;

                    // The same unboxing rules as the service booking apply: DBNull in either
                    // output throws.
                    if (can && vHomId.Value != null)
                        insertedHomId = (Guid)vHomId.Value;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
