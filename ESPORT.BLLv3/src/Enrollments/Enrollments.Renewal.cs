/*
 * Reads and renews a member's enrollments. GetUserEnrollmentsAsync2 lists current enrollments as
 * Enrollment contracts and asks IsEnrollmentRenewable whether each may be renewed.
 * CheckRenewEnrollmentSchedules judges one enrollment against the schedules it still holds.
 * RenewEnrollment wraps ProcessRenewEnrollment in a database transaction, commits only when the
 * stored procedure reports Ok, and then rereads the member's enrollments through
 * GetUserEnrollments. Both single-enrollment paths look the enrollment up by input.InsId together
 * with indId, so an id belonging to another member counts as not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.COM;
using ESPORT.Enums;
using ESPORT.Resources;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Despite its name, this runs synchronously: the query and the mapping both finish before
        /// it returns a fully built list.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ESPORT.Contracts.Enrollment> GetUserEnrollmentsAsync2(Guid indId, ESPORT.Contracts.EnrollmentInputParameters input)
        {
            // A null input.Date means today. This one date bounds the enrollment and schedule end
            // dates below and is the reference date passed to IsEnrollmentRenewable.
            DateTime date = input.Date == null ? DateTime.Today : DateUtils.FromJsonDate(input.Date);

            List<ESPORT.Contracts.Enrollment> memberEnrollments = new List<Contracts.Enrollment>();

            // Keeps the member's uncancelled enrollments with ins_tipo null, in a project of type
            // M, ending on or after date, optionally filtered by status. With input.CheckSchedule
            // set, at least one linked schedule must also match status and CprId, fall within the
            // ThorMin to ThorMax range and end on or after date. That schedule must have
            // hom_insc_ea above zero, or hom_insc_es above zero when CheckInscES is set.
            var dt = db.spoinscricoes.AsNoTracking()
                .Where(i => i.ins_indid == indId && (input.Status == null || input.Status == i.ins_status) && i.ins_tipo == null && i.spocenproj.spoprojectos.pro_tipo == "M" && i.ins_termino >= date
                    && i.ins_jacancelou != true &&
                     (!input.CheckSchedule || i.spoinshorarios.Any(h => h.inh_homid != null && (input.Status == null || input.Status == h.spohorarios_master.hom_status) && (input.CprId == null || h.spohorarios_master.hom_cprid == input.CprId) && h.spohorarios_master.hom_termino >= date
                                                                    && (input.ThorMin == null || h.spohorarios_master.hom_thorid >= input.ThorMin) && (input.ThorMax == null || h.spohorarios_master.hom_thorid <= input.ThorMax)
                                                                    && (h.spohorarios_master.hom_insc_ea > 0 || (input.CheckInscES && h.spohorarios_master.hom_insc_es > 0))
                                                 )))
                .Select(ins => new
                {
                    ins.ins_id,
                    ins.spotaxas.tax_descricao,
                    ins.ins_indid,
                    ins.spocenproj.cpr_cenid,
                    ins.ins_cprid,
                    Tax = ins.spotaxas != null ? new ESPORT.Contracts.Tax { Id = ins.spotaxas.tax_id } : null,
                    ins.spocenproj.cpr_proid,
                    ins.ins_inicio,
                    Renewed = ins.ins_jarenovou == null ? 0 : ins.ins_jarenovou.Value,
                    IsUl = ins.spotaxas.tax_tipo == "Carregamento" && ins.spotaxas.tax_unidmed == "Valor",
                    ins.spotaxas.tax_ulvalorminimo,
                    ins.spotaxas.tax_ulvalorinc,
                    ins.ins_termino,
                    ins.spotaxas.tax_renovapara,
                    ins.spotaxas.tax_unidmedren,
                    ins.spotaxas.tax_tolantren,
                    ins.spotaxas.tax_tolpostren
                });

            if (dt != null && dt.Any())
            {
                foreach (var g in dt)
                {
                    // Without a fee, CanEnrollWithSchedules is false and IsEnrollmentRenewable is
                    // not called.
                    memberEnrollments.Add(new Contracts.Enrollment
                    {
                        Id = g.ins_id,
                        Description = g.tax_descricao,
                        IndId = g.ins_indid,
                        CenterId = g.cpr_cenid,
                        CprId = g.ins_cprid,
                        Tax = g.Tax,
                        ProjectId = g.cpr_proid,
                        Date = g.ins_inicio,
                        Renewed = (short)g.Renewed,
                        IsUl = g.IsUl,
                        MinUlAmount = g.tax_ulvalorminimo,
                        IncUlAmount = g.tax_ulvalorinc,
                        CanEnrollWithSchedules = g.Tax != null ? IsEnrollmentRenewable(date, g.ins_termino, g.Tax.Id,
                            g.tax_renovapara,
                            g.tax_unidmedren,
                            g.tax_tolantren,
                            g.tax_tolpostren) : false
                    });
                }
            }

            return memberEnrollments;
        }

        /// <summary>
        /// Returns a one-item list saying whether input.InsId can be renewed with the schedules it
        /// still holds, or an empty list when the member has no such enrollment.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.Enrollment> CheckRenewEnrollmentSchedules(Guid indId, ESPORT.Contracts.EnrollmentInputParameters input)
        {
            bool canEnrollWithSchedules = false;
            IList<ESPORT.Contracts.Enrollment> memberEnrollments = new List<Contracts.Enrollment>();

            var ins = db.spoinscricoes.AsNoTracking()
                .FirstOrDefault(e => e.ins_id==input.InsId && e.ins_indid == indId);

            if (ins == null)
                return memberEnrollments;

            List<spoinshorarios> insSchedules;
            // Renewal starts at input.RenewFrom, or else the day after the enrollment ends. A null
            // end date yields the day after DateTime.MinValue.
            DateTime dateIniToRenew = input.RenewFrom==null ? ins.ins_termino.GetValueOrDefault().AddDays(1) : input.RenewFrom.GetValueOrDefault();
            // Only schedule links ending on or after the enrollment's own end date carry over into
            // the renewal.
            insSchedules = ins.spoinshorarios.Where(e => e.inh_termino >= ins.ins_termino).ToList();


            if (insSchedules!=null && insSchedules.Any()) {
                // True only if every carried-over schedule's master period contains the renewal
                // start. For example, if the enrollment ends on day D and no RenewFrom is given, a
                // master ending on day D fails, because D+1 lies after it.
                canEnrollWithSchedules = !insSchedules.Where(h => !(h.spohorarios_master.hom_inicio <= dateIniToRenew && h.spohorarios_master.hom_termino >= dateIniToRenew)).Any();
            }
            else
            {
                // With no schedules to carry over, nothing can clash.
                canEnrollWithSchedules = true;
            }
            
            // IsUl uses the same fee test as the list query, but a missing fee gives false here.
            memberEnrollments.Add(new Contracts.Enrollment
            {
                Id = ins.ins_id,
                IndId = ins.ins_indid,
                CenterId = ins.spocenproj.cpr_cenid,
                CprId = ins.ins_cprid,
                Tax = ins.spotaxas!=null? new Contracts.Tax { Id = ins.spotaxas.tax_id } : null,
                ProjectId = ins.spocenproj.cpr_proid,
                Date = ins.ins_inicio,
                Renewed = ins.ins_jarenovou == null ? (short)0: ins.ins_jarenovou.Value,
                IsUl = ins.spotaxas != null && ins.spotaxas.tax_tipo == "Carregamento" && ins.spotaxas.tax_unidmed == "Valor",
                CanEnrollWithSchedules= canEnrollWithSchedules
            });

            return memberEnrollments;
        }

        /// <summary>
        /// Returns the member's refreshed enrollments after a successful renewal, or null when the
        /// procedure reports anything other than Ok.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.Enrollment> RenewEnrollment(Guid indId, EnrollmentInputParameters input)
        {
            IEnumerable<ESPORT.Contracts.Enrollment> ret = null;

            using (var trans = db.Database.BeginTransaction())
            {
                try
                {
                    // The stored procedure runs inside this transaction, so a rollback discards
                    // its work. GetUserEnrollments runs after the commit, so it reads the renewed
                    // data.
                    if (ProcessRenewEnrollment(indId, input) == StoredProcedures.OperationResult.Ok)
                    {
                        // commitar 
                        trans.Commit();
                        ret = GetUserEnrollments(indId, input);
                    }
                    else // aconteceu um problema
                    {
                        trans.Rollback();
                    }
                }
                catch (Exception)
                {
                    // Any exception undoes the transaction and is rethrown unchanged.
                    trans.Rollback();
                    throw;
                }
            }

            return ret;
        }

        /// <summary>
        /// Renews the member's enrollment input.InsId from input.RenewFrom (else the day after its end)
        /// with fee input.TaxId (else its own) through spo_updateInscricaoRenovacao.
        /// </summary>
        private StoredProcedures.OperationResult ProcessRenewEnrollment(Guid indId, EnrollmentInputParameters input)
        {
            var ins = db.spoinscricoes.FirstOrDefault(e => e.ins_id == input.InsId && e.ins_indid == indId);
            if (ins == null)
                return StoredProcedures.OperationResult.NotFound;
            // With no input.TaxId, the enrollment's current fee is reused. An unknown TaxId leaves
            // tax null, so a null fee id and a null renewal unit reach the procedure.
            var tax = input.TaxId == null ? ins.spotaxas : db.spotaxas.FirstOrDefault(t => t.tax_id == input.TaxId);
            DateTime dateIniToRenew = input.RenewFrom == null ? ins.ins_termino.GetValueOrDefault().AddDays(1) : input.RenewFrom.GetValueOrDefault();
            // Output parameter that the procedure fills; its value is not read here.
            var renovada = new System.Data.Entity.Core.Objects.ObjectParameter("RENOVADA", typeof(string));
            var result = db.spo_updateInscricaoRenovacao(indId, ins.ins_id, tax?.tax_id, tax?.tax_unidmedren, dateIniToRenew, renovada).FirstOrDefault();
            // A missing result row or a null ESTADO maps to NotFound. Any other code is cast as it
            // is, and RenewEnrollment rolls back on every value except 0.
            return (StoredProcedures.OperationResult)(result?.ESTADO ?? (int)StoredProcedures.OperationResult.NotFound);
        }

        /// <summary>
        /// States the stored procedures answer in their ESTADO column.
        /// </summary>
        public static class StoredProcedures
        {
            /// <summary>
            /// These codes match the ESTADO values. ProcessRenewEnrollment also uses NotFound for a
            /// missing enrollment or a missing result row.
            /// </summary>
            public enum OperationResult { Ok = 0, NotFound = 1 }
        }

    } // class
} // namespace
