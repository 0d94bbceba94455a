/*
 * Declares a settable record for one row whose members all carry the TMP_ prefix. TMP_ID alone is
 * non-nullable and reads 0 until assigned; the rest are nullable, with no checks between them.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectInscricaoHorariosDetalheTodos_Result
    {
        public int TMP_ID { get; set; }
        public Guid? TMP_INSID { get; set; }
        public Guid? TMP_HOMID { get; set; }
        public Guid? TMP_HODID { get; set; }
        public string TMP_HOMDESCRICAO { get; set; }
        public bool? TMP_HOMEVENTO { get; set; }
        /// <summary>
        /// TMP_CONTROLOVAGAS, TMP_HOR_MAXINSC, TMP_HOR_INSC_EA and TMP_HOR_OVERBOOKING sit side by
        /// side, and nothing here makes them agree.
        /// </summary>
        public bool? TMP_CONTROLOVAGAS { get; set; }
        public int? TMP_HOR_MAXINSC { get; set; }
        public int? TMP_HOR_INSC_EA { get; set; }
        public int? TMP_HOR_OVERBOOKING { get; set; }
        public int? TMP_LOTCHECKIN { get; set; }
        public int? TMP_PRONIVELHIERARQUIA { get; set; }
        public Guid? TMP_PROHIERARQUIA { get; set; }
        public Guid? TMP_PROID { get; set; }
        public string TMP_PRONOME { get; set; }
        public string TMP_PROCOR { get; set; }
        public string TMP_CENID { get; set; }
        public string TMP_CENDESCRICAO { get; set; }
        public short? TMP_NXPSEMANA { get; set; }
        public Guid? TMP_PROFISSIONALID { get; set; }
        public string TMP_PROFISSIONAL { get; set; }
        /// <summary>
        /// TMP_THOR is int? here but string in spo_selectInscricaoHorariosDetalhe_Result, so rows
        /// of the two types cannot share it without a conversion.
        /// </summary>
        public int? TMP_THOR { get; set; }
        public bool? TMP_APAGA { get; set; }
        public bool? TMP_INSH { get; set; }
        public short? TMP_DIASEMANA { get; set; }
        public DateTime? TMP_DATAINI { get; set; }
        public DateTime? TMP_DATAFIM { get; set; }
        /// <summary>
        /// TMP_HORAINI and TMP_HORAFIM are strings rather than TimeSpan or DateTime, so any
        /// comparison or arithmetic needs parsing by the caller, while TMP_DATAINI and TMP_DATAFIM
        /// are typed dates.
        /// </summary>
        public string TMP_HORAINI { get; set; }
        public string TMP_HORAFIM { get; set; }
        public int? TMP_TOLANT { get; set; }
        public int? TMP_TOLDEP { get; set; }
        public bool? TMP_HOMLT { get; set; }
        public Guid? TMP_TAXID { get; set; }
    }
}
