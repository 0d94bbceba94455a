/*
 * Reads, creates and cancels recurring payment mandates. Each method parses the id string into an
 * optional Guid, then calls GetMandate, CreateMandate or CancelMandate on a RecurringPayments
 * object created for that call, passing along the caller's logger.
 */
using ESPORT.BLLv3.PaymentMethods;
using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.wscore
{
    public class RecurringPaymentsCore
    {
        public RecurringPaymentsResult Read(string id, RecurringPaymentsInputParameters request, ILogger Logger)
        {
            // A malformed id, such as "123", is passed on as null instead of failing here.
            Guid? pfpId = null;

            if (Guid.TryParse(id, out Guid guid))
            {
                pfpId = guid;
            }

            using (RecurringPayments payments = new RecurringPayments())
            {
                return payments.GetMandate(pfpId, request, Logger);
            }
        }

        /// <summary>
        /// Create and Delete also pass operID, a non-nullable Guid, along with the request.
        /// </summary>
        public RecurringPaymentsResult Create(string id, RecurringPaymentsInputParameters request, Guid operID, ILogger Logger)
        {
            Guid? pfpId = null;

            if (Guid.TryParse(id, out Guid guid))
            {
                pfpId = guid;
            }

            using (RecurringPayments payments = new RecurringPayments())
            {
                return payments.CreateMandate(pfpId, request, operID, Logger);
            }
        }

        public RecurringPaymentsResult Delete(string id, RecurringPaymentsInputParameters request, Guid operID, ILogger Logger)
        {
            Guid? pfpId = null;

            if (Guid.TryParse(id, out Guid guid))
            {
                pfpId = guid;
            }

            using (RecurringPayments payments = new RecurringPayments())
            {
                return payments.CancelMandate(pfpId, request, operID, Logger);
            }
        }

    }
}
