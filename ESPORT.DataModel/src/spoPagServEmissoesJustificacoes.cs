/*
 * Stores one justification line that belongs both to a header, through the int psj_nemissao, and
 * to a detail row, through the non-nullable Guid psj_psdid. It carries the period, quantity, unit
 * price, discount, fine, debt and tax values for that line.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoPagServEmissoesJustificacoes
    {
        public System.Guid psj_id { get; set; }
        public int psj_nemissao { get; set; }
        public System.Guid psj_psdid { get; set; }
        public Nullable<System.Guid> psj_insid { get; set; }
        public Nullable<System.Guid> psj_ptindid { get; set; }
        /// <summary>
        /// psj_insempid, psj_insdoccentro, psj_insdoccodtd and psj_insdocnumero have the same
        /// four-part shape as the psd_ and pdoc_cma document columns.
        /// </summary>
        public Nullable<int> psj_insempid { get; set; }
        public string psj_insdoccentro { get; set; }
        public string psj_insdoccodtd { get; set; }
        public Nullable<int> psj_insdocnumero { get; set; }
        public string psj_anomes { get; set; }
        public Nullable<System.DateTime> psj_dtinicioperiodo { get; set; }
        public Nullable<System.DateTime> psj_dtterminoperiodo { get; set; }
        public Nullable<bool> psj_E13 { get; set; }
        /// <summary>
        /// psj_punit is a non-nullable decimal that reads 0 when unset, while psj_quant may be
        /// null; no total is computed from them here, so callers must handle a null quantity
        /// themselves.
        /// </summary>
        public Nullable<decimal> psj_quant { get; set; }
        public decimal psj_punit { get; set; }
        public Nullable<decimal> psj_valordesconto { get; set; }
        public Nullable<decimal> psj_valormulta { get; set; }
        public Nullable<decimal> psj_valordivida { get; set; }
        public Nullable<int> psj_codti { get; set; }
        public Nullable<decimal> psj_perciva { get; set; }
        public Nullable<bool> psj_rverde { get; set; }
        public Nullable<System.DateTime> psj_acobrarem { get; set; }
        public string psj_descricaoposterior { get; set; }
        public Nullable<decimal> psj_valordescquant { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoiva spoiva { get; set; }
        public virtual spoPagServEmissoes spoPagServEmissoes { get; set; }
        public virtual spoPagServEmissoesDetalhes spoPagServEmissoesDetalhes { get; set; }
        public virtual empresa empresa { get; set; }
    }
}
