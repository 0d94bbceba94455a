/*
 * Holds one row of TMP_ columns as plain settable properties, which callers read and write by
 * name, with no calculation or validation inside.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectIndividuoHorariosCheckin_Result
    /// </summary>
    public class spo_selectIndividuoHorariosCheckin_Result
    {
        public Nullable<System.Guid> TMP_ID { get; set; }
        public Nullable<System.Guid> TMP_HOMID { get; set; }
        public string TMP_HOMDESCRICAO { get; set; }
        public Nullable<bool> TMP_HOMEVENTO { get; set; }
        public Nullable<int> TMP_PRONIVELHIERARQUIA { get; set; }
        public Nullable<System.Guid> TMP_PROHIERARQUIA { get; set; }
        public Nullable<System.Guid> TMP_PROID { get; set; }
        public string TMP_PRONOME { get; set; }
        public Nullable<bool> TMP_PROCONFIRMACAOPRO { get; set; }
        public string TMP_CENDESCRICAO { get; set; }
        public Nullable<short> TMP_NXPSEMANA { get; set; }
        public Nullable<System.Guid> TMP_PROFISSIONALID { get; set; }
        public string TMP_PROFISSIONAL { get; set; }
        public string TMP_THOR { get; set; }
        public Nullable<bool> TMP_APAGA { get; set; }
        public Nullable<bool> TMP_INSH { get; set; }
        /// <summary>
        /// TMP_DAHORA and TMP_AHORA are strings, so no time parsing or ordering between them is
        /// done here.
        /// </summary>
        public string TMP_DAHORA { get; set; }
        public string TMP_AHORA { get; set; }
        /// <summary>
        /// TMP_LOTCHECKIN, TMP_LOTCHECKINONLINE, TMP_LOTACTUAL and TMP_DURACAOMEDIA are plain ints,
        /// so an unassigned one reads as 0 rather than null. The class never compares TMP_LOTACTUAL
        /// with TMP_LOTCHECKIN or TMP_LOTCHECKINONLINE.
        /// </summary>
        public int TMP_LOTCHECKIN { get; set; }
        public int TMP_LOTCHECKINONLINE { get; set; }
        public int TMP_LOTACTUAL { get; set; }
        public Nullable<System.Guid> TMP_PROLOGO { get; set; }
        public int TMP_DURACAOMEDIA { get; set; }
        public Nullable<System.Guid> TMP_CPRID { get; set; }
        public Nullable<System.Guid> TMP_HODID { get; set; }
        /// <summary>
        /// TMP_SESSOES is a non-nullable decimal that reads 0 when unassigned; fractional values
        /// are kept exactly.
        /// </summary>
        public decimal TMP_SESSOES { get; set; }
        public Nullable<System.Guid> TMP_INSID { get; set; }
        public Nullable<bool> TMP_ACUMULASESSOES { get; set; }
        public Nullable<System.Guid> TMP_UNIQUIDPRO { get; set; }
        public string TMP_TAXUNIDUT { get; set; }
        public Nullable<bool> TMP_TAXPT { get; set; }
        public Nullable<bool> TMP_MARCADA { get; set; }
        public Nullable<bool> TMP_RESERVADA { get; set; }
        public Nullable<System.DateTime> TMP_VALIDO_ATE { get; set; }
        public Nullable<System.Guid> TMP_TAXID { get; set; }
        public Nullable<bool> TMP_ABATECHECKIN { get; set; }
        public string TMP_TAXTIPO { get; set; }
        public string TMP_TAXUNIDMED { get; set; }
        /// <summary>
        /// TMP_UL and TMP_VALORUL are non-nullable, unlike most values here. They read false and 0
        /// until set and cannot express an unknown value.
        /// </summary>
        public bool TMP_UL { get; set; }
        public decimal TMP_VALORUL { get; set; }
        public Nullable<System.Guid> TMP_MOVID { get; set; }
        public Nullable<bool> TMP_ONLINE { get; set; }
        public Nullable<System.DateTime> TMP_INSDATAULTDEB { get; set; }
        public Nullable<System.DateTime> TMP_INSINICIO { get; set; }
        /// <summary>
        /// The _ACOMPANHANTE flags are separate from TMP_MARCADA and TMP_RESERVADA; setting one
        /// pair does not affect the other.
        /// </summary>
        public Nullable<bool> TMP_MARCADA_ACOMPANHANTE { get; set; }
        public Nullable<bool> TMP_RESERVADA_ACOMPANHANTE { get; set; }
    }
}
