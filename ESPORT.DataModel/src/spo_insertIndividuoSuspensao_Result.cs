/*
 * Holds SUS_ values with no logic: a Guid id, SUS_ANOMES as text rather than a date, two nullable
 * dates, a decimal amount and an int count. Any of them may be null.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertIndividuoSuspensao_Result
    {
        public Nullable<System.Guid> SUS_ID { get; set; }
        public string SUS_ANOMES { get; set; }
        public Nullable<System.DateTime> SUS_DADATA { get; set; }
        public Nullable<System.DateTime> SUS_ADATA { get; set; }
        public Nullable<decimal> SUS_VALOR_SUSP { get; set; }
        public Nullable<int> SUS_NPERIODOS { get; set; }
    }
}
