/*
 * A flat record with an int key, text codes, nullable decimal amounts, dates and a nullable
 * processing flag; it has no references to other classes and no logic, so every rule about it
 * lives in the code that reads it.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoPromocaoContinente
    {
        public int id { get; set; }
        public Nullable<System.Guid> INDID { get; set; }
        public string Continente { get; set; }
        public string articleCode { get; set; }
        public string articleCodeGroup { get; set; }
        /// <summary>
        /// Decimal arithmetic on these nullable values is lifted: Qtt * ValorUnitario gives 7.00
        /// for 2 and 3.50, but null if either side is null, so callers must coalesce before
        /// summing.
        /// </summary>
        public Nullable<decimal> Qtt { get; set; }
        public Nullable<decimal> ValorUnitario { get; set; }
        public Nullable<decimal> Iva { get; set; }
        public Nullable<decimal> ValorPago { get; set; }
        public Nullable<decimal> ValoraCreditar { get; set; }
        public Nullable<System.DateTime> DataPagamento { get; set; }
        public Nullable<System.DateTime> DataInsert { get; set; }
        public string TIPO { get; set; }
        public string Obs { get; set; }
        public Nullable<bool> Processado { get; set; }
        public Nullable<System.DateTime> DataProcessado { get; set; }
        public string ErroObtido { get; set; }
        public Nullable<int> IDTransacao { get; set; }
        public string TipoCampanha { get; set; }
        public Nullable<int> campaignCode { get; set; }
        public Nullable<int> advantageCode { get; set; }
        public Nullable<decimal> advantageValue { get; set; }
    }
}
