/*
 * Represents one line of a combined result in which CMA_ columns, CDE_ columns and further INS_,
 * TAX_ and MP_ columns share a single flat object. It only stores values through public
 * auto-properties. Any relation among rows, and any totals across them, are left to the code that
 * consumes the rows.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectIndividuoExtractoFinanceiro_Result
    /// </summary>
    public class spo_selectIndividuoExtractoFinanceiro_Result
    {
        /// <summary>
        /// CMA_EMPID, CMA_CENTRO, CMA_CODTD and CMA_NUMERO form a four-part group that recurs as
        /// the CMA_EST, CDE_ and CDE_EST groups. The class never checks that these groups agree.
        /// </summary>
        public Nullable<int> CMA_EMPID { get; set; }
        public string CMA_CENTRO { get; set; }
        public string CMA_CODTD { get; set; }
        public Nullable<int> CMA_NUMERO { get; set; }
        public Nullable<bool> CMA_STATUS { get; set; }
        public Nullable<bool> CMA_STATUSESTORNO { get; set; }
        public string CMA_MOTIVO { get; set; }
        public string CMA_ESTORNO { get; set; }
        public Nullable<int> CMA_ESTEMPID { get; set; }
        public string CMA_ESTCENTRO { get; set; }
        public string CMA_ESTCODTD { get; set; }
        public Nullable<int> CMA_ESTNUMERO { get; set; }
        public Nullable<short> CMA_VIA { get; set; }
        public Nullable<System.Guid> CMA_INDID { get; set; }
        public Nullable<int> CMA_VISNUM { get; set; }
        public string CMA_VISSTR { get; set; }
        public Nullable<System.DateTime> CMA_DATAEMI { get; set; }
        /// <summary>
        /// CMA_ILIQUIDO, CMA_DESCONTO, the CMA_IVA amounts and CMA_TOTAL are stored side by side.
        /// CMA_TOTAL is not recomputed from the others, so a caller that edits one amount must
        /// update the total itself.
        /// </summary>
        public Nullable<decimal> CMA_ILIQUIDO { get; set; }
        public Nullable<decimal> CMA_DESCONTO { get; set; }
        public string CMA_IVACODREGIAO { get; set; }
        public Nullable<decimal> CMA_IVAISENTO { get; set; }
        public Nullable<decimal> CMA_IVAREDUZIDO { get; set; }
        public Nullable<decimal> CMA_IVAINTERMEDIO { get; set; }
        public Nullable<decimal> CMA_IVANORMAL { get; set; }
        public Nullable<decimal> CMA_IVAOUTROS { get; set; }
        public Nullable<decimal> CMA_TOTAL { get; set; }
        public string CMA_CRIPTA { get; set; }
        public string CMA_IDCEDIS { get; set; }
        public string CMA_OBS { get; set; }
        public string CMA_OLDNUM { get; set; }
        public string CMA_TERCDOC { get; set; }
        public Nullable<System.Guid> CMA_OPINSERT { get; set; }
        public Nullable<System.DateTime> CMA_DTINSERT { get; set; }
        public Nullable<System.Guid> CMA_OPMODIFIED { get; set; }
        public Nullable<System.DateTime> CMA_DTMODIFIED { get; set; }
        public Nullable<System.Guid> CDE_ID { get; set; }
        public Nullable<int> CDE_EMPID { get; set; }
        public string CDE_CENTRO { get; set; }
        public string CDE_CODTD { get; set; }
        public Nullable<int> CDE_NUMERO { get; set; }
        public Nullable<System.Guid> CDE_INSID { get; set; }
        public string CDE_DESCRICAO { get; set; }
        public string CDE_DESCRICAO2 { get; set; }
        /// <summary>
        /// CDE_QUANT and CDE_PUNIT are kept apart with no product property. A line value such as 3
        /// × 12.50 = 37.50 has to be computed by the caller, and decimal keeps that result exact.
        /// </summary>
        public Nullable<decimal> CDE_QUANT { get; set; }
        public Nullable<decimal> CDE_PUNIT { get; set; }
        public Nullable<int> CDE_DESCOD { get; set; }
        public Nullable<decimal> CDE_DESPERC { get; set; }
        public Nullable<int> CDE_DESFAMCOD { get; set; }
        public Nullable<decimal> CDE_DESFAMPERC { get; set; }
        public Nullable<int> CDE_DESPROCOD { get; set; }
        public Nullable<decimal> CDE_DESPROPERC { get; set; }
        public Nullable<decimal> CDE_VALORDESCONTO { get; set; }
        public Nullable<int> CDE_DESQTCOD { get; set; }
        public Nullable<decimal> CDE_DESQTPERC { get; set; }
        public Nullable<decimal> CDE_VALORDESCQUANT { get; set; }
        public Nullable<decimal> CDE_VALORMULTA { get; set; }
        public Nullable<int> CDE_CODTI { get; set; }
        public Nullable<decimal> CDE_PERCIVA { get; set; }
        public string CDE_OBS { get; set; }
        public Nullable<bool> CDE_STATUSESTORNO { get; set; }
        public Nullable<int> CDE_ESTEMPID { get; set; }
        public string CDE_ESTCENTRO { get; set; }
        public string CDE_ESTCODTD { get; set; }
        public Nullable<int> CDE_ESTNUMERO { get; set; }
        public Nullable<bool> CDE_E13 { get; set; }
        public Nullable<int> CDE_RESERVEIDRP { get; set; }
        /// <summary>
        /// TIPO_LINHA, ID and PAI are strings, not Guids, so comparing them with the Guid
        /// properties here needs an explicit conversion.
        /// </summary>
        public string TIPO_LINHA { get; set; }
        public string ID { get; set; }
        public string PAI { get; set; }
        public string DESCRICAO { get; set; }
        /// <summary>
        /// SALDO is a single decimal per row; this class keeps no running balance across rows.
        /// </summary>
        public Nullable<decimal> SALDO { get; set; }
        public string TDO_DESCRICAO { get; set; }
        public Nullable<int> MP_ID { get; set; }
        public string MP_DESCRICAO { get; set; }
        public string MP_ICONE { get; set; }
        /// <summary>
        /// INS_QUANT, INS_QTACUMULADA and INS_QTCONSUMIDA are independent nullable decimals, and
        /// none is derived from the others here.
        /// </summary>
        public Nullable<decimal> INS_QUANT { get; set; }
        public Nullable<decimal> INS_QTACUMULADA { get; set; }
        public Nullable<decimal> INS_QTCONSUMIDA { get; set; }
        public Nullable<System.Guid> INS_PTINDID { get; set; }
        public string INS_TIPO { get; set; }
        public Nullable<int> INS_MPID { get; set; }
        public string INS_OBS { get; set; }
        public string TAX_TIPO { get; set; }
        public string TAX_UNIDMED { get; set; }
        public Nullable<bool> TAX_TERCEIRO { get; set; }
        public Nullable<System.Guid> INS_INDID { get; set; }
        public string INS_INDNOME { get; set; }
        /// <summary>
        /// INS_OPMODIFIED is a string while CMA_OPMODIFIED is a Nullable Guid, so copying between
        /// them needs a conversion in one direction or the other.
        /// </summary>
        public string INS_OPMODIFIED { get; set; }
        public Nullable<System.DateTime> INS_DTMODIFIED { get; set; }
    }
}
