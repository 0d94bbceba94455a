/*
 * Holds one exercise line of a sposumarios entry, linked by sex_sumid and sex_exeid to the summary
 * and to an spoavaexercicios record. It stores order, series, repetitions, load, time, speed,
 * level, pse, kcal, notes and audit stamps. Every measure is a nullable int except sex_tempo,
 * which is a nullable decimal, so fractional values are kept only for time.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class sposumarios_exercicios
    {
        public int sex_id { get; set; }
        public Nullable<int> sex_sumid { get; set; }
        public Nullable<int> sex_exeid { get; set; }
        public Nullable<bool> sex_status { get; set; }
        /// <summary>
        /// A nullable sex_ordem lets a line exist without a position, so sorting must decide where
        /// nulls fall.
        /// </summary>
        public Nullable<int> sex_ordem { get; set; }
        public Nullable<int> sex_series { get; set; }
        public Nullable<int> sex_repeticoes { get; set; }
        public Nullable<int> sex_carga { get; set; }
        public Nullable<decimal> sex_tempo { get; set; }
        public Nullable<int> sex_velocidade { get; set; }
        public Nullable<int> sex_nivel { get; set; }
        public Nullable<int> sex_pse { get; set; }
        public Nullable<int> sex_kcal { get; set; }
        public string sex_obs { get; set; }
        public Nullable<System.Guid> sex_opinsert { get; set; }
        public Nullable<System.DateTime> sex_dtinsert { get; set; }
        public Nullable<System.Guid> sex_opmodified { get; set; }
        public Nullable<System.DateTime> sex_dtmodified { get; set; }
    
        public virtual spoavaexercicios spoavaexercicios { get; set; }
        public virtual sposumarios sposumarios { get; set; }
    }
}
