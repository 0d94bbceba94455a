/*
 * Holds a single decimal? NPeriodos, so the value may carry a fraction and a null stays distinct
 * from zero.
 */
namespace ESPORT.DataModel
{
    public class spo_selectNumPeriodosInscricao_Result
    {
        public decimal? NPeriodos { get; set; }
    }
}
