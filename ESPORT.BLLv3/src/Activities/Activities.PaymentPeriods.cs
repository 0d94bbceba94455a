/*
 * Builds the list of billing periods a payment can cover, from an enrollment date up to a horizon
 * 18 months after today. The unit of measure picks the strategy. Weekly and fortnightly periods
 * are read from a table of predefined periods. Calendar units step forward from the first day of
 * the enrollment month. The season unit takes one row from a seasons table, and the N-days unit
 * steps from the enrollment date itself. Each period carries its end date and a display label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Activities
{
    using Enums = ESPORT.Enums;
    public partial class Activities : BaseManager
    {

        #region Internal Constructor
        public readonly int formGeral = 10; //form code for inscription form
        #endregion


        #region Caches

        /// <summary>
        /// Static, so a single lock object is shared by every instance of the class.
        /// </summary>
        private static volatile object _lock = new object();
        /// <summary>
        /// Static and keyed by an int, so every instance sees the same entries; a plain Dictionary
        /// does not coordinate concurrent writers by itself.
        /// </summary>
        public static readonly Dictionary<int, Contracts.Activity> CachedActivities = new Dictionary<int, Contracts.Activity>();

        /// <summary>
        /// Set once, when the type is first loaded, to the current local time.
        /// </summary>
        public static DateTime CachedTimestamp = DateTime.Now; //last portalpacote update

        #endregion Caches


        
        
        public List<PaymentPeriod> GetPaymentPeriods(DateTime enrollmentDate, ESPORT.Enums.Tax_UnidMed unidMed, int? ndays, string lang)
        {
            var lst = new List<PaymentPeriod>();
            // Moves back to the first of the month and keeps the time of day; for example, 17 Sep
            // 2021 minus 16 days gives 1 Sep 2021.
            var firstDayMonth = enrollmentDate.AddDays((-enrollmentDate.Day) + 1);
            // The horizon comes from today, not from the enrollment date. For example, on 10 Mar
            // 2024 it is 9 Sep 2025. An enrollment date past the horizon makes the calendar loops
            // add nothing.
            var maxDate = DateTime.Today.AddMonths(18).AddDays(-1);
            
            switch (unidMed)
            {
                case Enums.Tax_UnidMed.UnidTempo_SegundaFeira:
                    // The whole table is loaded before filtering. A row is kept when its period
                    // overlaps the window from the enrollment date to the horizon. A null start or
                    // end fails these comparisons, so the casts below only see values. The label's
                    // start is clipped to the enrollment date when the week began earlier.
                    lst.AddRange(db.spotaxperiodos.AsNoTracking().ToList()
                        .Where(c=>c.tpe_tipo == "Semanal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate)
                        .Select(c=> new PaymentPeriod()
                        {
                            Date = (DateTime)c.tpe_termino,
                            Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.SemanaDe_A_, lang, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : ((DateTime)c.tpe_inicio).ToShortDateString(), ((DateTime)c.tpe_termino).ToShortDateString()})
                        }).ToList());
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Quinzena:
                    // Same as the weekly case, but with fortnightly rows and the fortnight label.
                    lst.AddRange(db.spotaxperiodos.AsNoTracking().ToList()
                        .Where(c => c.tpe_tipo == "Quinzenal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate)
                        .Select(c=> new PaymentPeriod()
                         {
                             Date = (DateTime)c.tpe_termino,
                             Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.QuinzenaDe_A_, lang, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : ((DateTime)c.tpe_inicio).ToShortDateString(), ((DateTime)c.tpe_termino).ToShortDateString() })
                         }).ToList() );
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Dia:
                case Enums.Tax_UnidMed.UnidTempo_Aula:
                    // Day and class units both bill monthly; each end date is the last day of its
                    // month, for example 1 Sep gives 30 Sep.
                    while (firstDayMonth <= maxDate)
                    {
                        lst.Add(new PaymentPeriod()
                        {
                            Date = firstDayMonth.AddMonths(1).AddDays(-1),
                            Description = DateUtilities.MonthAndYear(firstDayMonth)
                        });
                        firstDayMonth = firstDayMonth.AddMonths(1);
                    }
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Bimestre:
                    while (firstDayMonth <= maxDate)
                    {
                        // Covers two months. The label shows both years only when the pair crosses
                        // a year: Dec 2021 gives "12/2021-1/2022", while Sep 2021 gives
                        // "9-10/2021".
                        lst.Add(new PaymentPeriod()
                        {
                            Date = firstDayMonth.AddMonths(2).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(1).Year) ? firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.AddMonths(1).Year.ToString() : firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.Year.ToString()
                        });
                        firstDayMonth = firstDayMonth.AddMonths(2);
                    }
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Trimestre:
                    while (firstDayMonth <= maxDate)
                    {
                        // Covers three months ending on the last day of the third; Nov 2021 ends
                        // 31 Jan 2022 with label "11/2021-1/2022".
                        lst.Add(new PaymentPeriod()
                        {
                            Date = firstDayMonth.AddMonths(3).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(2).Year) ? firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.AddMonths(2).Year.ToString() : firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.Year.ToString()
                        });
                        firstDayMonth = firstDayMonth.AddMonths(3);
                    }
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Semestre:
                    while (firstDayMonth <= maxDate)
                    {
                        // Covers six months; the label uses the sixth month, for example Jul 2021
                        // gives "7-12/2021".
                        lst.Add(new PaymentPeriod()
                        {
                            Date = firstDayMonth.AddMonths(6).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(5).Year) ? firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.AddMonths(5).Year.ToString() : firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.Year.ToString()
                        });
                        firstDayMonth = firstDayMonth.AddMonths(6);
                    }
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Ano:
                    // A single twelve-month period from the first of the enrollment month;
                    // September 2021 ends on 31 Aug 2022.
                    lst.Add(new PaymentPeriod()
                    {
                        Date = firstDayMonth.AddYears(1).AddDays(-1),
                        Description = (enrollmentDate.Month != 1) ? enrollmentDate.Year.ToString() + " / " + enrollmentDate.AddYears(1).Year.ToString() : enrollmentDate.Year.ToString() //2021 / 2022 if enrollment is from september 2021
                    });
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Mandato:
                    // A single period that always ends on 31 December of the enrollment year,
                    // whatever the month.
                    lst.Add(new PaymentPeriod()
                    {
                        Date = new DateTime(enrollmentDate.Year,12,31),
                        Description = enrollmentDate.Year.ToString() 
                    });
                    break;
                case Enums.Tax_UnidMed.UnidTempo_Epoca:
                    // The season must overlap the window. Its end must not be null to pass that
                    // filter, so reading .Value below is covered. When no season overlaps, the
                    // list stays empty.
                    var epoca = db.spoepocas.AsNoTracking().FirstOrDefault(c => c.epo_inicio <= maxDate && c.epo_termino >= enrollmentDate);
                    if(epoca != null)
                    {
                        lst.Add(new PaymentPeriod()
                        {
                            Date = epoca.epo_termino.Value,
                            Description = epoca.epo_especial + " (" + epoca.epo_inicio.ToShortDateString() + " - " + epoca.epo_termino.Value.ToShortDateString() + ")"
                        });
                    }
                    break;
                case Enums.Tax_UnidMed.UnidTempo_NDiasDesde:

                    // Unlike the calendar units, these periods start on the enrollment date itself
                    // rather than on the first of the month.
                    firstDayMonth = enrollmentDate;
                    // A null or non-positive day count adds no period and also stops the loop from
                    // never advancing. With 25/05/2021 and 30 days, the first period ends on
                    // 23/06/2021.
                    while (firstDayMonth <= maxDate && (ndays ?? 0) > 0)
                    {
                        lst.Add(new PaymentPeriod()
                        {
                            Date = firstDayMonth.AddDays((ndays ?? 0)).AddDays(-1),
                            Description = firstDayMonth.ToString("dd/MM/yyyy") + "-" + firstDayMonth.AddDays((ndays??0)).AddDays(-1).ToString("dd/MM/yyyy") //25/05/2021-24/05/2021 -> 24 ja eh dia inteiro e ele recolhe incluindo a ultima data
                        });
                        firstDayMonth = firstDayMonth.AddDays((ndays ?? 0));
                    }
                    
                    break;
                // Any unit without a case, including the single-payment one, yields an empty list.
                default:
                    //"-2" UnidTempo_Unica
                    break;
            }


            // The list may be empty but is never null.
            return lst;
        }
        
    }
}
