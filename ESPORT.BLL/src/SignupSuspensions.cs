/*
 * Reads a person's suspension extract and records a new suspension through stored procedures on
 * the Entity Framework context. The read opens and disposes its own context. The insert runs on a
 * context passed in by the caller, who keeps ownership of it and of any transaction around it.
 * Both methods parse their string ids into GUIDs first, so a malformed id throws before any
 * database call, and both rethrow failures to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.BLL;
using ESPORT.DataModel;
using System.Data.Entity.Core.Objects;

namespace ESPORT.BLL
{
    public class SignupSuspensions
    {
        #region Enums

        public enum FContagem
        {
            E,
            C,
            A
        }
        public enum Indicacao
        {
            M,
            P
        }
        public enum Tipo
        {
            A,
            O
        }
        public enum Todas
        {
            T,
            U,
            O
        }
        #endregion Enums

        /// <summary>
        /// ToList runs inside the using block because the results must be fully read before the
        /// context is disposed.
        /// </summary>
        public static List<spo_selectIndividuoExtractoSuspensoes_Result> GetMemberSuspensionExtract(string personId)
        {
            List<spo_selectIndividuoExtractoSuspensoes_Result> lstSETaxas = null;

            try
            {
                Guid perId = new Guid(personId);

                using (ESDataModel ctx = EFLoader.LoadInstance())
                {
                    // CommandTimeout is in seconds, so int.MaxValue leaves no practical limit on
                    // this query.
                    ctx.Database.CommandTimeout = int.MaxValue;

                    lstSETaxas = ctx.spo_selectIndividuoExtractoSuspensoes(perId, null, null).ToList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return lstSETaxas;
        }

        public static object SetInsertMemberSuspension(ESDataModel ctxTrx, string userId, string personId, DateTime dateIni, DateTime dateEnd, List<Guid> insIdLst
                                                       , string obs, int tsusId, string tsusTipo, string tsusIndicacao, string tsusTodas, string tsusFcontagem, int? tsusNaceites
                                                       , decimal? tsusPercabater, decimal? tsusValorminimo, short? tsusNperiodos, bool tsusValorTotal, bool PorAnoMes)
        {
            ObjectParameter DISPONIVEIS = null;
            List<spo_insertIndividuoSuspensao_Result> opeLst = null;

            try
            {
                Guid userGuid = new Guid(userId);
                Guid perId = new Guid(personId);

                // Ids are joined as comma-separated text, so two ids become "a,b" once the
                // trailing comma is cut, and a null or empty list passes null. Appending to the
                // initial null works because C# treats a null string operand as empty.
                string lstIns = null;
                // Tratar a string para passar para a SP
                if (insIdLst != null && insIdLst.Count > 0)
                {
                    foreach (Guid item in insIdLst)
                    {
                        lstIns += item.ToString() + ",";
                    }
                    // Retirar a última ',' 
                    lstIns = lstIns.Substring(0, lstIns.Length - 1);
                }


                // The output parameter is filled only after the procedure's results are fully
                // read, which the ToList below ensures before DISPONIVEIS.Value is read at the
                // return.
                DISPONIVEIS = new ObjectParameter("DISPONIVEIS", typeof(int));
                opeLst = ctxTrx.spo_insertIndividuoSuspensao(userGuid, perId, dateIni, dateEnd, lstIns, obs, tsusId
                                                           , tsusTipo, tsusIndicacao, tsusTodas, tsusFcontagem, tsusNaceites, tsusPercabater, tsusValorminimo, tsusNperiodos
                                                           , tsusValorTotal, false,  // false é para perguntar se pode dar maisinscrições do que os utilizadores tem.Devido ao utilizador "TODAS" que permite
                                                           // suspender as descontos sem referenciar os ids das inscrições, podendo assim inscrever mais utilizadores que os desejados
                                                           PorAnoMes, DISPONIVEIS).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Callers can reach sp_codigo and sp_lstCodigo on this anonymous object only through
            // reflection or dynamic access, so they depend on these exact names.
            return new { sp_codigo = DISPONIVEIS.Value, sp_lstCodigo = opeLst };
        }

    }


}
