/*
 * Keeps one mposlog row per card-terminal transaction: Create opens the row as incomplete and
 * returns its id, and Update, called later with that id, records the outcome and marks it
 * completed. Both share Fill, which always overwrites the result but copies the other details only
 * when the request carries them. Later calls therefore keep earlier details that the request
 * leaves out.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using System;
using System.Globalization;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Mpos
{
    /// <summary>
    /// Log of the card-terminal (mPOS) transactions, one mposlog row a transaction.
    /// </summary>
    public class MposTracer : BaseManager
    {
        /// <summary>
        /// Opens the trace of a transaction and returns its id.
        /// </summary>
        public int? Create(MposTraceInputParameters request, Guid operId)
        {
            var log = new mposlog()
            {
                mpos_status = true,
                mpos_completed = false,
                mpos_opinsert = operId,
                mpos_dtinsert = DateTime.Now,
                mpos_devid = request.DeviceId
            };
            Fill(log, request);

            db.mposlog.Add(log);
            // The id is read after SaveChanges, once the row is stored.
            db.SaveChanges();

            return log.mpos_id;
        }

        /// <summary>
        /// Records the outcome of the transaction traced under request.Id.
        /// </summary>
        public int? Update(MposTraceInputParameters request, Guid operId)
        {
            // A missing id and an id with no row are both refused with the same error.
            var log = request.Id == null ? null : db.mposlog.Find(request.Id.Value);
            if (log == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, request.Language), HttpStatusCode.ExpectationFailed);
            }

            Fill(log, request);
            log.mpos_completed = true;
            db.SaveChanges();

            return log.mpos_id;
        }

        private static void Fill(mposlog log, MposTraceInputParameters request)
        {
            // The result is assigned even when Status is null, unlike the fields below, which keep
            // their stored value when the request leaves them null.
            log.mpos_result = request.Status;
            log.mpos_transactoriginalid = request.TrxId ?? log.mpos_transactoriginalid;
            log.mpos_amount = request.Amount != null ? (decimal?)request.Amount : log.mpos_amount;
            log.mpos_transactsibsid = request.SibsId ?? log.mpos_transactsibsid;
            log.mpos_bankinfo = request.BankInfo ?? log.mpos_bankinfo;
            log.mpos_cardlabel = request.CardLabel ?? log.mpos_cardlabel;
            log.mpos_cardholder = request.CardHolder ?? log.mpos_cardholder;
            log.mpos_cardPAN = request.CardPAN ?? log.mpos_cardPAN;
            // Only a timestamp that parses with the invariant culture is stored; an empty or
            // unparsable one leaves the previous value.
            if (DateTime.TryParse(request.TimeStamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime timeStamp))
            {
                log.mpos_transacttimestamp = timeStamp;
            }
        }
    }
}
