/*
 * Holds one nullable int RESULT and nothing else; null means no value was set.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_MAR_updateMarcacaoServicos_Result
    {
        public Nullable<int> RESULT { get; set; }
    }
}
