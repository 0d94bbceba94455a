/*
 * Carries a nullable int RESULT and five HOD_DOC values (a Guid, two strings and two ints) with no
 * behaviour. Any of them may be null, so readers must check each one before use.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_MAR_updateMarcacaoRecintos_Result
    {
        public Nullable<int> RESULT { get; set; }
        public Nullable<System.Guid> HOD_DOCCDEID { get; set; }
        public string HOD_DOCCENTRO { get; set; }
        public string HOD_DOCCODTD { get; set; }
        public Nullable<int> HOD_DOCEMPID { get; set; }
        public Nullable<int> HOD_DOCNUMERO { get; set; }
    }
}
