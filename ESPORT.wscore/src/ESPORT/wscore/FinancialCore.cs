/*
 * Facade over FinancialManager for reading financial data, payment methods, SDD references,
 * documents and free-use movements. Every method builds its own manager in a using block, makes
 * exactly one call with the caller's arguments and returns the result. The manager is therefore
 * disposed before the caller sees the value, and nothing is kept between calls. The string id is
 * never parsed here and reaches the manager exactly as given.
 */
using ESPORT.BLLv3.Financial;
using ESPORT.Contracts;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class FinancialCore
    {
        public Financial Read(string id, FinancialInputParameters request)
        {
            Financial resp = null;

            using (FinancialManager bll = new FinancialManager())
            {
                resp = bll.GetFinancial(id, request);
            }

            return resp;
        }

        public Financial GetPaymentMethods(string id, FinancialInputParameters request)
        {
            Financial resp = null;

            using (FinancialManager bll = new FinancialManager())
            {
                resp = bll.GetPaymentMethods(id, request);
            }

            return resp;
        }

        public SDDReference GetSDDReference(string id, FinancialInputParameters request)
        {
            SDDReference resp = null;

            using (FinancialManager bll = new FinancialManager())
            {
                resp = bll.GetSDDReference(id, request);
            }

            return resp;
        }

        public Document GetDocument(string id, DocumentInputParameters request)
        {
            Document resp = null;

            using (FinancialManager bll = new FinancialManager())
            {
                resp = bll.GetDocument(id, request);
            }

            return resp;
        }


        /// <summary>
        /// Takes an already typed, non-nullable Guid, so callers must parse the id themselves and
        /// no null case reaches the manager.
        /// </summary>
        public IEnumerable<FreeUseMovement> GetFreeUseMovements(Guid indId)
        {
            IEnumerable<FreeUseMovement> resp = null;

            using (FinancialManager bll = new FinancialManager())
            {
                resp = bll.GetFreeUseMovements(indId);
            }

            return resp;
        }
    }
}
