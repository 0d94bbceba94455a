/*
 * Reads and creates vouchers through a Vouchers business object created for each call, after
 * parsing the id as an optional integer.
 */
using ESPORT.BLLv3.Users;
using ESPORT.BLLv3.Vouchers;
using ESPORT.Contracts;
using ESPORT.DataModel;
using System;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class VouchersCore
    {
        /// <summary>
        /// Retorna Lista de Vouchers.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public List<Voucher> Read(string id, VoucherInputParameters request)
        {
            int? voucherId = null;
            // A non-numeric or null id becomes a null voucher filter rather than an error.
            if (int.TryParse(id, out int intId))
            {
                voucherId = intId;

            }
            using (Vouchers bll = new Vouchers())
            {
                return bll.GetVouchers(voucherId, request);
            }
        }

        /// <summary>
        /// Cria um Voucher.
        /// </summary>
        public List<Voucher> Create(string id, VoucherInputParameters request, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo)
        {
            int? voucherId = null;
            if (int.TryParse(id, out int intId))
            {
                voucherId = intId;
            }
            using (Vouchers bll = new Vouchers())
            {
                // Creation forwards the parsed id, the two user GUIDs and LstEpo unchanged.
                // Returning from inside the using block still disposes the business object after
                // the call.
                return bll.CreateVoucher(voucherId, request, UserFinal, FirstUser, LstEpo);
            }
        }
    }
}
