/*
 * Holds one flat record as public auto-properties with no behavior. Most value-typed members are
 * nullable. MOV_TOALHAS, INS_QTCONSUMIDA and INS_QTACUMULADA are not nullable, so they read as 0
 * when never assigned instead of null.
 */
using System;

namespace ESPORT.DataModel
{
    public class spo_selectControloDeAcessos_Result
    {
        public string MOV_DMSGCOD { get; set; }
        public DateTime? MOV_DATA { get; set; }
        public string CARTAO { get; set; }
        public Guid? IND_ID { get; set; }
        public string IND_NOME { get; set; }
        public string MOV_SENTIDO { get; set; }
        /// <summary>
        /// MOV_SESSSALDO through MOV_ULCONSUMO are decimal?, while MOV_PONSALDO and MOV_PONCONSUMO
        /// are int?. Under C# lifted arithmetic, any sum involving a null member is null; for
        /// example, 5 + null gives null, not 5.
        /// </summary>
        public decimal? MOV_SESSSALDO { get; set; }
        public decimal? MOV_SESSCONSUMO { get; set; }
        public decimal? MOV_ULSALDO { get; set; }
        public decimal? MOV_ULCONSUMO { get; set; }
        public int? MOV_PONSALDO { get; set; }
        public int? MOV_PONCONSUMO { get; set; }
        public string PRO_NOME { get; set; }
        public string IND_MSGINTERNA { get; set; }
        public int? IND_ESTADO { get; set; }
        public Guid? IND_FOTO { get; set; }
        public decimal? MOV_EMDIVIDA { get; set; }
        public Guid? MOV_INSID { get; set; }
        public int? MOV_DISID { get; set; }
        public DateTime? IND_DTNASC { get; set; }
        public Guid? MOV_ID { get; set; }
        public short MOV_TOALHAS { get; set; }
        public int? MOV_CACIFO { get; set; }
        public string MOV_CENID { get; set; }
        public string TAX_DESCRICAO { get; set; }
        public int INS_QTCONSUMIDA { get; set; }
        public int INS_QTACUMULADA { get; set; }
        public bool? ACOMPANHANTE { get; set; }
        public string HOM_DESCRICAO { get; set; }
        public DateTime? INS_DATAULTDEB { get; set; }
    }
}
