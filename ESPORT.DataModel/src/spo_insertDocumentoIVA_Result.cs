/*
 * Holds only a nullable Guid, DIVA_ID, with no behaviour; check HasValue before use.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoIVA_Result
    {
        public Nullable<System.Guid> DIVA_ID { get; set; }
    }
}
