/*
 * Wraps three stored-procedure calls that record, delete and activate member check-in movements,
 * all on a data context the caller passes in. The caller owns that context and its transaction:
 * nothing here saves, commits or disposes it, so several calls can share one unit of work. Insert
 * returns the new movement id and, for self-service, may fill a confirmation date through its ref
 * argument. Every exception is rethrown to the caller.
 */
using ESPORT.DataModel;
using System;
using System.Linq;
using System.Web.UI.WebControls;
using ESPORT.Resources;
using Shared.Utils.Extensions;

namespace ESPORT.BLL
{
    public class CheckIn
    {
        /// <summary>
        /// Status code passed to the insert procedure as the movement's message code.
        /// </summary>
        public const string OK = "OK";

        /// <summary>
        /// Insert always passes the name of E as the direction; the StringValue attributes hold
        /// resource keys.
        /// </summary>
        public enum Sentido
        {
            [StringValue("SentidoE")]
            E,
            [StringValue("SentidoS")]
            S
        }

        /// <summary>
        /// Tipos suportados de reservas: C: Reserva de Cabine M: Reserva de Máquina R: Reserva de Relvado
        /// </summary>
        public enum TipoReserva
        {
            /// <summary>
            /// Numeric values are explicit and run opposite to declaration order, so any integer
            /// stored or cast maps through these numbers, not through position.
            /// </summary>
            [StringValue("TipoReservaR")]
            R = 2,
            [StringValue("TipoReservaM")]
            M = 1,
            [StringValue("TipoReservaC")] 
            C = 0
        }

        /// <summary>
        /// Parses userId as a Guid, so a null or malformed id throws before the procedure runs.
        /// Always returns 0, because processResult is never changed.
        /// </summary>
        public static int SetDeleteMemberAccess(ESDataModel ctxTrx, string userId, Guid movId, Guid? insId, DateTime? movData, short? movCheckin, string movDMsgCod, string movSentido)
        {
            int processResult = 0;

            try
            {
                Guid userGuid = new Guid(userId);

                ctxTrx.spo_deleteCACheckin(userGuid, movId, insId, movData, movCheckin, movDMsgCod, movSentido);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return processResult;
        }

        /// <summary>
        /// Runs the insert procedure and returns the movement id it writes to the MOV_ID output.
        /// processResult (1) and CheckIn.OK go in as the result and message code, and the direction
        /// is always E. When dis is null, the self-service flag sent is selfService and the online
        /// flag is regOnline; when dis is set, both are sent as false and 0.
        /// </summary>
        public static Guid SetInsertMemberCheckin(ESDataModel ctxTrx, Guid? userId, Guid? personId, DateTime? movData,
            bool manual, bool selfService, string obs, int? carNum, string cenId, Guid? cprId, Guid? homId,
            Guid? hodId, Guid? insId, string taxUnidUt, int duracaoMedia, bool confirmaProf, Guid? profId,
            decimal? saldo, decimal? sessoes, decimal? saldoUL, decimal? consumoUL, int? saldoPontos, ref DateTime? dateChkConfPresenca, short? regOnline, spodispositivos dis)
        {
            var processResult = 1;
            Guid chk_id = Guid.Empty;
            try
            {
                // A missing movement date becomes the current local time.
                if (!movData.HasValue)
                {
                    movData = DateTime.Now;
                }

                //Manual Checkin Result Parameter
                var parmRes = new System.Data.Entity.Core.Objects.ObjectParameter("MOV_ID", typeof(Guid));
                var parmResDtConfChk = new System.Data.Entity.Core.Objects.ObjectParameter("DtConfChk", typeof(DateTime));

                // Example: obs "x" becomes "SELFSERVICE x"; a null obs becomes "SELFSERVICE ".
                if (selfService)
                {
                    obs = "SELFSERVICE " + obs;
                }

                // ToList reads the procedure's whole result; Entity Framework fills output
                // parameters only after the result has been consumed, so both outputs are read
                // after this line.
                System.Linq.Enumerable.ToList(ctxTrx.spo_insertIndividuoCheckin(insId, carNum, personId, movData, CheckIn.OK, dis?.dis_scaidentity, dis?.dis_id, CheckIn.Sentido.E.ToString(), cenId, cprId, homId, hodId, duracaoMedia, profId, manual, saldo, sessoes, processResult, saldoUL, consumoUL, saldoPontos, 0, null, null, obs, null, userId, taxUnidUt, confirmaProf, selfService && dis == null, dis == null ? regOnline : 0, parmRes , parmResDtConfChk));

                // A missing MOV_ID output makes this line throw, and the exception reaches the
                // caller.
                chk_id = new Guid(parmRes.Value.ToString());

                // The confirmation date is copied out only for self-service and only when the
                // output is neither null nor DBNull.
                if (selfService && parmResDtConfChk.Value != null && !(parmResDtConfChk.Value is DBNull))
                {
                    try
                    {
                        // If the value cannot be parsed, dateChkConfPresenca keeps the value the
                        // caller passed in.
                        dateChkConfPresenca = DateTime.Parse(parmResDtConfChk.Value.ToString());
                    }
                    catch
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return chk_id;
        }

        /// <summary>
        /// Parses userId as a Guid, then runs the procedure that updates the reservation check-in
        /// for movId; it returns nothing.
        /// </summary>
        public static void SetActivateMemberReservaCheckin(ESDataModel ctxTrx, string userId, Guid movId)
        {
            try
            {
                Guid userGuid = new Guid(userId);

                ctxTrx.spo_updateIndividuoReservaCheckin(userGuid, movId);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
