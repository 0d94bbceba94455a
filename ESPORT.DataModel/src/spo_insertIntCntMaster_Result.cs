/*
 * RESULTADO is a bool?, so it has three states (true, false or null), held alongside the nullable
 * int IDPROCESSAMENTO.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_insertIntCntMaster_Result
    {
        public Nullable<bool> RESULTADO { get; set; }
        public Nullable<int> IDPROCESSAMENTO { get; set; }
    }
}
