/*
 * Holds one row tying a document detail to a set of external references: a Guid id, a processing
 * number, transaction header and line ids, settled and total amounts, type and class codes, and
 * audit stamps. Year, number and line triples appear four times, unsuffixed and with the suffixes
 * rec, anu and est, plus a cma group of centre, code and number. It navigates to
 * spodocumentos_detalhe and spointcnt_master.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class sposigma
    {
        public System.Guid sig_id { get; set; }
        public Nullable<int> sig_idprocessamento { get; set; }
        public Nullable<System.Guid> sig_cdeid { get; set; }
        /// <summary>
        /// Years are strings while numbers and lines are nullable ints, so each full key is three
        /// values of mixed types, and the rec, anu and est groups below repeat the same shape.
        /// </summary>
        public string sig_ano { get; set; }
        public Nullable<int> sig_numero { get; set; }
        public Nullable<int> sig_linha { get; set; }
        public Nullable<bool> sig_status { get; set; }
        public string sig_idTransCab { get; set; }
        public string sig_idTransLin { get; set; }
        /// <summary>
        /// sig_liquidado and sig_valor are separate nullable decimals; a difference such as 100.00
        /// minus 40.00 giving 60.00 must be computed by the caller, and C# yields null when either
        /// operand is null.
        /// </summary>
        public Nullable<decimal> sig_liquidado { get; set; }
        public Nullable<decimal> sig_valor { get; set; }
        public string sig_anorec { get; set; }
        public Nullable<int> sig_numerorec { get; set; }
        public Nullable<int> sig_linharec { get; set; }
        public string sig_tiporec { get; set; }
        public string sig_classrec { get; set; }
        public string sig_tipopag { get; set; }
        public string sig_anoanu { get; set; }
        public Nullable<int> sig_numeroanu { get; set; }
        public Nullable<int> sig_linhaanu { get; set; }
        public string sig_tipoanu { get; set; }
        public Nullable<int> sig_cmaempid { get; set; }
        public string sig_anoest { get; set; }
        public Nullable<int> sig_numeroest { get; set; }
        public Nullable<int> sig_linhaest { get; set; }
        public string sig_cmacentro { get; set; }
        public string sig_cmacodtd { get; set; }
        public Nullable<int> sig_cmanumero { get; set; }
        public Nullable<System.Guid> sig_opinsert { get; set; }
        public Nullable<System.DateTime> sig_dtinsert { get; set; }
        public Nullable<System.Guid> sig_opmodified { get; set; }
        public Nullable<System.DateTime> sig_dtmodified { get; set; }
    
        public virtual spodocumentos_detalhe spodocumentos_detalhe { get; set; }
        public virtual spointcnt_master spointcnt_master { get; set; }
    }
}
