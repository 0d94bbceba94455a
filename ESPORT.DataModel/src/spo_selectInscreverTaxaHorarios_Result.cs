/*
 * Declares a settable record for one row with TMP_-prefixed members and ESP_ID, all nullable, with
 * no logic or checks between them.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectInscreverTaxaHorarios_Result
    {
        public Guid? TMP_ID { get; set; }
        public Guid? TMP_HOMID { get; set; }
        public string TMP_HOMDESCRICAO { get; set; }
        public bool? TMP_HOMEVENTO { get; set; }
        public bool? TMP_HOMCONTROLOVAGAS { get; set; }
        /// <summary>
        /// TMP_HOMMAXINSC, TMP_HOMOVERBOOKING, TMP_HOMINSC_EA, TMP_HOMINSC_ES, TMP_HOMVAGAS_SO and
        /// TMP_HOMVAGAS_CO are separate int? values, and nothing here computes one from another, so
        /// the caller must fill each one.
        /// </summary>
        public int? TMP_HOMMAXINSC { get; set; }
        public int? TMP_HOMOVERBOOKING { get; set; }
        public int? TMP_HOMINSC_EA { get; set; }
        public int? TMP_HOMINSC_ES { get; set; }
        public int? TMP_HOMVAGAS_SO { get; set; }
        public int? TMP_HOMVAGAS_CO { get; set; }
        public int? TMP_PRONIVELHIERARQUIA { get; set; }
        public Guid? TMP_PROHIERARQUIA { get; set; }
        public DateTime? TMP_DTINICIO { get; set; }
        public DateTime? TMP_DTTERMINO { get; set; }
        public Guid? TMP_PROID { get; set; }
        public string TMP_PRONOME { get; set; }
        public string TMP_CENDESCRICAO { get; set; }
        public short? TMP_NXPSEMANA { get; set; }
        public Guid? TMP_PROFISSIONALID { get; set; }
        public string TMP_PROFISSIONAL { get; set; }
        public string TMP_TIPOHOR { get; set; }
        public bool? TMP_APAGA { get; set; }
        public bool? TMP_AUTOMATICA { get; set; }
        public bool? TMP_INSERIR { get; set; }
        /// <summary>
        /// TMP_ESPERA and TMP_ESPERAPOSICAO are not tied together, so a position may be present
        /// while the flag is false or null.
        /// </summary>
        public bool? TMP_ESPERA { get; set; }
        public int? TMP_ESPERAPOSICAO { get; set; }
        public Guid? ESP_ID { get; set; }
    }
}
