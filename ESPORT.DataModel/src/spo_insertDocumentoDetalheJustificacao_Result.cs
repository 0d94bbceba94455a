/*
 * Wraps one nullable Guid, JUS_ID, with no other state; null means no id was set.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertDocumentoDetalheJustificacao_Result
    {
        public Nullable<System.Guid> JUS_ID { get; set; }
    }
}
