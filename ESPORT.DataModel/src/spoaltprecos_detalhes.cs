/*
 * Line of a spoaltprecos_master that refers to a spotaxas row by Guid. It holds old and new prices
 * as required decimals, and a collection of spoaltprecos_justificacao rows, which the constructor
 * creates empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoaltprecos_detalhes
    {
        public spoaltprecos_detalhes()
        {
            this.spoaltprecos_justificacao = new HashSet<spoaltprecos_justificacao>();
        }

        public System.Guid apd_id { get; set; }
        public int apd_apmid { get; set; }
        public System.Guid apd_taxid { get; set; }
        /// <summary>
        /// Both prices are non-nullable decimals, so an unset price reads as 0.
        /// </summary>
        public decimal apd_precoold { get; set; }
        public decimal apd_preconew { get; set; }

        public virtual spoaltprecos_master spoaltprecos_master { get; set; }
        public virtual spotaxas spotaxas { get; set; }
        public virtual ICollection<spoaltprecos_justificacao> spoaltprecos_justificacao { get; set; }
    }
}
