/*
 * Models one session slot of a schedule: session number, date range, start and end times, weekday,
 * chosen place or project, notes, duration and selected places. The constructors build a whole-day
 * slot on one date, an explicit weekly slot, or a slot from two timestamps. Every constructor
 * except the parameterless one starts Places as an empty list. BindMsGrid builds a numbered list
 * of sessions from a fee's quantity and duration, dated on one day with their times cleared.
 */
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;

namespace ESPORT.BLL
{
    [Serializable]
    public class Scheduling
    {
        #region Enums

        public enum TipoHorario
        {
            AU = 0,
            LT = 1
        }

        #endregion Enums

        #region Properties

        /// <summary>
        /// Public backing field for SessionNr. The property adds no logic, so writing either one
        /// changes the same value.
        /// </summary>
        public int _sessionNr ;

        public int SessionNr
        {
            get { return _sessionNr; }
            set { _sessionNr = value; }
        }

        public Nullable<int> MaxMinutes { get; set; }

        public String ChoosedPlaceId { get; set; }

        public String ChoosedProjectId { get; set; }

        public String Observacoes { get; set; }

        public Nullable<int> Duracao { get; set; }
        public DateTime StartDate { get; set; }
        public Nullable<DateTime> EndDate { get; set; }
        public Nullable<DateTime> StartTime { get; set; }
        public Nullable<DateTime> EndTime { get; set; }
        public DayOfWeek DayOfTheWeek { get; set; }
        public List<RecintosSelecionados> Places { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Leaves Places null, unlike every other constructor.
        /// </summary>
        public Scheduling()
        {
        }

        public Scheduling(int sessionNr)
        {
            SessionNr = sessionNr;
            Places = new List<RecintosSelecionados>();
        }

        /// <summary>
        /// Builds a whole-day slot. Start and end date are the same, the times run from 00:00:00 to
        /// 23:59:00 on that date, the weekday comes from the date, and the place id is an empty
        /// string.
        /// </summary>
        public Scheduling(int sessionNr, DateTime startDate, String choosedProject, string observacoes)
        {
            SessionNr = sessionNr;
            ChoosedPlaceId = "";
            StartDate = startDate;
            EndDate = startDate;
            StartTime = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
            EndTime = new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 00);
            DayOfTheWeek = startDate.DayOfWeek;
            ChoosedProjectId = choosedProject;
            Observacoes = observacoes;
            Places = new List<RecintosSelecionados>();
        }

        /// <summary>
        /// Stores every value as given. It does not check that start precedes end or that dw
        /// matches the dates.
        /// </summary>
        public Scheduling(int sessionNr, String choosedPlaceId, DateTime startTime, DateTime endtime, DateTime startDate, DateTime endDate, DayOfWeek dw, string observacoes)
        {
            SessionNr = sessionNr;
            ChoosedPlaceId = choosedPlaceId;
            StartDate = startDate;
            EndDate = endDate;
            StartTime = startTime;
            EndTime = endtime;
            DayOfTheWeek = dw;
            Observacoes = observacoes;
            Places = new List<RecintosSelecionados>();
        }
        #endregion Constructors

        #region Estados do Horario
        /// <summary>
        /// The dates keep only the date part of each timestamp, the times keep the full values, and
        /// the weekday comes from the start. For example, 18:30 to 20:00 on a Friday gives
        /// StartDate at that Friday's midnight and DayOfTheWeek Friday.
        /// </summary>
        public Scheduling(int sessionNr, DateTime startDateTime, DateTime endDateTime)
        {
            SessionNr = sessionNr;
            StartDate = startDateTime.Date;
            EndDate = endDateTime.Date;
            StartTime = startDateTime;
            EndTime = endDateTime;
            DayOfTheWeek = startDateTime.DayOfWeek;
            Places = new List<RecintosSelecionados>();
        }
        #endregion Estados do Horario

        #region Ministrar Sessões

        /// <summary>
        /// Returns one Scheduling per unit of the fee's TAX_QUANT. Each has its session number,
        /// date and duration set but no start or end time.
        /// </summary>
        public List<Scheduling> BindMsGrid(spo_selectInscreverTaxa_Result taxMS, DateTime? dataIni)
        {
            try
            {
                List<Scheduling> grelha = new List<Scheduling>();

                // A null or non-positive quantity skips the loop and returns an empty list.
                if (taxMS.TAX_QUANT.GetValueOrDefault(0) > 0)
                {
                    // i stays at the quantity while k counts up from 1 to it, so TAX_QUANT 3
                    // yields sessions 1, 2 and 3.
                    for (int i = Convert.ToInt32(taxMS.TAX_QUANT), k = 1; i >= k; k++)
                    {
                        // Each session uses the whole-day constructor on dataIni, or on today when
                        // dataIni is null, with no project and no notes.
                        Scheduling h = new Scheduling(k, dataIni.GetValueOrDefault(DateTime.Today), null, null);

                        // The times the constructor set are cleared, leaving only its dates. A
                        // null TAX_DURACAO becomes a duration of 0.
                        h.StartTime = null;
                        h.EndTime = null;
                        h.Duracao = taxMS.TAX_DURACAO.GetValueOrDefault(0);

                        grelha.Add(h);
                    }
                }

                return grelha;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

    }
}
