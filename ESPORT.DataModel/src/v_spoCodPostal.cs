/*
 * Holds one pair of strings, cp_codigo and cp_descricao, with no logic.
 */
namespace ESPORT.DataModel {
    public class v_spoCodPostal
    {
        public string cp_codigo { get; set; }
        public string cp_descricao { get; set; }
    }
}
