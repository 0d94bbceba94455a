/*
 * Routes each payment operation to one call on a Payments object created and disposed inside the
 * method, returning its Payment unchanged; mobile payment lookups go to a separate MobilePayments
 * object the same way. The core holds no fields, so calls share no state and imply no order.
 * Arguments are never checked or converted here: the string id, the user Guids, the configuration
 * list and the logger reach the business layer exactly as given.
 */
using ESPORT.BLLv3.Payments;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    /// <summary>
    /// Payment operations. Read and Delete take a configuration list; Create and Update take a
    /// final consumer instead.
    /// </summary>
    public class PaymentsCore
    {
        #region Reads
        public Payment
                Read(string id, PaymentInputParameters request, Guid FirstUser, IEnumerable<Configuration> LstConf, Shared.Utils.Interfaces.ILogger Logger)
        {
            Payment resp = null;

            using (Payments bll = new Payments())
            {
                // This layer does not enumerate LstConf; it reaches Payment_Read as the same
                // sequence object.
                resp = bll.Payment_Read(id, request, FirstUser, LstConf, Logger);
            }

            return resp;
        }
        #endregion
        #region Creates
        /// <summary>
        /// tamanho and spoconf4400 are passed through to Payment_Create unchanged.
        /// </summary>
        public Payment
            Create(string id, PaymentInputParameters request, Guid FinalConsumer, Guid FirstUser, Shared.Utils.Interfaces.ILogger Logger, int tamanho, int spoconf4400)
        {
            Payment resp = null;
            using (Payments bll = new Payments())
            {
                // Of the five methods only Create takes tamanho and spoconf4400; how they are used
                // is left to Payment_Create.
                resp = bll.Payment_Create(id, request, FinalConsumer, FirstUser, Logger, tamanho, spoconf4400);
            }

            return resp;
        }
        #endregion

        #region Updates
        public Payment
                Update(string id, PaymentInputParameters request, Guid FinalConsumer, Guid FirstUser, Shared.Utils.Interfaces.ILogger Logger)
        {

            Payment resp = null;

            using (Payments bll = new Payments())
            {
                resp = bll.Payment_Update(id, request, FinalConsumer, FirstUser, Logger);
            }

            return resp;
        }
        #endregion

        #region Deletes
        public Payment
                Delete(string id, PaymentInputParameters request, Guid FirstUser, IEnumerable<Configuration> LstConf, Shared.Utils.Interfaces.ILogger Logger)
        {

            Payment resp = null;

            using (Payments bll = new Payments())
            {
                // Delete returns a Payment, not a flag; a null from Payment_Delete comes back as
                // null.
                resp = bll.Payment_Delete(id, request, FirstUser, LstConf, Logger);
            }

            return resp;
        }
        #endregion

        #region Mobile
        /// <summary>
        /// Mobile payments use a separate MobilePayments manager.
        /// </summary>
        public MobilePayment GetMobilePayments(Guid indId)
        {
            MobilePayment resp = null;

            using (MobilePayments bll = new MobilePayments())
            {
                // indId is already a Guid, so no parsing or null case arises before the lookup.
                resp = bll.GetMobilePayments(indId);
            }

            return resp;
        }
        #endregion
    }
}
