/*
 * Carries a nullable EMITE_ABATIMENTO flag, two nullable decimal amounts and INS_ID. RETVALUE
 * alone is a plain int, so it reads 0 when unset.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertIndividuoTransferencia_Result
    {
        public Nullable<bool> EMITE_ABATIMENTO { get; set; }
        public Nullable<decimal> VALOR_ABATIMENTO { get; set; }
        public Nullable<decimal> VALOR_ACRESCIMO { get; set; }
        public Nullable<System.Guid> INS_ID { get; set; }
        public int RETVALUE { get; set; }
    }
}
