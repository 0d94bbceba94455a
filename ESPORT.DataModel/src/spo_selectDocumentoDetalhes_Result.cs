/*
 * Holds one result row of cde_-prefixed members as read/write auto-properties with no logic.
 * cde_id and cde_nordem are the only non-nullable value members, so they always hold a value;
 * cde_nordem reads 0 when unset.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class spo_selectDocumentoDetalhes_Result
    {
        public System.Guid cde_id { get; set; }
        public string cde_centro { get; set; }
        public string cde_codtd { get; set; }
        public Nullable<int> cde_empid { get; set; }
        public Nullable<int> cde_numero { get; set; }
        public int cde_nordem { get; set; }
        public Nullable<System.Guid> cde_insid { get; set; }
        public string cde_descricao { get; set; }
        public string cde_descricao2 { get; set; }
        public Nullable<decimal> cde_quant { get; set; }
        public Nullable<decimal> cde_punit { get; set; }
        /// <summary>
        /// cde_descod, cde_desfamcod, cde_desprocod and cde_desqtcod each pair an int? code with a
        /// matching decimal? perc member. Each appears once, not in numbered groups.
        /// </summary>
        public Nullable<int> cde_descod { get; set; }
        public Nullable<decimal> cde_desperc { get; set; }
        public Nullable<int> cde_desfamcod { get; set; }
        public Nullable<decimal> cde_desfamperc { get; set; }
        public Nullable<int> cde_desprocod { get; set; }
        public Nullable<decimal> cde_desproperc { get; set; }
        public Nullable<decimal> cde_valordesconto { get; set; }
        public Nullable<int> cde_desqtcod { get; set; }
        public Nullable<decimal> cde_desqtperc { get; set; }
        public Nullable<decimal> cde_valordescquant { get; set; }
        public Nullable<decimal> cde_valormulta { get; set; }
        public Nullable<int> cde_codti { get; set; }
        public Nullable<decimal> cde_perciva { get; set; }
        public string cde_obs { get; set; }
        public Nullable<bool> cde_statusestorno { get; set; }
        /// <summary>
        /// The est members repeat the types of cde_centro, cde_codtd, cde_empid and cde_numero
        /// (string, string, int?, int?), so a value from one set can be assigned to the other
        /// without conversion.
        /// </summary>
        public string cde_estcentro { get; set; }
        public string cde_estcodtd { get; set; }
        public Nullable<int> cde_estempid { get; set; }
        public Nullable<int> cde_estnumero { get; set; }
        public Nullable<System.Guid> cde_cdeid { get; set; }
        public Nullable<int> cde_reserveidrp { get; set; }
    }
}
