/*
 * Records one online payment with a flag and a text for each step it may pass through, along with
 * order and pay ids, a document reference in four cma columns, an amount and audit stamps. Unlike
 * spoPARQ, every audit value here is nullable.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopagamentos_online
    {
        public int pol_id { get; set; }
        public Nullable<bool> pol_status { get; set; }
        public Nullable<int> pol_mpid { get; set; }
        public Nullable<int> pol_mpoid { get; set; }
        public string pol_orderid { get; set; }
        public Nullable<System.Guid> pol_indid { get; set; }
        /// <summary>
        /// Each step pairs a bool? with a string, for example pol_pagamento with pol_pagamentotxt.
        /// The flag has three states and the text is set on its own, so either one may be filled
        /// while the other is null.
        /// </summary>
        public Nullable<bool> pol_autorizacao { get; set; }
        public Nullable<bool> pol_inscricao { get; set; }
        public string pol_inscricaotxt { get; set; }
        public Nullable<bool> pol_operacao { get; set; }
        public string pol_operacaotxt { get; set; }
        public Nullable<bool> pol_pagamento { get; set; }
        public string pol_pagamentotxt { get; set; }
        public Nullable<bool> pol_refund { get; set; }
        public string pol_refundtxt { get; set; }
        public Nullable<bool> pol_release { get; set; }
        public string pol_releasetxt { get; set; }
        public string pol_autorizacaotxt { get; set; }
        public Nullable<bool> pol_inscricaoanulada { get; set; }
        public string pol_inscricaoanuladatxt { get; set; }
        public Nullable<bool> pol_pagamentoanulado { get; set; }
        public string pol_pagamentoanuladotxt { get; set; }
        public string pol_payid { get; set; }
        public string pol_insid { get; set; }
        /// <summary>
        /// pol_opdate is a string, not a DateTime, so no date format is checked when it is set, and
        /// readers must parse it themselves.
        /// </summary>
        public string pol_opdate { get; set; }
        public string pol_cmacentro { get; set; }
        public string pol_cmacodtd { get; set; }
        public Nullable<int> pol_cmaempid { get; set; }
        public Nullable<int> pol_cmanumero { get; set; }
        public Nullable<decimal> pol_opvalor { get; set; }
        public Nullable<bool> pol_manual { get; set; }
        public string pol_obs { get; set; }
        public Nullable<System.Guid> pol_opinsert { get; set; }
        public Nullable<System.DateTime> pol_dtinsert { get; set; }
        public Nullable<System.Guid> pol_opmodified { get; set; }
        public Nullable<System.DateTime> pol_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
        public virtual spomeiospagamento_online spomeiospagamento_online { get; set; }
    }
}
