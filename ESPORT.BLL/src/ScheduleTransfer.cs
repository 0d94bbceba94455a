/*
 * Serializable row for a centre, professional and schedule tree, plus static wrappers around
 * stored procedures on an ESDataModel context. Constructors build string keys joined by ID_JOIN: a
 * centre row's Id is cenId, a professional row's is cenId|proId, and a schedule row's is
 * cenId|proId|homId, with Pai naming the parent's Id so rows link by string equality. The
 * read-only check, yellow-paint, insert and inscription-schedule values are set only by the
 * schedule-row constructor and SetInhData. Calling SetInhData after construction replaces the
 * constructor's check flag with date-based rules.
 */
using System;
using System.Linq;
using ESPORT.DataModel;
using ESPORT.Interfaces;

namespace ESPORT.BLL
{
    [Serializable]
    public class ScheduleTransfer
    {
        /// <summary>
        /// Separator for composite keys: cenId "C1", proId p and homId h give schedule-row Id
        /// "C1|p|h" and Pai "C1|p", the Id of the professional row built from the same cenId and
        /// proId.
        /// </summary>
        public const char ID_JOIN = '|';

        public System.String Id { get; set; }
        public System.String Pai { get; set; }
        public System.Nullable<System.Guid> ProjID { get; set; }
        public System.String Desc { get; set; }
        public System.String CenId { get; set; }
        public System.Nullable<System.Guid> CenProjId { get; set; }
        public System.Nullable<System.DateTime> CenProjIni { get; set; }
        public System.Nullable<System.DateTime> CenProjFim { get; set; }
        public System.Nullable<System.Guid> ProId { get; set; }
        public System.Nullable<System.Guid> ProHierId { get; set; }
        public System.Nullable<System.Int32> ProNHier { get; set; }
        public System.Nullable<Guid> HorProfId { get; set; }
        public System.String HorProfName { get; set; }
        public System.Nullable<System.Guid> HomId { get; set; }
        public System.String HomTipoHor { get; set; }
        public System.Nullable<System.Int16> HomNxpSemana { get; set; }
        public System.Nullable<System.Boolean> HomControloVagas { get; set; }
        
        public System.Int32 HomVagas { get; set; }
        
        public System.Int32 HomInscrEA { get; set; }
        
        public System.Int32 HomInscrES { get; set; }

        /// <summary>
        /// Returns null for rows with no HomId, which covers centre and professional rows. For
        /// schedule rows it returns a fixed not-applicable text when HomControloVagas is false or
        /// null, otherwise HomVagas as text; for example, control true and HomVagas 12 give "12".
        /// </summary>
        public System.String Vagas
        {
            get
            {
                if (HomId.HasValue)
                {
                    if (!HomControloVagas.GetValueOrDefault(false))
                        return "Não aplicável";
                    return HomVagas.ToString();
                }
                return null;
            }
        }

        /// <summary>
        /// PaintRowRed and PaintRowOver are freely settable, unlike PaintRowYellow, which only
        /// SetInhData derives.
        /// </summary>
        public System.Boolean PaintRowRed { get; set; }
        public System.Boolean PaintRowOver { get; set; }
        public System.Boolean Compensacao { get; set; }

        /// <summary>
        /// The backing fields below have no setters; only the schedule-row constructor and the
        /// SetInhData overloads write them, so other rows keep false or null.
        /// </summary>
        private System.Boolean _showCheck;
        public System.Boolean ShowCheck
        {
            get { return _showCheck; }
        }

        public System.Boolean IsChecked { get; set; }

        private System.Nullable<System.Guid> _horInhId;
        public System.Nullable<System.Guid> HorInhId
        {
            get { return _horInhId; }
        }

        private System.Nullable<System.DateTime> _horInhIni;
        public System.Nullable<System.DateTime> HorInhIni
        {
            get { return _horInhIni; }
        }
        
        private System.Nullable<System.DateTime> _horInhFim;
        public System.Nullable<System.DateTime> HorInhFim
        {
            get { return _horInhFim; }
        }

