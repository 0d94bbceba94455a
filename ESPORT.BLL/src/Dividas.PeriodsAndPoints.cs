/*
 * Works out the last day of a run of tax periods counted forward from a start date, defines small
 * record types for per-company totals, staff links and tax values, and records a member points
 * movement through a stored procedure. LastDayofPeriod mostly uses calendar arithmetic, but for
 * OneWeek and TwoWeek it opens its own data context and follows period rows that chain day to day.
 * SetInsertMemberPoints works on a context the caller passes in and does not dispose, so the
 * insert runs inside whatever work that context already holds.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        /// <summary>
        /// Returns the last day of the period holding InitialDate, moved forward by up to
        /// nPeriodsNext further periods. Stepping stops early once the day after the current end is
        /// on or after MaxDate. nPeriodsNext is ignored for the Dias, NDias, Semanal and Diario
        /// units. The result can be null only for OneWeek and TwoWeek.
        /// </summary>
        public static DateTime? LastDayofPeriod(int nPeriodsNext, DateTime InitialDate, DateTime MaxDate, Tax_Tipo TaxType, Tax_UnidMed TaxUnidMed, int? TaxNDias)
        {
            DateTime returnDate = InitialDate;
            DateTime? period = null;
            int currPeriod = 1;
            // For any tax type other than Periodos, the period calculation is skipped and MaxDate
            // is returned.
            if (TaxType == Tax_Tipo.Periodos)
            {
                switch (TaxUnidMed)
                {
                    case Tax_UnidMed.Anos:
                        // The first period ends on 31 December of InitialDate's year. Each pass of
                        // the loop adds a whole year.
                        returnDate = new DateTime(InitialDate.Year, 12, 31);
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            returnDate = new DateTime(returnDate.Year + 1, 12, 31);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Meses:
                        // Moving one month ahead, snapping to day 1 and stepping back one day
                        // gives the last day of InitialDate's own month. Snapping first avoids
                        // AddMonths clamping on the 29th to 31st.
                        period = InitialDate.AddMonths(1);
                        period = new DateTime(period.Value.Year, period.Value.Month, 1);
                        returnDate = period.Value.AddDays(-1);
                        // Worked example: starting on the 15th of March with nPeriodsNext 2 and a
                        // distant MaxDate, the end starts at 31 March, then moves to 30 April,
                        // then 31 May. After that currPeriod is 3 and the loop stops.
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            period = returnDate.AddDays(1).AddMonths(1);
                            period = new DateTime(period.Value.Year, period.Value.Month, 1);
                            returnDate = period.Value.AddDays(-1);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Bimestres:
                        // The first window runs to the end of the month after InitialDate's month,
                        // so the 15th of March gives 30 April. Each later step adds two months.
                        // The windows are counted from InitialDate's month, not from fixed
                        // calendar pairs.
                        period = InitialDate.AddMonths(2);
                        period = new DateTime(period.Value.Year, period.Value.Month, 1);
                        returnDate = period.Value.AddDays(-1);
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            period = returnDate.AddDays(1).AddMonths(2);
                            period = new DateTime(period.Value.Year, period.Value.Month, 1);
                            returnDate = period.Value.AddDays(-1);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Dias:
                        // Dias, Diario and unlisted units all end at MaxDate.
                        returnDate = MaxDate;
                        break;
                    case Tax_UnidMed.NDias:
                        // Counts TaxNDias days including InitialDate, so 10 days from the 5th ends
                        // on the 14th. TaxNDias must have a value here; otherwise .Value throws
                        // InvalidOperationException.
                        returnDate = InitialDate.AddDays((TaxNDias.Value) - 1);
                        break;
                    case Tax_UnidMed.OneWeek:
                    case Tax_UnidMed.TwoWeek:

                        List<spotaxperiodos> auxLst = null;
                        using (ESDataModel ctx = EFLoader.LoadInstance())
                        {
                            // Removes any practical limit on how long the period query may run.
                            ctx.Database.CommandTimeout = int.MaxValue;
                            var sUnidMed = TaxUnidMed.ToString();
                            // Loads only rows whose tpe_tipo matches the enum name, ignoring case,
                            // and that overlap the span from InitialDate to MaxDate.
                            auxLst = ctx.spotaxperiodos.Where(p => sUnidMed.Equals(p.tpe_tipo,
                                StringComparison.InvariantCultureIgnoreCase) && p.tpe_termino >= InitialDate && p.tpe_inicio <= MaxDate).ToList();
                        }
                        // If no loaded row contains InitialDate, the method returns null.
                        var spoPeriodo = auxLst.FirstOrDefault(p => p.tpe_inicio <= InitialDate && p.tpe_termino >= InitialDate);

                        if (spoPeriodo != null)
                        {
                            var AuxTermino = spoPeriodo.tpe_termino;
                            // Here the row containing InitialDate already counts as the first
                            // period, so at most nPeriodsNext - 1 further rows are taken. The
                            // calendar units instead add nPeriodsNext periods after the first.
                            while (AuxTermino.Value.AddDays(1) < MaxDate && spoPeriodo != null && currPeriod <= nPeriodsNext - 1)
                            {
                                // The next period must contain the day after the current end. If
                                // the rows leave a gap, the lookup yields null and the loop ends.
                                spoPeriodo = auxLst.FirstOrDefault(p => p.tpe_inicio <= AuxTermino.Value.AddDays(1) && p.tpe_termino >= AuxTermino.Value.AddDays(1));

                                if (spoPeriodo != null)
                                {
                                    AuxTermino = spoPeriodo.tpe_termino;
                                }
                                currPeriod++;
                            }
                        }

                        // When the chain breaks at a gap, spoPeriodo is null, so null is returned
                        // rather than the last end that was found.
                        if (spoPeriodo != null)
                        {
                            return spoPeriodo.tpe_termino.Value;
                        }
                        else
                        {
                            return null;
                        }
                    case Tax_UnidMed.SDias:
                    case Tax_UnidMed.Quinzenal:
                        // SDias and Quinzenal use the same one-month stepping as Meses.
                        period = InitialDate.AddMonths(1);
                        period = new DateTime(period.Value.Year, period.Value.Month, 1);
                        returnDate = period.Value.AddDays(-1);
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            period = returnDate.AddDays(1).AddMonths(1);
                            period = new DateTime(period.Value.Year, period.Value.Month, 1);
                            returnDate = period.Value.AddDays(-1);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Semestres:
                        // The six-month version of the monthly stepping: 15 March gives 31 August
                        // first, and then each step adds six months.
                        period = InitialDate.AddMonths(6);
                        period = new DateTime(period.Value.Year, period.Value.Month, 1);
                        returnDate = period.Value.AddDays(-1);
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            period = returnDate.AddDays(1).AddMonths(6);
                            period = new DateTime(period.Value.Year, period.Value.Month, 1);
                            returnDate = period.Value.AddDays(-1);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Semanal:
                        // InitialDate is returned unchanged.
                        returnDate = InitialDate;
                        break;
                    case Tax_UnidMed.Trimestres:
                        // The three-month version: 15 March gives 31 May first, and then each step
                        // adds three months.
                        period = InitialDate.AddMonths(3);
                        period = new DateTime(period.Value.Year, period.Value.Month, 1);
                        returnDate = period.Value.AddDays(-1);
                        while (returnDate.AddDays(1) < MaxDate && currPeriod <= nPeriodsNext)
                        {
                            period = returnDate.AddDays(1).AddMonths(3);
                            period = new DateTime(period.Value.Year, period.Value.Month, 1);
                            returnDate = period.Value.AddDays(-1);
                            currPeriod++;
                        }
                        break;
                    case Tax_UnidMed.Diario:
                        returnDate = MaxDate;
                        break;
                    default:
                        returnDate = MaxDate;
                        break;
                }
            }
            else
            {
                returnDate = MaxDate;
            }
            // The result is not clamped to MaxDate. If the first period already ends after
            // MaxDate, that end date is returned as is.
            return returnDate;
        }


        [Serializable]
        public class ColaboradoresEmpresa
        {
            private Guid? _IdColaborador;

            public Guid? IdColaborador
            {
                get { return _IdColaborador; }
                set { _IdColaborador = value; }
            }
            private int _IdEmpresa;

            public int IdEmpresa
            {
                get { return _IdEmpresa; }
                set { _IdEmpresa = value; }
            }
            private bool? _rVerde;

            public bool? RVerde
            {
                get { return _rVerde; }
                set { _rVerde = value; }
            }
            
        }

        [Serializable]
        public class DividasGroup
        {
            private int _empId;

            public int EmpId
            {
                get { return _empId; }
                set { _empId = value; }
            }
            private decimal _total;

            public decimal Total
            {
                get { return _total; }
                set { _total = value; }
            }

            /// <summary>
            /// A null company id is stored as 1.
            /// </summary>
            public DividasGroup(int? _id, decimal _tot)
            {
                _empId = _id ?? 1;
                _total = _tot;
            }
        }

        public class RecValoresTipoTaxa
        {
            public int IDEmpresa { get; set; }
            public string TipoTaxa { get; set; }
            public Guid? IDTaxa { get; set; }
            public decimal? ValorDebito { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorRedPowerUsar { get; set; }
        }

        public static Guid SetInsertMemberPoints(ESDataModel ctxTrx, string userId, string personId, DateTime? dateLog, bool manual, int type, string description, int points, Guid? insId, Guid? movId, Guid? chkId, Guid? cdeId)
        {
            var result = Guid.Empty;
            try
            {
                // Throws FormatException when userId or personId is not a GUID string.
                var idUser = new Guid(userId);
                var idPerson = new Guid(personId);

                if (!dateLog.HasValue)
                {
                    // A missing log date falls back to local server time.
                    dateLog = DateTime.Now;
                }

                // Takes the id from the first row the procedure returns. An empty result throws
                // ArgumentOutOfRangeException, and a null first value throws
                // InvalidOperationException.
                result = ctxTrx.spo_insertPontosMovimento(idUser,idPerson,dateLog,manual,type,description,points, insId, movId,chkId,cdeId).ToList()[0].Value;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }

}
