/*
 * Wraps one nullable Guid, CDE_ID, and nothing else; callers must handle a null id.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoDetalhe_Result
    {
        public Nullable<System.Guid> CDE_ID { get; set; }
    }
}
