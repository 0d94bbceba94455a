/*
 * Pairs a nullable date, CMA_DATAEMI, with a nullable Guid, INS_ID; either may be null on its own.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoFactura_Result
    {
        public Nullable<System.DateTime> CMA_DATAEMI { get; set; }
        public Nullable<System.Guid> INS_ID { get; set; }
    }
}
