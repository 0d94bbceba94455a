/*
 * Records one error entry tied to a spointcnt_master, with a numeric type, description text and
 * correction fields; it is a plain property holder with no constructor.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spointcnt_erros
    {
        public System.Guid cntr_id { get; set; }
        public Nullable<int> cntr_cntmid { get; set; }
        public string cntr_cmadeleg { get; set; }
        public string cntr_cmacodtd { get; set; }
        public Nullable<int> cntr_cmaempid { get; set; }
        public Nullable<int> cntr_cmanumero { get; set; }
        public Nullable<int> cntr_tipoerro { get; set; }
        public string cntr_descricao { get; set; }
        public string cntr_link { get; set; }
        /// <summary>
        /// cntr_corrigido, cntr_opcorrecao and cntr_dtcorrecao are separate nullable values, and
        /// nothing here keeps them consistent with one another.
        /// </summary>
        public Nullable<bool> cntr_corrigido { get; set; }
        public Nullable<System.Guid> cntr_opcorrecao { get; set; }
        public Nullable<System.DateTime> cntr_dtcorrecao { get; set; }
    
        public virtual spointcnt_master spointcnt_master { get; set; }
    }
}
