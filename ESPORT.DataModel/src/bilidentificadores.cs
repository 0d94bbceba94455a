/*
 * Entity keyed by a Guid that refers to its own type as well as to several other entities. It
 * carries two self-referencing collections and two single self references, alongside references to
 * biltaxahorarios, bilrectipologias_detalhe, bileventos, spoinscricoes and two spoindusers.
 * Quantities are decimals and nearly every other column is nullable.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class bilidentificadores
    {
        /// <summary>
        /// Both self-referencing collections start as empty HashSets so a new instance can receive
        /// related rows without a null check.
        /// </summary>
        public bilidentificadores()
        {
            this.bilidentificadores1 = new HashSet<bilidentificadores>();
            this.bilidentificadores11 = new HashSet<bilidentificadores>();
        }
    
        public System.Guid bid_id { get; set; }
        /// <summary>
        /// bid_numero is a plain int, so an instance that never sets it holds 0, not null.
        /// </summary>
        public int bid_numero { get; set; }
        public string bid_identificador { get; set; }
        public Nullable<bool> bid_status { get; set; }
        public Nullable<short> bid_estado { get; set; }
        public Nullable<System.Guid> bid_insid { get; set; }
        public Nullable<System.Guid> bid_bevid { get; set; }
        public Nullable<System.Guid> bid_thoid { get; set; }
        /// <summary>
        /// decimal keeps these quantities exact, so for example 10.5 minus 3.2 gives 7.3 with no
        /// binary rounding error.
        /// </summary>
        public Nullable<decimal> bid_qtacumulada { get; set; }
        public Nullable<decimal> bid_qtconsumida { get; set; }
        public Nullable<bool> bid_passback { get; set; }
        public Nullable<System.DateTime> bid_pbkdata { get; set; }
        public Nullable<System.Guid> bid_substitui { get; set; }
        public Nullable<System.Guid> bid_substituidopor { get; set; }
        public Nullable<System.DateTime> bid_dataevento { get; set; }
        public Nullable<int> bid_tdeid { get; set; }
        public Nullable<int> bid_sessaoID { get; set; }
        public string bid_nreserva { get; set; }
        public Nullable<System.Guid> bid_opinsert { get; set; }
        public Nullable<System.DateTime> bid_dtinsert { get; set; }
        public Nullable<System.Guid> bid_opmodified { get; set; }
        public Nullable<System.DateTime> bid_dtmodified { get; set; }
    
        /// <summary>
        /// bilidentificadores1 and bilidentificadores11 are collections of this same class, and
        /// bilidentificadores2 and bilidentificadores3 are single references to it. The numeric
        /// suffixes only keep the four names apart, so the relationship each one follows has to be
        /// read from the mapping, not from the name.
        /// </summary>
        public virtual ICollection<bilidentificadores> bilidentificadores1 { get; set; }
        public virtual bilidentificadores bilidentificadores2 { get; set; }
        public virtual ICollection<bilidentificadores> bilidentificadores11 { get; set; }
        public virtual bilidentificadores bilidentificadores3 { get; set; }
        public virtual biltaxahorarios biltaxahorarios { get; set; }
        public virtual bilrectipologias_detalhe bilrectipologias_detalhe { get; set; }
        public virtual bileventos bileventos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
