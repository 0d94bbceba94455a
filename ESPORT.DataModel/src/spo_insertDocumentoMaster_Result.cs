/*
 * Holds only the nullable date CMA_DATAEMI, which has the same name and type as in
 * spo_insertDocumentoFactura_Result, but without INS_ID.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoMaster_Result
    {
        public Nullable<System.DateTime> CMA_DATAEMI { get; set; }
    }
}
