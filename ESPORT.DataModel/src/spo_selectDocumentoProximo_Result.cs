/*
 * Holds one result row of four upper-case members: a nullable int, a nullable date and two
 * strings, with no behavior.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class spo_selectDocumentoProximo_Result
    {
        public Nullable<int> TDO_NPROXIMO { get; set; }
        public Nullable<System.DateTime> TDO_ULTEMITIDO { get; set; }
        public string TDO_ULTCRIPTA { get; set; }
        public string TDO_CODVALIDACAOSERIEAT { get; set; }
    }
}
