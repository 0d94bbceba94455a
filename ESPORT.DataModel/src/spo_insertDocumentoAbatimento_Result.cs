/*
 * Seven values with no logic, matching spo_insertIndividuoInscricao_Result property for property.
 * The two are still distinct types, so one cannot be passed where the other is expected.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoAbatimento_Result
    {
        public Nullable<int> RETVALUE { get; set; }
        public Nullable<System.Guid> INS_ID { get; set; }
        public Nullable<decimal> INS_PRECO { get; set; }
        public Nullable<decimal> INS_QUANT { get; set; }
        public Nullable<short> INS_PAGO { get; set; }
        public Nullable<System.Guid> TAX_ID { get; set; }
        public string TAX_DESCRICAO { get; set; }
    }
}
