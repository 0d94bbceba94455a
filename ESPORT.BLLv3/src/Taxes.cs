/*
 * Lists the taxes that apply now for a filter and turns a tax's billing unit into a list of
 * payment periods, each with an end Date and a display Description. GetTaxes reads tax rows, keeps
 * one row per edit group plus every ungrouped row, and sorts them by description. Each
 * GetPaymentPeriods overload switches on a Tax_UnidMed value and stops at a horizon eighteen
 * months after today. FimDeSemana, Quinzena and Epoca read their ranges from tables, Ano and
 * AnoCivil give one period, and Mes, Bimestre, Trimestre, Semestre and Dia step a date forward by
 * 1, 2, 3 or 6 months or by a day count. The two instance overloads query through the manager's db
 * context and start at the enrolment month or date. The two static overloads open and dispose
 * their own context, resume where billing last stopped, stop at the enrolment end, and return
 * nothing when the enrolment has a type set.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ESPORT.Enums;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3
{
    /// <summary>
    /// The instance methods read through the db context this manager exposes. The static
    /// GetPaymentPeriods overloads each create their own context through EFLoader, so they work
    /// without an instance.
    /// </summary>
    public class Taxes : BaseManager
    {
        /// <summary>
        /// Returns the taxes valid at the moment of the call as lightweight Tax contracts. A null
        /// id returns every match, and each filter in input applies only when its value is set. The
        /// ordering and deduplication happen in memory after the query.
        /// </summary>
        public List<Contracts.Tax> GetTaxes(Guid? id, Contracts.TaxInputParameters input)
        {
            // A tax passes when all of these hold. If ProfId is set, a user-link row must have
            // status true, pode true and that indid. tax_status is not false, so null passes.
            // DateTime.Now, including the time of day, lies within tax_inicio and tax_termino
            // inclusive. The project id matches ProId as text. The unit of use equals Unidut. The
            // tax has no segment rows, or it has an active segment row equal to input.Segment.
            var taxValues = db.spotaxas.AsNoTracking()
                .Where(t => (input.ProfId == null || t.spousrtaxas.Any(usr => usr.utx_status == true && usr.utx_indid == input.ProfId && usr.utx_pode == true)) && t.tax_status != false && t.tax_inicio <= DateTime.Now && t.tax_termino >= DateTime.Now && (id == null || t.tax_id == id) && (string.IsNullOrEmpty(input.ProId) || t.spocenproj.cpr_proid.ToString() == input.ProId) && (string.IsNullOrEmpty(input.Unidut) || t.tax_unidut == input.Unidut) && (!t.spotaxsegmentos.Any() || t.spotaxsegmentos.Any(st => st.txs_status == true && st.txs_segid == input.Segment)))
                .Select(
                    t => new Contracts.Tax
                    {
                        Id = t.tax_id,
                        Description = t.tax_descricao,
                        MeasureUnitOfUse = t.tax_unidut,
                        Group = t.tax_editgroup
                    }).ToList();

            // Taxes without an edit group are set aside so that the grouping below cannot merge
            // them; every one of them is returned.
            var notGroup = taxValues.Where(t => t.Group == null).ToList() ?? new List<Contracts.Tax>();
            taxValues = taxValues.Where(t => t.Group != null).ToList();
            if (taxValues.Any())
            {
                // Grouped taxes are cut to one per edit group. The query has no ordering, so the
                // kept member is whichever the database returned first. Example: A and B in group
                // g and C with no group come back as A (or B) and C.
                taxValues = taxValues.GroupBy(t => t.Group).Select(g => g.First()).ToList();
            }
            // Ungrouped taxes are appended after the grouped ones, so the final sort alone sets
            // the order the caller sees.
            taxValues.AddRange(notGroup);

            return taxValues.OrderBy(p => p.Description).ToList();
        
        }

        /// <summary>
        /// Builds the periods for a tax entity's unit, starting from the enrolment month and ending
        /// at the horizon. l is the culture name handed to the resource formatter for the
        /// FimDeSemana and Quinzena labels. An enum value with no case returns an empty list.
        /// </summary>
        public List<Contracts.PaymentPeriod> GetPaymentPeriods(DateTime enrollmentDate, DataModel.spotaxas tax, string l)
        {
            var PeriodsTax = new List<Contracts.PaymentPeriod>();
            // Moves back to the first day of the enrolment month. Example: enrolment on the 17th
            // subtracts 16 days and lands on the 1st. Time of day is kept.
            var firstDayMonth = enrollmentDate.AddDays(-enrollmentDate.Day + 1);
            // The horizon is the day before the same day 18 months ahead. Example: today 10 March
            // gives 9 September of the following year. The query filters and loops below treat it
            // as inclusive.
            var maxDate = DateTime.Today.AddMonths(18).AddDays(-1);

            switch (tax.tax_unidmedEnum)
            {
                case Tax_UnidMed.FimDeSemana:
                    // Takes every "Semanal" row that overlaps the range from the enrolment date to
                    // the horizon. tpe_termino must be non-null because .Value is read. When a row
                    // began before enrolment, its label starts at the enrolment date, so the first
                    // range is shown partial.
                    PeriodsTax.AddRange(db.spotaxperiodos.AsNoTracking().AsNoTracking().Where(c => c.tpe_tipo == "Semanal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate).ToList().Select(c => new Contracts.PaymentPeriod { Date = c.tpe_termino.Value, Description = (Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.SemanaDe_A_, l, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })) }));
                    break;
                case Tax_UnidMed.Quinzena:
                    // Same as the FimDeSemana case but with "Quinzenal" rows and the QuinzenaDe_A_
                    // label. The single AsNoTracking is enough; the doubled call in the case above
                    // changes nothing.
                    PeriodsTax.AddRange(db.spotaxperiodos.AsNoTracking().Where(c => c.tpe_tipo == "Quinzenal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate).ToList().Select(c => new Contracts.PaymentPeriod { Date = c.tpe_termino.Value, Description = (Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.QuinzenaDe_A_, l, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })) }));

                    break;
                case Tax_UnidMed.Ano:
                    // One period from the first of the enrolment month to the day before the same
                    // date a year later. Example: a March enrolment ends on the last day of
                    // February the next year and is labelled "Y / Y+1". A January enrolment stays
                    // within one year and gets the single year.
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = firstDayMonth.AddYears(1).AddDays(-1),
                        Description = ((enrollmentDate.Month != 1) ? enrollmentDate.Year.ToString() + " / " + enrollmentDate.AddYears(1).Year.ToString() : enrollmentDate.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.AnoCivil:
                    // One period ending 31 December of the enrolment year, regardless of the
                    // enrolment month.
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = new DateTime(enrollmentDate.Year, 12, 31),
                        Description = (enrollmentDate.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.Epoca:
                    // Picks one epoch that overlaps the range from enrolment to the horizon. With
                    // several matches and no ordering, which one comes back is up to the database.
                    // With none, the list stays empty.
                    var epochInterval = db.spoepocas.FirstOrDefault(c => c.epo_inicio <= maxDate && c.epo_termino >= enrollmentDate);
                    if (epochInterval != null)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = epochInterval.epo_termino.Value,
                            Description = (epochInterval.epo_especial + " (" + epochInterval.epo_inicio.ToShortDateString() + " - " + epochInterval.epo_termino.Value.ToShortDateString() + ")")
                        });
                    }
                    break;
                case Tax_UnidMed.Mes:
                    // Walks month by month from the first of the enrolment month while the start
                    // is not past the horizon. Each period ends on the month's last day. Example:
                    // enrolment in March, today 10 March gives 1 March to 1 September of the next
                    // year, 19 periods. An older enrolment adds one period per earlier month.
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(1).AddDays(-1),
                            Description = DateUtilities.MonthAndYear(firstDayMonth)
                        });
                        firstDayMonth = firstDayMonth.AddMonths(1);
                    }
                    break;
                case Tax_UnidMed.Bimestre:
                    // Two-month blocks aligned to the enrolment month. The label names the first
                    // and second month, e.g. "11-12/Y", or gives each month its year when the
                    // block crosses a year, e.g. "12/Y-1/Y+1".
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(2).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(1).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.AddMonths(1).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(2);
                    }
                    break;
                case Tax_UnidMed.Trimestre:
                    // Three-month blocks; the label uses the first and third month. Example: a
                    // November start reaches January, so it crosses the year and reads
                    // "11/Y-1/Y+1".
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(3).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(2).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.AddMonths(2).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(3);
                    }
                    break;
                case Tax_UnidMed.Semestre:
                    // Six-month blocks labelled with the first and sixth month. A July start stays
                    // within the year and reads "7-12/Y"; an August start crosses into the next
                    // year.
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(6).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(5).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.AddMonths(5).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(6);
                    }
                    break;
                case Tax_UnidMed.Dia:
                    // Blocks of tax_ndias days starting at the first of the enrolment month, not
                    // at the enrolment date. tax_ndias must be positive, since the loop only ends
                    // once the start passes the horizon. Example: 10 days from 1 March gives 1–10
                    // March, then 11–20 March. Labels use the fixed dd/MM/yyyy pattern instead of
                    // the culture's short date.
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddDays((int)tax.tax_ndias).AddDays(-1),
                            Description = (firstDayMonth.ToString("dd/MM/yyyy") + "-" + firstDayMonth.AddDays((int)tax.tax_ndias).AddDays(-1).ToString("dd/MM/yyyy"))
                        });
                        firstDayMonth = firstDayMonth.AddDays((int)tax.tax_ndias);
                    }
                    break;
            }

            return PeriodsTax;
        }
        
        /// <summary>
        /// Same period rules as the entity overload, but the unit and day count come in as plain
        /// values. ndays is read only for Dia and must then have a value. Unlike the overload
        /// above, Dia periods start on the enrolment date itself.
        /// </summary>
        public List<Contracts.PaymentPeriod> GetPaymentPeriods(DateTime enrollmentDate, Tax_UnidMed unidMed, int? ndays, string lang)
        {
            var PeriodsTax = new List<Contracts.PaymentPeriod>();
            var firstDayMonth = enrollmentDate.AddDays(-enrollmentDate.Day + 1);
            var maxDate = DateTime.Today.AddMonths(18).AddDays(-1);

            switch (unidMed)
            {
                case Tax_UnidMed.FimDeSemana:
                    // As in the overload above, ToList runs the query before Select, so the
                    // projection runs in memory.
                    PeriodsTax.AddRange(db.spotaxperiodos.AsNoTracking().AsNoTracking().Where(c => c.tpe_tipo == "Semanal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate).ToList().Select(c => new Contracts.PaymentPeriod { Date = c.tpe_termino.Value, Description = (Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.SemanaDe_A_, lang, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })) }));
                    break;
                case Tax_UnidMed.Quinzena:
                    PeriodsTax.AddRange(db.spotaxperiodos.AsNoTracking().Where(c => c.tpe_tipo == "Quinzenal" && c.tpe_termino >= enrollmentDate && c.tpe_inicio <= maxDate).ToList().Select(c => new Contracts.PaymentPeriod { Date = c.tpe_termino.Value, Description = (Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.QuinzenaDe_A_, lang, new List<string>() { (c.tpe_inicio < enrollmentDate) ? enrollmentDate.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })) }));

                    break;
                case Tax_UnidMed.Ano:
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = firstDayMonth.AddYears(1).AddDays(-1),
                        Description = ((enrollmentDate.Month != 1) ? enrollmentDate.Year.ToString() + " / " + enrollmentDate.AddYears(1).Year.ToString() : enrollmentDate.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.AnoCivil:
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = new DateTime(enrollmentDate.Year, 12, 31),
                        Description = (enrollmentDate.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.Epoca:
                    // Unlike the entity overload, the epoch is read without change tracking; the
                    // selection rule is the same.
                    var epochInterval = db.spoepocas.AsNoTracking().FirstOrDefault(c => c.epo_inicio <= maxDate && c.epo_termino >= enrollmentDate);
                    if (epochInterval != null)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = epochInterval.epo_termino.Value,
                            Description = (epochInterval.epo_especial + " (" + epochInterval.epo_inicio.ToShortDateString() + " - " + epochInterval.epo_termino.Value.ToShortDateString() + ")")
                        });
                    }
                    break;
                case Tax_UnidMed.Mes:
                    // Monthly walk identical to the entity overload: from the first of the
                    // enrolment month up to and including the month that holds the horizon.
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(1).AddDays(-1),
                            Description = DateUtilities.MonthAndYear(firstDayMonth)
                        });
                        firstDayMonth = firstDayMonth.AddMonths(1);
                    }
                    break;
                case Tax_UnidMed.Bimestre:
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(2).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(1).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.AddMonths(1).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(1).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(2);
                    }
                    break;
                case Tax_UnidMed.Trimestre:
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(3).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(2).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.AddMonths(2).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(2).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(3);
                    }
                    break;
                case Tax_UnidMed.Semestre:
                    while (firstDayMonth <= maxDate)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddMonths(6).AddDays(-1),
                            Description = (firstDayMonth.Year != firstDayMonth.AddMonths(5).Year) ? (firstDayMonth.Month.ToString() + "/" + firstDayMonth.Year.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.AddMonths(5).Year.ToString()) : (firstDayMonth.Month.ToString() + "-" + firstDayMonth.AddMonths(5).Month.ToString() + "/" + firstDayMonth.Year.ToString())
                        });
                        firstDayMonth = firstDayMonth.AddMonths(6);
                    }
                    break;
                case Tax_UnidMed.Dia:
                    // The loop variable is reset to the enrolment date, so periods are counted
                    // from that day. Example: enrolment 17 March with ndays 7 gives 17–23 March,
                    // then 24–30 March. A null ndays makes the cast throw.
                    for (firstDayMonth = enrollmentDate; firstDayMonth <= maxDate; firstDayMonth = firstDayMonth.AddDays((int)ndays))
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = firstDayMonth.AddDays((int)ndays).AddDays(-1),
                            Description = (firstDayMonth.ToString("dd/MM/yyyy") + "-" + firstDayMonth.AddDays((int)ndays).AddDays(-1).ToString("dd/MM/yyyy"))
                        });
                    }
                    break;
            }

            return PeriodsTax;
        }


        /// <summary>
        /// Builds the periods still open for one enrolment of a tax. Each table-backed case opens a
        /// context from EFLoader and disposes it at the end of its using block. Periods are bounded
        /// by both the 18-month horizon and ins_termino.
        /// </summary>
        public static List<Contracts.PaymentPeriod> GetPaymentPeriods(DataModel.spotaxas tax, DataModel.spoinscricoes ins, string l)
        {
            var PeriodsTax = new List<Contracts.PaymentPeriod>();

            // Enrolments with any ins_tipo value get no periods at all.
            if (ins.ins_tipo != null)
            {
                return PeriodsTax;
            }

            // Billing resumes the day after the last debit, but never later than today. A last
            // debit on 31 Jan with today 15 Mar gives 1 Feb. A last debit on 20 Mar gives today.
            // With no debit yet, billing resumes at the enrolment start.
            var dateLoop = (ins.ins_dataultdeb?.AddDays(1) ?? ins.ins_inicio) < DateTime.Today ? (ins.ins_dataultdeb?.AddDays(1) ?? ins.ins_inicio).Value : DateTime.Today;
            // Horizon as in the instance overloads. If ins_dataultdeb and ins_inicio are both
            // null, the lifted comparison above is false and today becomes the start.
            var maxDate = DateTime.Today.AddMonths(18).AddDays(-1);
            
            // Reads the unit through the entity's tax_unidmedEnum property rather than parsing
            // text.
            switch (tax.tax_unidmedEnum)
            {
                case Tax_UnidMed.FimDeSemana:
                    // The query also requires tpe_inicio on or before ins_termino, so periods that
                    // begin after the enrolment ends are left out. Row labels are clipped to
                    // dateLoop, not to the enrolment date.
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        PeriodsTax.AddRange(db.spotaxperiodos.Where(c => c.tpe_tipo == "Semanal" && c.tpe_termino >= dateLoop && c.tpe_inicio <= maxDate && c.tpe_inicio <= ins.ins_termino)
                            .ToList().Select(c => new Contracts.PaymentPeriod
                            {
                                Date = c.tpe_termino.Value,
                                Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                    Resources.Internal.SemanaDe_A_, l,
                                    new List<string>
                                    {
                                        (c.tpe_inicio < dateLoop)
                                            ? dateLoop.ToShortDateString()
                                            : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString()
                                    })
                            }));
                    }

                    break;
                case Tax_UnidMed.Quinzena:
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        // Same filters and clipping as the FimDeSemana case, using "Quinzenal"
                        // rows and the QuinzenaDe_A_ label.
                        PeriodsTax.AddRange(db.spotaxperiodos.Where(c => c.tpe_tipo == "Quinzenal" && c.tpe_termino >= dateLoop && c.tpe_inicio <= maxDate && c.tpe_inicio <= ins.ins_termino)
                                .ToList().Select(c => new Contracts.PaymentPeriod
                                {
                                    Date = c.tpe_termino.Value,
                                    Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.QuinzenaDe_A_, l, new List<string>() { (c.tpe_inicio < dateLoop) ? dateLoop.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })
                                }));
                    }

                    break;
                case Tax_UnidMed.Ano:
                    // One year counted from dateLoop itself, not from a month start. Example: 15
                    // March runs to 14 March of the next year. This case does not check
                    // ins_termino.
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = dateLoop.AddYears(1).AddDays(-1),
                        Description = ((dateLoop.Month != 1) ? dateLoop.Year.ToString() + " / " + dateLoop.AddYears(1).Year.ToString() : dateLoop.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.AnoCivil:
                    // One period to 31 December of the year dateLoop falls in.
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = new DateTime(dateLoop.Year, 12, 31),
                        Description = (dateLoop.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.Epoca:
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        // Picks one epoch overlapping the range from dateLoop to the horizon,
                        // tracked by this short-lived context. The label is built from the
                        // lowercased De and a resource strings around the two dates, without
                        // epo_especial.
                        var epochInterval = db.spoepocas.FirstOrDefault(c => c.epo_inicio <= maxDate && c.epo_termino >= dateLoop);
                        if (epochInterval != null)
                        {
                            PeriodsTax.Add(new Contracts.PaymentPeriod
                            {
                                Date = epochInterval.epo_termino.Value,
                                Description = (Resources.External.De.ToLower() + epochInterval.epo_inicio.ToShortDateString() + Resources.External.a.ToLower() + epochInterval.epo_termino.Value.ToShortDateString())
                            });
                        }
                    }

                    break;
                case Tax_UnidMed.Mes:
                    // Steps a month at a time from dateLoop, which need not be the first of a
                    // month. Example: 15 March gives 15 March–14 April. The loop stops past the
                    // horizon or past ins_termino. A null ins_termino makes the lifted comparison
                    // false, so no periods are produced.
                    while (dateLoop <= maxDate && dateLoop <= ins.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(1).AddDays(-1),
                            Description = DateUtilities.MonthAndYear(dateLoop)
                        });
                        dateLoop = dateLoop.AddMonths(1);
                    }
                    break;
                case Tax_UnidMed.Bimestre:
                    // Two-month steps from dateLoop with the same bounds and the same null-termino
                    // behaviour as the monthly case.
                    while (dateLoop <= maxDate && dateLoop <= ins.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(2).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(1).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(1).Month.ToString() + "/" + dateLoop.AddMonths(1).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(1).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(2);
                    }
                    break;
                case Tax_UnidMed.Trimestre:
                    // Three-month steps from dateLoop, labelled with the first and third month.
                    while (dateLoop <= maxDate && dateLoop <= ins.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(3).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(2).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(2).Month.ToString() + "/" + dateLoop.AddMonths(2).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(2).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(3);
                    }
                    break;
                case Tax_UnidMed.Semestre:
                    // Six-month steps from dateLoop, labelled with the first and sixth month.
                    while (dateLoop <= maxDate && dateLoop <= ins.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(6).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(5).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(5).Month.ToString() + "/" + dateLoop.AddMonths(5).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(5).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(6);
                    }
                    break;
                case Tax_UnidMed.Dia:
                    // Steps of tax_ndias days from dateLoop. Like the other loops, it needs a
                    // positive count to move past the bounds.
                    while (dateLoop <= maxDate && dateLoop <= ins.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddDays((int)tax.tax_ndias).AddDays(-1),
                            Description = (dateLoop.ToString("dd/MM/yyyy") + "-" + dateLoop.AddDays((int)tax.tax_ndias).AddDays(-1).ToString("dd/MM/yyyy"))
                        });
                        dateLoop = dateLoop.AddDays((int)tax.tax_ndias);
                    }
                    break;
            }

            return PeriodsTax;
        }
        
        /// <summary>
        /// Same rules as the entity-and-enrolment overload, but every field comes from one
        /// spo_selectDividasIndividuo_Result row. The Epoca label here includes epo_especial.
        /// </summary>
        public static List<Contracts.PaymentPeriod> GetPaymentPeriods(DataModel.spo_selectDividasIndividuo_Result tax, string l)
        {
            var PeriodsTax = new List<Contracts.PaymentPeriod>();

            if (tax.ins_tipo != null)
            {
                return PeriodsTax;
            }

            // Resume date is the day after the last debit, or the enrolment start with no debit yet,
            // capped at today.
            var dateLoop = (tax.ins_dataultdeb?.AddDays(1) ?? tax.ins_inicio) < DateTime.Today ? (tax.ins_dataultdeb?.AddDays(1) ?? tax.ins_inicio).Value : DateTime.Today;
            var maxDate = DateTime.Today.AddMonths(18).AddDays(-1);

            // The unit arrives as text. Enum.Parse is case-sensitive and throws on null or on text
            // that names no Tax_UnidMed member; a numeric string is accepted as the underlying
            // value.
            switch ((Tax_UnidMed)Enum.Parse(typeof(Tax_UnidMed), tax.tax_unidmed))
            {
                case Tax_UnidMed.FimDeSemana:
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        // Same period rows and clipping as the entity overload, bounded by the
                        // row's ins_termino.
                        PeriodsTax.AddRange(db.spotaxperiodos.Where(c => c.tpe_tipo == "Semanal" && c.tpe_termino >= dateLoop && c.tpe_inicio <= maxDate && c.tpe_inicio <= tax.ins_termino)
                            .ToList().Select(c => new Contracts.PaymentPeriod
                            {
                                Date = c.tpe_termino.Value,
                                Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                                    Resources.Internal.SemanaDe_A_, l,
                                    new List<string>
                                    {
                                        (c.tpe_inicio < dateLoop)
                                            ? dateLoop.ToShortDateString()
                                            : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString()
                                    })
                            }));
                    }

                    break;
                case Tax_UnidMed.Quinzena:
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        PeriodsTax.AddRange(db.spotaxperiodos.Where(c => c.tpe_tipo == "Quinzenal" && c.tpe_termino >= dateLoop && c.tpe_inicio <= maxDate && c.tpe_inicio <= tax.ins_termino)
                                .ToList().Select(c => new Contracts.PaymentPeriod
                                {
                                    Date = c.tpe_termino.Value,
                                    Description = Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.QuinzenaDe_A_, l, new List<string>() { (c.tpe_inicio < dateLoop) ? dateLoop.ToShortDateString() : c.tpe_inicio.Value.ToShortDateString(), c.tpe_termino.Value.ToShortDateString() })
                                }));
                    }

                    break;
                case Tax_UnidMed.Ano:
                    // The year period starts at dateLoop and ignores ins_termino, as in the entity
                    // overload.
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = dateLoop.AddYears(1).AddDays(-1),
                        Description = ((dateLoop.Month != 1) ? dateLoop.Year.ToString() + " / " + dateLoop.AddYears(1).Year.ToString() : dateLoop.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.AnoCivil:
                    PeriodsTax.Add(new Contracts.PaymentPeriod
                    {
                        Date = new DateTime(dateLoop.Year, 12, 31),
                        Description = (dateLoop.Year.ToString())
                    });
                    break;
                case Tax_UnidMed.Epoca:
                    using (var db = DataModel.EFLoader.LoadInstance())
                    {
                        // Same epoch choice as the entity overload, but labelled with epo_especial
                        // followed by the date range in parentheses.
                        var epochInterval = db.spoepocas.FirstOrDefault(c => c.epo_inicio <= maxDate && c.epo_termino >= dateLoop);
                        if (epochInterval != null)
                        {
                            PeriodsTax.Add(new Contracts.PaymentPeriod
                            {
                                Date = epochInterval.epo_termino.Value,
                                Description = (epochInterval.epo_especial + " (" + epochInterval.epo_inicio.ToShortDateString() + " - " + epochInterval.epo_termino.Value.ToShortDateString() + ")")
                            });
                        }
                    }

                    break;
                case Tax_UnidMed.Mes:
                    // Month-based walks from here on match the entity overload, bounded by the
                    // row's ins_termino.
                    while (dateLoop <= maxDate && dateLoop <= tax.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(1).AddDays(-1),
                            Description = DateUtilities.MonthAndYear(dateLoop)
                        });
                        dateLoop = dateLoop.AddMonths(1);
                    }
                    break;
                case Tax_UnidMed.Bimestre:
                    while (dateLoop <= maxDate && dateLoop <= tax.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(2).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(1).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(1).Month.ToString() + "/" + dateLoop.AddMonths(1).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(1).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(2);
                    }
                    break;
                case Tax_UnidMed.Trimestre:
                    while (dateLoop <= maxDate && dateLoop <= tax.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(3).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(2).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(2).Month.ToString() + "/" + dateLoop.AddMonths(2).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(2).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(3);
                    }
                    break;
                case Tax_UnidMed.Semestre:
                    while (dateLoop <= maxDate && dateLoop <= tax.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddMonths(6).AddDays(-1),
                            Description = (dateLoop.Year != dateLoop.AddMonths(5).Year) ? (dateLoop.Month.ToString() + "/" + dateLoop.Year.ToString() + "-" + dateLoop.AddMonths(5).Month.ToString() + "/" + dateLoop.AddMonths(5).Year.ToString()) : (dateLoop.Month.ToString() + "-" + dateLoop.AddMonths(5).Month.ToString() + "/" + dateLoop.Year.ToString())
                        });
                        dateLoop = dateLoop.AddMonths(6);
                    }
                    break;
                case Tax_UnidMed.Dia:
                    while (dateLoop <= maxDate && dateLoop <= tax.ins_termino)
                    {
                        PeriodsTax.Add(new Contracts.PaymentPeriod
                        {
                            Date = dateLoop.AddDays((int)tax.tax_ndias).AddDays(-1),
                            Description = (dateLoop.ToString("dd/MM/yyyy") + "-" + dateLoop.AddDays((int)tax.tax_ndias).AddDays(-1).ToString("dd/MM/yyyy"))
                        });
                        // The step parses the text of tax_ndias, while the period end above casts
                        // the value. Both agree only when that text is a plain integer in the
                        // current culture.
                        dateLoop = dateLoop.AddDays(int.Parse(tax.tax_ndias.ToString()));
                    }
                    break;
            }

            return PeriodsTax;
        }
    }
}
