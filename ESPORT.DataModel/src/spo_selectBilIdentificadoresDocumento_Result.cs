/*
 * Holds one flat record as public auto-properties with no behavior. tax_id and bid_id are
 * non-nullable Guids and always carry a value. Every other value-typed member is nullable and must
 * be checked with HasValue before .Value.
 */
using System;

namespace ESPORT.DataModel
{
    public class spo_selectBilIdentificadoresDocumento_Result
    {
        public string bid_identificador { get; set; }
        public Guid? bid_insid { get; set; }
        public decimal? bid_qtacumulada { get; set; }
        public string tax_descricao { get; set; }
        public DateTime? valido_ate { get; set; }
        public Guid? bid_bevid { get; set; }
        public Guid tax_id { get; set; }
        public Guid? ins_indid { get; set; }
        public int? cma_empid { get; set; }
        public string cma_centro { get; set; }
        public string cma_codtd { get; set; }
        public int? cma_numero { get; set; }
        public Guid bid_id { get; set; }
        public short? bid_estado { get; set; }
    }
}
