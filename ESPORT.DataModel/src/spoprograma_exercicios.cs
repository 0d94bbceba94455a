/*
 * A record keyed by an int with a nullable int link pre_praid, an order value and many nullable
 * numeric values, plus references to one spoprograma_aulas and one spoavaexercicios; it holds no
 * logic.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoprograma_exercicios
    {
        public int pre_id { get; set; }
        public Nullable<int> pre_praid { get; set; }
        public Nullable<bool> pre_status { get; set; }
        public Nullable<int> pre_ordem { get; set; }
        public Nullable<int> pre_exeid { get; set; }
        public Nullable<int> pre_series { get; set; }
        public Nullable<int> pre_repeticoes { get; set; }
        public Nullable<int> pre_carga { get; set; }
        /// <summary>
        /// pre_tempo is the only decimal among these values and the rest are int?, so pre_series *
        /// pre_repeticoes with 3 and 10 gives the integer 30, and any null operand makes the result
        /// null.
        /// </summary>
        public Nullable<decimal> pre_tempo { get; set; }
        public Nullable<int> pre_velocidade { get; set; }
        public Nullable<int> pre_nivel { get; set; }
        public Nullable<int> pre_pse { get; set; }
        public Nullable<int> pre_kcal { get; set; }
        public Nullable<int> pre_distancia { get; set; }
        public Nullable<int> pre_frequencia { get; set; }
        public Nullable<int> pre_intervalo { get; set; }
        public Nullable<int> pre_sessao { get; set; }
        public string pre_obs { get; set; }
        public Nullable<System.Guid> pre_opinsert { get; set; }
        public Nullable<System.DateTime> pre_dtinsert { get; set; }
        public Nullable<System.Guid> pre_opmodified { get; set; }
        public Nullable<System.DateTime> pre_dtmodified { get; set; }
    
        public virtual spoavaexercicios spoavaexercicios { get; set; }
        public virtual spoprograma_aulas spoprograma_aulas { get; set; }
    }
}
