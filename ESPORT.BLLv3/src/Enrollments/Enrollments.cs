/*
 * Reads enrollment rows from db.spoinscricoes and copies each into a new Enrollment contract
 * object. Each method resolves a reference date, builds one filtered LINQ query, optionally
 * requires a matching schedule when CheckSchedule is set, then fills and returns a list.
 * GetEnrollments filters by an optional enrollment id. The two user methods filter by individual,
 * keep only rows with no ins_tipo, project type "T" and not cancelled, read without tracking, and
 * add tax-derived fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Data;
using System.Data.Entity;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// A null id skips the id filter, so every enrollment passing the other checks is returned;
        /// an empty list comes back when nothing matches.
        /// </summary>
        public IEnumerable<Enrollment> GetEnrollments(Guid? id, EnrollmentInputParameters input)
        {
            // With no input date the cutoff is today, so an enrollment whose ins_termino was
            // yesterday is dropped while one ending today is kept.
            var date = input.Date == null ? DateTime.Today : ESPORT.COM.DateUtils.FromJsonDate(input.Date);
            var enrollments = new List<Enrollment>();

            // Each optional input uses the form "value == null || test", so a null value disables
            // that test. With CheckSchedule set, at least one linked schedule must have a master,
            // end on or after the cutoff, and have a thor id within the inclusive range, e.g.
            // ThorMin 2 and ThorMax 4 keep ids 2, 3 and 4. It also needs a positive hom_insc_ea
            // count, or a positive hom_insc_es count when CheckInscES is set.
            var dbQuery =
                db.spoinscricoes.Where(i => (id == null || i.ins_id == id) &&
                    (input.Status == null || input.Status == i.ins_status) &&
                    i.ins_termino >= date &&
                    //Detailed Checks: (not really necessary)
                    (!input.CheckSchedule ||
                        (i.spoinshorarios.Any(h => (h.inh_homid != null) &&
                            (input.Status == null || input.Status == h.spohorarios_master.hom_status) &&
                            (input.CprId == null || h.spohorarios_master.hom_cprid == input.CprId) &&
                            h.spohorarios_master.hom_termino >= date &&
                            (input.ThorMin == null || h.spohorarios_master.hom_thorid >= input.ThorMin) &&
                            (input.ThorMax == null || h.spohorarios_master.hom_thorid <= input.ThorMax) &&
                            (h.spohorarios_master.hom_insc_ea > 0 || (input.CheckInscES && h.spohorarios_master.hom_insc_es > 0)))))
            );

            // Any sends its own query to the database, and the foreach then runs the filter again
            // to read the rows.
            if (dbQuery != null && dbQuery.Any())
            {
                foreach (var enroll in dbQuery)
                {
                    // A null ins_jarenovou becomes 0; center and project ids come from the
                    // spocenproj navigation.
                    enrollments.Add(new Enrollment
                    {
                        Id = enroll.ins_id,
                        IndId = enroll.ins_indid,
                        CenterId = enroll.spocenproj.cpr_cenid,
                        ProjectId = enroll.spocenproj.cpr_proid,
                        Date = enroll.ins_inicio,
                        Renewed = enroll.ins_jarenovou ?? 0,
                    });
                }
            }

            return enrollments;
        }

        /// <summary>
        /// Keeps only enrollments of the given individual; ins_jacancelou != true lets both null
        /// and false through.
        /// </summary>
        public IEnumerable<Enrollment> GetUserEnrollments(Guid indId, EnrollmentInputParameters input)
        {
            var date = input.Date == null ? DateTime.Today : ESPORT.COM.DateUtils.FromJsonDate(input.Date);
            var enrollments = new List<Enrollment>();

            // AsNoTracking means the context does not track the returned entities, so changes to
            // them are not saved through it.
            var dbQuery =
                db.spoinscricoes.AsNoTracking().Where(i => i.ins_indid == indId &&
                    (input.Status == null || input.Status == i.ins_status) &&
                    i.ins_tipo == null && i.spocenproj.spoprojectos.pro_tipo == "T" &&
                    i.ins_termino >= date && (i.ins_jacancelou != true) &&
                    //Detailed Checks: (not really necessary)
                    (!input.CheckSchedule ||
                        (i.spoinshorarios.Any(h => (h.inh_homid != null) &&
                            (input.Status == null || input.Status == h.spohorarios_master.hom_status) &&
                            (input.CprId == null || h.spohorarios_master.hom_cprid == input.CprId) &&
                            h.spohorarios_master.hom_termino >= date &&
                            (input.ThorMin == null || h.spohorarios_master.hom_thorid >= input.ThorMin) &&
                            (input.ThorMax == null || h.spohorarios_master.hom_thorid <= input.ThorMax) &&
                            (h.spohorarios_master.hom_insc_ea > 0 || (input.CheckInscES && h.spohorarios_master.hom_insc_es > 0)))))
            );

            if (dbQuery != null && dbQuery.Any())
            {
                foreach (var enroll in dbQuery)
                {
                    // When spotaxas is null, Description and Tax are null, IsUl is false and the
                    // two amounts take their default. IsUl is true only for tax type
                    // "Carregamento" with unit "Valor". The && in CanEnrollWithSchedules calls
                    // IsEnrollmentRenewable only when a tax is present.
                    enrollments.Add(new Enrollment
                    {
                        Id = enroll.ins_id,
                        Description = enroll.spotaxas?.tax_descricao,
                        IndId = enroll.ins_indid,
                        CenterId = enroll.spocenproj.cpr_cenid,
                        CprId = enroll.ins_cprid,
                        Tax = (enroll.spotaxas == null) ? null : new Tax { Id = enroll.spotaxas.tax_id },
                        ProjectId = enroll.spocenproj.cpr_proid,
                        Date = enroll.ins_inicio,
                        Renewed = enroll.ins_jarenovou ?? 0,
                        IsUl = enroll.spotaxas != null && enroll.spotaxas.tax_tipo == "Carregamento" && enroll.spotaxas.tax_unidmed == "Valor",
                        MinUlAmount = enroll.spotaxas != null ? enroll.spotaxas.tax_ulvalorminimo : default,
                        IncUlAmount = enroll.spotaxas != null ? enroll.spotaxas.tax_ulvalorinc : default,
                        CanEnrollWithSchedules = enroll.spotaxas != null && IsEnrollmentRenewable(enroll)
                    });
                }
            }

            return enrollments;
        }

        /// <summary>
        /// Runs synchronously and returns a filled list, using the same filter and projection as
        /// GetUserEnrollments; the two return identical results only while their bodies stay
        /// identical.
        /// </summary>
        public IEnumerable<Enrollment> GetUserEnrollmentsAsync(Guid indId, EnrollmentInputParameters input)
        {
            var date = input.Date == null ? DateTime.Today : ESPORT.COM.DateUtils.FromJsonDate(input.Date);
            var enrollments = new List<Enrollment>();

            // The filter here repeats GetUserEnrollments, so a change to either query alters which
            // rows one method returns but not the other.
            var dbQuery =
                db.spoinscricoes.AsNoTracking().Where(i => i.ins_indid == indId &&
                    (input.Status == null || input.Status == i.ins_status) &&
                    i.ins_tipo == null && i.spocenproj.spoprojectos.pro_tipo == "T" &&
                    i.ins_termino >= date && (i.ins_jacancelou != true) &&
                    //Detailed Checks: (not really necessary)
                    (!input.CheckSchedule ||
                        (i.spoinshorarios.Any(h => (h.inh_homid != null) &&
                            (input.Status == null || input.Status == h.spohorarios_master.hom_status) &&
                            (input.CprId == null || h.spohorarios_master.hom_cprid == input.CprId) &&
                            h.spohorarios_master.hom_termino >= date &&
                            (input.ThorMin == null || h.spohorarios_master.hom_thorid >= input.ThorMin) &&
                            (input.ThorMax == null || h.spohorarios_master.hom_thorid <= input.ThorMax) &&
                            (h.spohorarios_master.hom_insc_ea > 0 || (input.CheckInscES && h.spohorarios_master.hom_insc_es > 0)))))
            );

            if (dbQuery != null && dbQuery.Any())
            {
                foreach (var enroll in dbQuery)
                {
                    // Fields are copied exactly as in GetUserEnrollments, including the null tax
                    // defaults and the guarded IsEnrollmentRenewable call.
                    enrollments.Add(new Enrollment
                    {
                        Id = enroll.ins_id,
                        Description = enroll.spotaxas?.tax_descricao,
                        IndId = enroll.ins_indid,
                        CenterId = enroll.spocenproj.cpr_cenid,
                        CprId = enroll.ins_cprid,
                        Tax = (enroll.spotaxas == null) ? null : new Tax { Id = enroll.spotaxas.tax_id },
                        ProjectId = enroll.spocenproj.cpr_proid,
                        Date = enroll.ins_inicio,
                        Renewed = enroll.ins_jarenovou ?? 0,
                        IsUl = enroll.spotaxas != null && enroll.spotaxas.tax_tipo == "Carregamento" && enroll.spotaxas.tax_unidmed == "Valor",
                        MinUlAmount = enroll.spotaxas != null ? enroll.spotaxas.tax_ulvalorminimo : default,
                        IncUlAmount = enroll.spotaxas != null ? enroll.spotaxas.tax_ulvalorinc : default,
                        CanEnrollWithSchedules = enroll.spotaxas != null && IsEnrollmentRenewable(enroll)
                    });
                }
            }

            return enrollments;
        }
    }
}
