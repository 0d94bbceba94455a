/*
 * Cancels one active enrolment by changing its own row, the enrolments tied to it through its
 * suspension, and its schedules running today, then saves once and returns the member's remaining
 * activities. The enrolment's new status decides the rest: it is copied to the linked suspension
 * enrolments and chooses the end date written to them and to the schedules.
 */
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Users
{
    public partial class UserActivities : BaseManager
    {
        /// <summary>
        /// Ends the member's enrolment id (the Id that GetUserActivities returns), as the other
        /// cancel paths do: an enrolment that was paid at least once stays active until its last
        /// debit date, otherwise it ends today and its open debts are removed; its suspension
        /// enrolments and its running schedules end with it. Returns the member's remaining
        /// activities.
        /// </summary>
        public IEnumerable<Contracts.UserActivities> DeleteUserActivities(Guid? id, GeneralInputParameters input, ILogger logger)
        {
            if (id == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            var today = DateTime.Today;
            // Only an enrolment still marked active can be cancelled; an inactive or unknown id
            // ends in NotFound.
            var ins = db.spoinscricoes.FirstOrDefault(p => p.ins_id == id && p.ins_status == true);
            if (ins == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal),
                    Resources.Internal.ParametroInvalido_0_, input.Language, new List<string> { "id" }), HttpStatusCode.NotFound);
            }

            try
            {
                // The enrolment stays active when it has at least one payment and its last debit
                // date is on or after its start. An enrolment with three payments whose last debit
                // falls at the end of its third month keeps running to that date; otherwise it
                // ends today.
                ins.ins_status = ins.ins_dataultdeb >= ins.ins_inicio && ins.ins_npagam > 0;
                ins.ins_pago = 2;
                ins.ins_jacancelou = true;
                ins.ins_cancelarem = ins.ins_status == false ? today : ins.ins_dataultdeb;
                ins.ins_opcancelamento = input.UsrId;
                ins.ins_dtcancelamento = today;
                ins.ins_opmodified = input.UsrId;
                ins.ins_dtmodified = DateTime.Now;

                if (ins.ins_status == false)
                {
                    // Open debts are removed only for an enrolment that ends today; one that stays
                    // active keeps them.
                    db.spoDividasInscricoes.Where(c => c.din_insid == ins.ins_id).ToList().ForEach(c => db.spoDividasInscricoes.Remove(c));
                }

                if (ins.sposuspensoes != null)
                {
                    // The enrolments under the same suspension whose ins_susinsid points to this
                    // one copy its status and end date.
                    ins.sposuspensoes.spoinscricoes.Where(c => c.ins_susinsid == ins.ins_id).ToList().ForEach(c =>
                    {
                        c.ins_status = ins.ins_status;
                        c.ins_pago = 2;
                        c.ins_jacancelou = true;
                        c.ins_cancelarem = ins.ins_cancelarem;
                        c.ins_opcancelamento = input.UsrId;
                        c.ins_dtcancelamento = today;
                        c.ins_opmodified = input.UsrId;
                        c.ins_dtmodified = DateTime.Now;
                    });
                }

                // A schedule counts as running when its start is missing or not after today and
                // its end is missing or not before today; each such schedule gets the cancellation
                // date as its end.
                db.spoinshorarios.Where(c => c.inh_insid == ins.ins_id && (c.inh_inicio == null || c.inh_inicio <= today) &&
                                             (c.inh_termino == null || c.inh_termino >= today)).ToList().ForEach(c =>
                {
                    c.inh_termino = ins.ins_cancelarem;
                    c.inh_opmodified = input.UsrId;
                    c.inh_dtmodified = DateTime.Now;
                });

                db.SaveChanges();
            }
            catch (Exception ex)
            {
                // Any failure is logged when a logger is given and answered with a generic
                // localised fault, so the caller never sees the original exception.
                logger?.LogException(ex);
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.External),
                    Resources.External.NaoFoiPossivelEfectuarAOperacaoDesejada, input.Language), HttpStatusCode.ExpectationFailed);
            }

            // The list is rebuilt through GetUserActivities for the member who owns the cancelled
            // enrolment.
            return GetUserActivities(ins.ins_indid, input);
        }
    }
}
