/*
 * Wraps a voucher row in flat properties whose text fields are never null and whose validity
 * defaults to zero. A null row is replaced by an empty stub row.
 */
using ESPORT.DataModel;
using System;


namespace ESPORT.BLL.Contracts
{
    public class VoucherProxy
    {

        // constructor
        public VoucherProxy(spovouchers voucher) 
        {
            // With a null voucher, VoucherData becomes the stub, so VoucherId is 0 and every text
            // is empty.
            VoucherData = voucher ?? CreateStubData() ;

            VoucherId = VoucherData.vou_id;
            TITULO = VoucherData.vou_titulo ?? "";
            DESCRICAO = VoucherData.vou_descricao ?? "";
            // A voucher without a linked fee gives an empty TAXA_DESCRICAO.
            TAXA_DESCRICAO = VoucherData.spotaxas?.tax_descricao??"";
            VALIDADE = VoucherData.vou_validade ?? 0;
        }

        private spovouchers CreateStubData()
        {
            return new spovouchers() { vou_id = 0, vou_titulo = "", vou_descricao = "", spotaxas = new spotaxas() { tax_descricao = "" }, vou_validade = 0 };
        }

        public spovouchers VoucherData { get; set; }


        // Model Properties, properties inside the model
        public Nullable<int> VoucherId { get; set; }
        public string TITULO { get; set; }
        public string DESCRICAO { get; set; }
        public string TAXA_DESCRICAO { get; set; }
        public Nullable<int> VALIDADE { get; set; }
    }
}
