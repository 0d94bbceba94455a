/*
 * Reads payment-method rows (spomeiospagamento) from the data model and hands out filtered lists
 * of them. A private loader opens a new ESDataModel through EFLoader on each call, lifts the
 * command timeout and loads every row ordered by mp_ordem. The public static methods then filter
 * that in-memory list by a single flag each, so the whole table is read every time and the
 * mp_ordem order carries into each result. GetMeiosPagamento returns the unfiltered list, and
 * GetDocMPags runs a stored procedure for one document's payment methods.
 */
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    [Serializable]
    public class MeiosPagamento
    {
        private static List<spomeiospagamento> GetAllPWays()
        {
            List<spomeiospagamento> list;
            using (ESDataModel eSDataModel = EFLoader.LoadInstance())
            {
                // int.MaxValue seconds means the query effectively never times out.
                eSDataModel.Database.CommandTimeout = int.MaxValue;
                // ToList runs the query inside the using block, so the returned list stays valid
                // after the context is disposed.
                list = eSDataModel.spomeiospagamento.OrderBy((spomeiospagamento p) => p.mp_ordem).ToList<spomeiospagamento>();
            }
            return list;
        }

        public static List<spomeiospagamento> GetAllPWaysUse()
        {
            List<spomeiospagamento> result;
            try
            {
                // Keeps only rows whose mp_utiliza is exactly true; the caller gets a new list
                // each time.
                List<spomeiospagamento> list = (from p in MeiosPagamento.GetAllPWays()
                                                where p.mp_utiliza == true
                                                select p).ToList<spomeiospagamento>();
                result = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public static List<spomeiospagamento> GetAllPWaysUseSignup()
        {
            List<spomeiospagamento> result;
            try
            {
                // Same pattern as GetAllPWaysUse, filtering on mp_utilizains instead.
                List<spomeiospagamento> list = (from p in MeiosPagamento.GetAllPWays()
                                                where p.mp_utilizains == true
                                                select p).ToList<spomeiospagamento>();
                result = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public static List<spomeiospagamento> GetAllPWaysSelfService()
        {
            List<spomeiospagamento> result;
            try
            {
                // Same pattern again, keeping rows whose mp_selfservice is exactly true.
                List<spomeiospagamento> list = GetAllPWays().Where((p) => p.mp_selfservice == true).ToList<spomeiospagamento>();
                result = list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Instance method, unlike the others, returning every row including those with all flags
        /// off.
        /// </summary>
        public List<spomeiospagamento> GetMeiosPagamento()
        {
            try
            {
                return GetAllPWays();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static List<spo_selectDocumentoMeiosPagamento_Result> GetDocMPags(string docCenId, int docEmpId, string docCodTd, int docNum)
        {
            List<spo_selectDocumentoMeiosPagamento_Result> result = null;
            try
            {
                using (ESDataModel eSDataModel = EFLoader.LoadInstance())
                {
                    eSDataModel.Database.CommandTimeout = int.MaxValue;
                    // The procedure takes the document-type code before the company id, which
                    // differs from this method's parameter order.
                    result = eSDataModel.spo_selectDocumentoMeiosPagamento(docCenId, docCodTd, docEmpId, docNum).ToList<spo_selectDocumentoMeiosPagamento_Result>();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
