/*
 * Request and response for vouchers: an Id with voucher parameters goes in, and a Voucher sequence
 * comes back.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Vouchers
{
    public class VouchersRequest
    {
        public string Id { get; set; }
        public VoucherInputParameters Parameters { get; set; }
    }
    public class VouchersResponse : BaseResponse
    {
        public IEnumerable<Voucher> Vouchers { get; set; }
    }
}