        private System.Boolean _paintRowYellow;
        public System.Boolean PaintRowYellow
        {
            get { return _paintRowYellow; }
        }

        private System.Boolean _canInsert;
        public System.Boolean CanInsert
        {
            get { return _canInsert; }
        }
        public bool AppearOnLeft { get; set; }
        public bool AppearOnRight { get; set; }
        /// <summary>
        /// No constructor or method of this class sets these transfer properties, so they start
        /// null.
        /// </summary>
        public bool? Transferencia { get; set; }
        public Guid? TransferenciaHomID { get; set; }
        public bool? MarcadoParaTransferencia { get; set; }
        public int? CorTransferencia { get; set; }
        public bool? PodeTrf { get; set; }


        /// <summary>
        /// Centre row: Id and CenId are both cenId and Pai is null, making it a tree root; ProNHier
        /// is null here.
        /// </summary>
        public ScheduleTransfer(String cenId, String cenDesc, bool appearOnLeft, bool appearOnRight)
        {
            this.Id = cenId;
            this.Pai = null;
            this.Desc = cenDesc;
            this.CenId = cenId;
            this.CenProjId = null;
            this.ProId = null;
            this.ProHierId = null;
            this.ProNHier = null; ;
            this.AppearOnLeft = appearOnLeft;
            this.AppearOnRight = appearOnRight;
        }
        /// <summary>
        /// Professional row directly under the centre: Pai is cenId, ProNHier is 0 and ProjID stays
        /// null, unlike in the hierarchy overloads below.
        /// </summary>
        public ScheduleTransfer(String cenId, System.Guid proId, String proNome, System.Nullable<System.Guid> cenProjId, System.Nullable<System.DateTime> cenProjBegin, System.Nullable<System.DateTime> cenProjEnd, bool appearOnLeft, bool appearOnRight)
        {
            this.Id = cenId + ID_JOIN + proId.ToString();
            this.Pai = cenId;
            this.Desc = proNome;
            this.CenId = cenId;
            this.CenProjId = cenProjId;
            this.CenProjIni = cenProjBegin;
            this.CenProjFim = cenProjEnd;
            this.ProId = proId;
            this.ProHierId = null;
            this.ProNHier = 0;
            this.AppearOnLeft = appearOnLeft;
            this.AppearOnRight = appearOnRight;
        }
        public ScheduleTransfer(String cenId, System.Guid proId, System.Nullable<System.Guid> proHier, String proNome, System.Nullable<System.Int32> proNHier, System.Nullable<System.Guid> cenProjId, System.Nullable<System.DateTime> cenProjBegin, System.Nullable<System.DateTime> cenProjEnd, bool appearOnLeft, bool appearOnRight)
        {
            this.Id = cenId + ID_JOIN + proId.ToString();
            // proHier is nullable here, and a missing value prints as an empty string, so Pai
            // becomes "C1|" for cenId "C1", which is not a professional-row Id.
            this.Pai = cenId + ID_JOIN + proHier.ToString();
            this.Desc = proNome;
            this.CenId = cenId;
            this.CenProjId = cenProjId;
            this.CenProjIni = cenProjBegin;
            this.CenProjFim = cenProjEnd;
            // ProjID is set only by the two hierarchy overloads, and always to the professional's
            // id.
            this.ProjID = proId;
            this.ProId = proId;
            this.ProHierId = proHier;
            this.ProNHier = proNHier;
            this.AppearOnLeft = appearOnLeft;
            this.AppearOnRight = appearOnRight;
        }
        /// <summary>
        /// Same as the overload above but with a non-nullable proHier, so Pai always ends in a
        /// Guid.
        /// </summary>
        public ScheduleTransfer(String cenId, System.Guid proId, System.Guid proHier, String proNome, System.Nullable<System.Int32> proNHier, System.Nullable<System.Guid> cenProjId, System.Nullable<System.DateTime> cenProjBegin, System.Nullable<System.DateTime> cenProjEnd, bool appearOnLeft, bool appearOnRight)
        {
            this.Id = cenId + ID_JOIN + proId.ToString();
            this.Pai = cenId + ID_JOIN + proHier.ToString();
            this.Desc = proNome;
            this.CenId = cenId;
            this.CenProjId = cenProjId;
            this.CenProjIni = cenProjBegin;
            this.CenProjFim = cenProjEnd;
            this.ProjID = proId;
            this.ProId = proId;
            this.ProHierId = proHier;
            this.ProNHier = proNHier;
            this.AppearOnLeft = appearOnLeft;
            this.AppearOnRight = appearOnRight;
        }
        /// <summary>
        /// Schedule row: null counts become 0, and a null HomControloVagas or insert becomes false,
        /// so Vagas and CanInsert never see null. IsChecked, the yellow flag and the
        /// inscription-schedule fields start cleared until SetInhData runs.
        /// </summary>
        public ScheduleTransfer(String cenId, System.Guid proId, 
            System.Guid homId, String homDesc, System.Nullable<System.Guid> cenProjId, System.Nullable<System.DateTime> cenProjBegin, System.Nullable<System.DateTime> cenProjEnd, 
            System.Nullable<System.Guid> profId, String profName, String horTipoHor, System.Nullable<System.Int16> nxpSemana, System.Nullable<System.Boolean> homControloVagas, System.Nullable<System.Int32> homVagas,
            System.Nullable<Int32> homInscrEA, System.Nullable<Int32> homInscrES, bool paintRedRow, bool paintOverRow, bool showCheck,
            System.Nullable<bool> insert, bool appearOnLeft, bool appearOnRight)
        {
            this.Id = cenId + ID_JOIN + proId.ToString() + ID_JOIN + homId.ToString();
            this.Pai = cenId + ID_JOIN + proId.ToString();
            this.Desc = homDesc;
            this.CenId = cenId;
            this.CenProjId = cenProjId;
            this.CenProjIni = cenProjBegin;
            this.CenProjFim = cenProjEnd;
            this.ProId = proId;
            this.ProHierId = null;
            this.ProNHier = null;
            this.HorProfId = profId;
            this.HorProfName = profName;
            this.HomId = homId;
            this.HomTipoHor = horTipoHor;
            this.HomNxpSemana = nxpSemana;
            this.HomControloVagas = homControloVagas.GetValueOrDefault(false);
            this.HomVagas = homVagas.GetValueOrDefault(0);
            this.HomInscrEA = homInscrEA.GetValueOrDefault(0);
            this.HomInscrES = homInscrES.GetValueOrDefault(0);
            this.PaintRowRed = paintRedRow;
            this.PaintRowOver = paintOverRow;
            this._showCheck = showCheck;
            this.IsChecked = false;
            this._horInhId = null;
            this._horInhIni = null;
            this._horInhFim = null;
            this._paintRowYellow = false;
            this._canInsert = insert.GetValueOrDefault(false);
            this.AppearOnLeft = appearOnLeft;
            this.AppearOnRight = appearOnRight;
        }

