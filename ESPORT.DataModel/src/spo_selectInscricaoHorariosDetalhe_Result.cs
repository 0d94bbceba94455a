/*
 * Declares a settable record for one row with TMP_ members, each of whose names also appears in
 * spo_selectInscricaoHorariosDetalheTodos_Result, which has more members. TMP_ID is a non-nullable
 * int that reads 0 until set.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectInscricaoHorariosDetalhe_Result
    {
        public int TMP_ID { get; set; }
        public Guid? TMP_HOMID { get; set; }
        public Guid? TMP_HODID { get; set; }
        public string TMP_HOMDESCRICAO { get; set; }
        public bool? TMP_HOMEVENTO { get; set; }
        public int? TMP_PRONIVELHIERARQUIA { get; set; }
        public Guid? TMP_PROHIERARQUIA { get; set; }
        public Guid? TMP_PROID { get; set; }
        public string TMP_PRONOME { get; set; }
        public string TMP_CENDESCRICAO { get; set; }
        public short? TMP_NXPSEMANA { get; set; }
        public Guid? TMP_PROFISSIONALID { get; set; }
        public string TMP_PROFISSIONAL { get; set; }
        /// <summary>
        /// TMP_THOR is a string here, unlike the int? member of the same name in
        /// spo_selectInscricaoHorariosDetalheTodos_Result.
        /// </summary>
        public string TMP_THOR { get; set; }
        public bool? TMP_INSH { get; set; }
        public short? TMP_DIASEMANA { get; set; }
        /// <summary>
        /// Times are held as strings, so TMP_HORAINI and TMP_HORAFIM must be parsed before they can
        /// be ordered.
        /// </summary>
        public string TMP_HORAINI { get; set; }
        public string TMP_HORAFIM { get; set; }
        public int? TMP_TOLANT { get; set; }
        public int? TMP_TOLDEP { get; set; }
        public bool? TMP_HOMLT { get; set; }
        public Guid? TMP_TAXID { get; set; }
    }
}
