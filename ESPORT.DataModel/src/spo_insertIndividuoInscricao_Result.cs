/*
 * Seven values with no logic: a nullable RETVALUE, the INS_ id and amounts with INS_PAGO kept as a
 * short, and the TAX_ id and text. Any of them, TAX_DESCRICAO included, may be null.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertIndividuoInscricao_Result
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