        /// <summary>
        /// Stores the inscription-schedule id and dates, then derives the yellow flag and the check
        /// flag and clears IsChecked. A null date is read as Constants.MAX_DATE. The row is yellow
        /// when the schedule ends before the inscription ends and it either started before today or
        /// started exactly on insInicio; a null insInicio never compares equal.
        /// </summary>
        public void SetInhData(System.Nullable<System.Guid> inhId, 
                               System.Nullable<System.DateTime> inhInicio, 
                               System.Nullable<System.DateTime> inhTermino,
                               System.Nullable<System.DateTime> hominicio, 
                               System.Nullable<System.DateTime> homtermino, 
                               System.Nullable<System.DateTime> insTermino, 
                               System.Nullable<System.DateTime> insInicio)
        {
            this._horInhId = inhId;
            this._horInhIni = inhInicio;
            this._horInhFim = inhTermino;
            this._paintRowYellow = ((inhTermino ?? Constants.MAX_DATE) < (insTermino ?? Constants.MAX_DATE) && ((HorInhIni ?? Constants.MAX_DATE) < DateTime.Today || (_horInhIni ?? Constants.MAX_DATE) == insInicio));
            // The check is shown unless the schedule ends before the inscription ends, and even
            // then it is shown when that end equals homtermino. For example, an earlier end equal
            // to homtermino shows it, an earlier end that differs hides it, and both ends null
            // compare equal, so the check shows.
            if (((inhTermino ?? Constants.MAX_DATE) < (insTermino ?? Constants.MAX_DATE)) && ((inhTermino ?? Constants.MAX_DATE) == (homtermino ?? Constants.MAX_DATE)))
                this._showCheck = true;
            else
                this._showCheck = !((inhTermino ?? Constants.MAX_DATE) < (insTermino ?? Constants.MAX_DATE));
            this.IsChecked = false;
        }

