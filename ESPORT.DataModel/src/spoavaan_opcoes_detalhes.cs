/*
 * One option field inside a spoavaan_opcoes_grupos group. It holds a description, a required flag,
 * a type code, combo values, numeric minimum and maximum with decimal places, a notes flag and
 * tooltip text. Its spoavaliacao_anamnese_v2 collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoavaan_opcoes_detalhes
    {
        public spoavaan_opcoes_detalhes()
        {
            this.spoavaliacao_anamnese_v2 = new HashSet<spoavaliacao_anamnese_v2>();
        }

        public int anod_id { get; set; }
        public int anod_anogid { get; set; }
        public string anod_descricao { get; set; }
        public Nullable<bool> anod_obrigatorio { get; set; }
        public Nullable<int> anod_tipo { get; set; }
        /// <summary>
        /// The combo values are kept as a single string; this class does not parse it.
        /// </summary>
        public string anod_combovalores { get; set; }
        /// <summary>
        /// The minimum, maximum and decimals are all nullable, so a numeric field may have no
        /// limits.
        /// </summary>
        public Nullable<decimal> anod_numericmin { get; set; }
        public Nullable<decimal> anod_numericmax { get; set; }
        public Nullable<int> anod_numericdecimals { get; set; }
        public Nullable<bool> anod_observacoes { get; set; }
        public string anod_tooltip { get; set; }

        public virtual spoavaan_opcoes_grupos spoavaan_opcoes_grupos { get; set; }
        public virtual ICollection<spoavaliacao_anamnese_v2> spoavaliacao_anamnese_v2 { get; set; }
    }
}
