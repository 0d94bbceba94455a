/*
 * Group of option fields under a spoavaan_opcoes_master, with a description and two nullable int
 * thresholds, anog_moderadomin and anog_gravemin. Its detail collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoavaan_opcoes_grupos
    {
        public spoavaan_opcoes_grupos()
        {
            this.spoavaan_opcoes_detalhes = new HashSet<spoavaan_opcoes_detalhes>();
        }

        public int anog_id { get; set; }
        public int anog_anomid { get; set; }
        public string anog_descricao { get; set; }
        /// <summary>
        /// Both thresholds are nullable, and nothing in this class checks how they relate to each
        /// other.
        /// </summary>
        public Nullable<int> anog_moderadomin { get; set; }
        public Nullable<int> anog_gravemin { get; set; }

        public virtual ICollection<spoavaan_opcoes_detalhes> spoavaan_opcoes_detalhes { get; set; }
        public virtual spoavaan_opcoes_master spoavaan_opcoes_master { get; set; }
    }
}
