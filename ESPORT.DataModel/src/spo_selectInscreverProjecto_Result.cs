/*
 * Declares a settable record for one row with CPR_ and PRO_ members and PODE_INSCREVER, all
 * nullable, so PODE_INSCREVER can be true, false or null, and a null must not be read as false.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectInscreverProjecto_Result
    {
        public string CPR_CENID { get; set; }
        public Guid? PRO_ID { get; set; }
        public string PRO_NOME { get; set; }
        public string PRO_SIGLA { get; set; }
        public int? PRO_NIVELHIERARQUIA { get; set; }
        public Guid? PRO_HIERARQUIA { get; set; }
        public string PRO_TIPOPROJECTO { get; set; }
        public Guid? CPR_ID { get; set; }
        public DateTime? CPR_INICIO { get; set; }
        public DateTime? CPR_TERMINO { get; set; }
        public bool? PODE_INSCREVER { get; set; }
    }
}
