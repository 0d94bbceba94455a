/*
 * Carries one int RetValue that is not nullable, so an unset value reads 0 and cannot be told from
 * a real 0.
 */
namespace ESPORT.DataModel
{
    public class spo_insertIndividuoInscricaoHorarios_Result
    {
        public int RetValue { get; set; }
    }
}
