/*
 * Holds one row with a Guid jus_id, two strings, a nullable date range, and amounts and codes laid
 * out like those on spodocumentos_detalhe. It also has four spodescontos references and one spoiva
 * reference, all starting null. jus_cdeid has the same nullable Guid type as
 * spodocumentos_detalhe.cde_id, and spodocumentos_detalhe keeps a collection of this type. No
 * property is derived from another, and the dates carry no ordering rule.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_justificacao
    {
        public System.Guid jus_id { get; set; }
        public string jus_anomes { get; set; }
        public string jus_anomesdif { get; set; }
        public Nullable<System.Guid> jus_cdeid { get; set; }
        public Nullable<int> jus_codti { get; set; }
        /// <summary>
        /// Four code fields, each a nullable int, with nullable decimals ending in perc. As on
        /// spodocumentos_detalhe, the class pairs none of them and a code may be set while its
        /// decimal is null.
        /// </summary>
        public Nullable<int> jus_descod { get; set; }
        public Nullable<int> jus_desfamcod { get; set; }
        public Nullable<decimal> jus_desfamperc { get; set; }
        public Nullable<decimal> jus_desperc { get; set; }
        public Nullable<int> jus_desprocod { get; set; }
        public Nullable<decimal> jus_desproperc { get; set; }
        public Nullable<int> jus_desqtcod { get; set; }
        public Nullable<decimal> jus_desqtperc { get; set; }
        /// <summary>
        /// jus_dtinicio and jus_dttermino are independent nullable DateTimes, so either may be null
        /// and their order is not checked.
        /// </summary>
        public Nullable<System.DateTime> jus_dtinicio { get; set; }
        public Nullable<System.DateTime> jus_dttermino { get; set; }
        public Nullable<decimal> jus_perciva { get; set; }
        public Nullable<decimal> jus_punit { get; set; }
        public Nullable<decimal> jus_quant { get; set; }
        public Nullable<decimal> jus_valordesconto { get; set; }
        public Nullable<decimal> jus_valordescquant { get; set; }
        public Nullable<decimal> jus_valormulta { get; set; }
    
        /// <summary>
        /// Four references of type spodescontos told apart by suffix. Each is set on its own and
        /// none is filled from the code fields.
        /// </summary>
        public virtual spodescontos spodescontos { get; set; }
        public virtual spodescontos spodescontos1 { get; set; }
        public virtual spodescontos spodescontos2 { get; set; }
        public virtual spodescontos spodescontos3 { get; set; }
        public virtual spoiva spoiva { get; set; }
    }
}
