/*
 * Decides whether an enrollment is open for renewal today, using its start and end dates and its
 * fee's renewal settings. Both overloads apply the same rule: one reads the values from the
 * enrollment and its fee, and the other takes them as arguments.
 */
using System;
using System.Collections.Generic;
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Contracts;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using System.Web.Script.Serialization;
using ESPORT.Interfaces;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        public bool IsEnrollmentRenewable(spoinscricoes ins)
        {
            bool canRenovar = false;
            DateTime today = DateTime.Today;
            spotaxas tax = ins.spotaxas;
            // Renewal is only considered when the fee has no renewal target or renews into itself.
            // Unit "EPOCA" never qualifies.
            if (tax.tax_renovapara == null || tax.tax_renovapara == tax.tax_id)
            {
                if (tax.tax_unidmedren != "EPOCA")
                {
                    // With no early tolerance, the window opens at the enrollment start. Otherwise
                    // it opens that many days before the end: an end of 31 Mar with tolerance 10
                    // opens on 21 Mar.
                    DateTime insInicioRenovar = tax.tax_tolantren == null ? (DateTime)ins.ins_inicio : ((DateTime)ins.ins_termino).AddDays(-(int)tax.tax_tolantren);
                    // A missing late tolerance counts as zero, and the end bound is excluded
                    // below.
                    DateTime insFimRenovar = ((DateTime)ins.ins_termino).AddDays(tax.tax_tolpostren.GetValueOrDefault());
                    canRenovar = today >= insInicioRenovar && today < insFimRenovar;
                }
            }
            return canRenovar;
        }

        public bool IsEnrollmentRenewable(DateTime? insInicio, DateTime? insTermino, Guid taxId, Guid? taxRenovarPara, string taxUnidMedRen, int? taxTolAntRen, int? taxTolPostRen)
        {
            bool canRenovar = false;
            DateTime today = DateTime.Today;
            if (taxRenovarPara == null || taxRenovarPara == taxId)
            {
                if (taxUnidMedRen != "EPOCA")
                {
                    // Casting a null insInicio or insTermino here throws
                    // InvalidOperationException.
                    DateTime insInicioRenovar = taxTolAntRen == null ? (DateTime)insInicio : ((DateTime)insTermino).AddDays(-(int)taxTolAntRen);
                    DateTime insFimRenovar = ((DateTime)insTermino).AddDays(taxTolPostRen.GetValueOrDefault());
                    canRenovar = today >= insInicioRenovar && today < insFimRenovar;
                }
            }
            return canRenovar;
        }
    }
}
