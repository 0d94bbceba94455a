/*
 * Three nullable values with no logic: an int RESULT and the Guid ids HOM_ID and HOD_ID, each of
 * which may be null.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_MAR_insertMarcacaoServicos_Result
    {
        public Nullable<int> RESULT { get; set; }
        public Nullable<System.Guid> HOM_ID { get; set; }
        public Nullable<System.Guid> HOD_ID { get; set; }
    }
}
