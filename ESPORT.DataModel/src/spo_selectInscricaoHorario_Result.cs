/*
 * Declares a one-property record whose only value, DESCRICAO, is a string that stays null until
 * set.
 */
namespace ESPORT.DataModel
{
    public class spo_selectInscricaoHorario_Result
    {
        public string DESCRICAO { get; set; }
    }
}
