/*
 * Justification row for one spoaltprecos_detalhes line. It holds a required old enrolment Guid and
 * an optional new one, operation text, an effective date, old and new prices, a type text and an
 * optional apj_IDacerto Guid.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoaltprecos_justificacao
    {
        public System.Guid apj_id { get; set; }
        public System.Guid apj_apdid { get; set; }
        public System.Guid apj_insidold { get; set; }
        /// <summary>
        /// Because this is nullable, a row can name only the old enrolment.
        /// </summary>
        public Nullable<System.Guid> apj_insidnew { get; set; }
        public string apj_operacao { get; set; }
        public System.DateTime apj_dataefectiva { get; set; }
        public decimal apj_precoold { get; set; }
        public decimal apj_preconew { get; set; }
        public string apj_tipoacerto { get; set; }
        public Nullable<System.Guid> apj_IDacerto { get; set; }

        public virtual spoaltprecos_detalhes spoaltprecos_detalhes { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoinscricoes spoinscricoes1 { get; set; }
    }
}
