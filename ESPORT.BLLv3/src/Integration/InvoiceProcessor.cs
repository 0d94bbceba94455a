/*
 * Converts a stored individual into the result shape used by the other IntegrateInvoice overload
 * and hands all other arguments to it.
 */
using ESPORT.BLL;
using ESPORT.DataModel;
using Shared.Integration.Interfaces;
using System;
using System.Collections.Generic;

namespace ESPORT.BLLv3.Integration
{
    public partial class InvoiceProcessor : BaseManager
    {
        public bool IntegrateInvoice(spodocumentos_master docMaster, List<Spo_selectDividasIndividuo> dividas, spoindividuos indCurrent, Guid user, IInvoiceIntegrator invoiceIntegrator, ref string msg, spomeiospagamento_online currentMBSystem = null)
        {
            // Only these three identifying fields are copied; every other property of the result
            // object keeps its default.
            var individuo = new spo_selectIndividuo_Result()
            {
                IND_EXTERNALID = indCurrent.ind_externalid,
                IND_NCONT = indCurrent.ind_ncont,
                IND_ID = indCurrent.ind_id
            };

            // msg is forwarded by ref, so any value the called overload writes reaches this
            // method's caller.
            return IntegrateInvoice(docMaster, dividas, individuo, user, invoiceIntegrator, ref msg, currentMBSystem);
        }

    }
}
