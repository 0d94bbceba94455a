/*
 * Carries one detail line of a spointfc_master: dates, account and cost-centre strings, amounts
 * and commission values, with a navigation back to its master. Every field except ifcd_id may be
 * null.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spointfc_detalhe
    {
        public int ifcd_id { get; set; }
        public Nullable<int> ifcd_ifcid { get; set; }
        public Nullable<System.DateTime> ifcd_datadocumento { get; set; }
        public string ifcd_empresa { get; set; }
        public Nullable<System.DateTime> ifcd_datalancamento { get; set; }
        public string ifcd_referencia { get; set; }
        public string ifcd_conta { get; set; }
        public Nullable<decimal> ifcd_montante { get; set; }
        public Nullable<decimal> ifcd_comissaoTPA { get; set; }
        public string ifcd_divisao { get; set; }
        public string ifcd_centrocusto { get; set; }
        public string ifcd_meiopagamento { get; set; }
        /// <summary>
        /// ifcd_valorTPA is a string, whereas ifcd_comissaoTPA and ifcd_comissaoTPA2 are decimals,
        /// so any arithmetic with it needs a parse first.
        /// </summary>
        public string ifcd_valorTPA { get; set; }
        public Nullable<decimal> ifcd_comissaoTPA2 { get; set; }
        public Nullable<System.DateTime> ifcd_datarecolha { get; set; }
        public string ifcd_loja { get; set; }
        public string ifcd_observacoes { get; set; }
    
        public virtual spointfc_master spointfc_master { get; set; }
    }
}
