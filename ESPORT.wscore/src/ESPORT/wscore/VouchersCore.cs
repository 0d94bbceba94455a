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
            int? _id = null;
            if (int.TryParse(id, out int ID))
            {
                _id = ID;

            }
            using (Vouchers bll = new Vouchers())
            {
                return bll.GetVouchers(_id, request);
            }
        }

        /// <summary>
        /// Cria um Voucher.
        /// </summary>
        public List<Voucher> Create(string id, VoucherInputParameters request, Guid UserFinal, Guid FirstUser, List<spoepocas> LstEpo)
        {
            int? _id = null;
            if (int.TryParse(id, out int ID))
            {
                _id = ID;
            }
            using (Vouchers bll = new Vouchers())
            {
                return bll.CreateVoucher(_id, request, UserFinal, FirstUser, LstEpo);
            }
        }
    }
}