        /// <summary>
        /// Runs the first overload, keeping its yellow flag and cleared IsChecked, then overwrites
        /// the check flag. The flag is true only when both inscription-schedule dates exist and
        /// DataInicio falls inside them, ends included. For example, start day 1, end day 30 and
        /// DataInicio day 30 give true; a null end gives false.
        /// </summary>
        public void SetInhData(System.Nullable<System.Guid> inhId,
                               System.Nullable<System.DateTime> inhInicio,
                               System.Nullable<System.DateTime> inhTermino,
                               System.Nullable<System.DateTime> hominicio,
                               System.Nullable<System.DateTime> homtermino,
                               System.Nullable<System.DateTime> insTermino,
                               System.Nullable<System.DateTime> insInicio, System.Nullable<System.DateTime> DataInicio)
        {
            SetInhData(inhId, inhInicio, inhTermino, hominicio, homtermino, insTermino, insInicio);
            this._showCheck = (inhInicio.HasValue && DataInicio.HasValue && inhInicio.Value <= DataInicio.Value) && (inhTermino.HasValue && DataInicio.HasValue && inhTermino.Value >= DataInicio.Value);
        }

        /// <summary>
        /// Inserts an inscription-schedule row through spo_insertIndividuoInscricaoHorarios and
        /// returns RetValue from the first result row. userId must be Guid text, because new Guid
        /// throws on a malformed or null string. The catch rethrows, so the method either returns
        /// the procedure's value or throws, and the initial Int32.MinValue is always replaced or
        /// abandoned.
        /// </summary>
        public static Int32 InsertSignupSchedule(ESDataModel ctxTrx, String userId, Guid? insId, Guid? homId, DateTime? dateStart, DateTime? dateEnd)
        {
            Int32 ret = Int32.MinValue;
            try
            {
                Guid sysSSUserId = new Guid(userId);
                ret = ctxTrx.spo_insertIndividuoInscricaoHorarios(sysSSUserId, insId, homId, dateStart, dateEnd, null).ToList().FirstOrDefault().RetValue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }
        /// <summary>
        /// Calls spo_updateIndividuoInscricaoHorario with the parsed user Guid, inhId and dateEnd
        /// and returns its integer result; Guid parsing and exceptions behave as in
        /// InsertSignupSchedule.
        /// </summary>
        public static Int32 UpdateEndSignupSchedule(ESDataModel ctxTrx, String userId, Guid? inhId, DateTime? dateEnd)
        {
            Int32 ret = Int32.MinValue;
            try
            {
                Guid sysSSUserId = new Guid(userId);
                ret = ctxTrx.spo_updateIndividuoInscricaoHorario(sysSSUserId, inhId, dateEnd);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// Calls spo_updateIndividuoInscricaoHorariosReset for insId with insInicio and dateReset.
        /// dateReset is the only non-nullable date, so a reset always carries one, and errors
        /// propagate as in the other static methods.
        /// </summary>
        public static Int32 ResetSignupSchedules(ESDataModel ctxTrx, String userId, Guid? insId, DateTime? insInicio, DateTime dateReset)
        {
            Int32 ret = Int32.MinValue;
            try
            {
                Guid sysSSUserId = new Guid(userId);
                ret = ctxTrx.spo_updateIndividuoInscricaoHorariosReset(sysSSUserId, insId, insInicio, dateReset);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }
    }
}
