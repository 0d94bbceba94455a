/*
 * Stores one detail row linked to both a spointcnt_master and a spodocumentos_master, mostly as
 * strings and nullable decimals and dates in plain properties. The class has no behaviour:
 * cnte_valor, cnte_total, cnte_valordebito and cnte_valorcredito are independent properties, and
 * nothing here computes one from another.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spointcnt_detalhe
    {
        /// <summary>
        /// The key is a Guid, while the related spointcnt_master uses an int key.
        /// </summary>
        public System.Guid cnte_id { get; set; }
        public Nullable<int> cnte_cntmid { get; set; }
        public string cnte_cmadeleg { get; set; }
        public string cnte_cmacodtd { get; set; }
        public Nullable<int> cnte_cmaempid { get; set; }
        public Nullable<int> cnte_cmanumero { get; set; }
        public string cnte_tiporegisto { get; set; }
        public string cnte_tdocntcentro { get; set; }
        public string cnte_tdocntcodigo { get; set; }
        public string cnte_tdocntcusprov { get; set; }
        public Nullable<System.DateTime> cnte_cmadataemi { get; set; }
        public Nullable<System.DateTime> cnte_cmadataven { get; set; }
        public Nullable<bool> cnte_cmarverde { get; set; }
        public string cnte_cmarverdenum { get; set; }
        public Nullable<System.DateTime> cnte_cmarverdedata { get; set; }
        public Nullable<decimal> cnte_cmarverdevalor { get; set; }
        public Nullable<bool> cnte_difere { get; set; }
        public Nullable<System.DateTime> cnte_datadiferido { get; set; }
        public string cnte_terceiro { get; set; }
        public string cnte_mpconta { get; set; }
        public string cnte_procntcodigo { get; set; }
        public string cnte_procntregularizar { get; set; }
        public string cnte_procntdiferido { get; set; }
        public Nullable<System.Guid> cnte_cprid { get; set; }
        public Nullable<System.Guid> cnte_taxid { get; set; }
        public string cnte_ivacntnacc { get; set; }
        public string cnte_ivacntnacd { get; set; }
        public string cnte_conta { get; set; }
        public string cnte_centrocusto { get; set; }
        public Nullable<decimal> cnte_ivainc { get; set; }
        public Nullable<decimal> cnte_ivaperc { get; set; }
        /// <summary>
        /// All monetary values are Nullable&lt;decimal&gt;, so code that sums them must handle null
        /// separately; in C#, adding null to a decimal? yields null.
        /// </summary>
        public Nullable<decimal> cnte_valor { get; set; }
        public Nullable<decimal> cnte_total { get; set; }
        public Nullable<decimal> cnte_valordebito { get; set; }
        public Nullable<decimal> cnte_valorcredito { get; set; }
        public string cnte_natureza { get; set; }
        public string cnte_descricao { get; set; }
    
        /// <summary>
        /// Two independent navigation references: one row can belong to a spointcnt_master and also
        /// point at a spodocumentos_master.
        /// </summary>
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spointcnt_master spointcnt_master { get; set; }
    }
}
