/*
 * Holds one flat row of report data as a plain property bag, with no methods, validation or
 * computed members, so each value is only what the filling code sets. Properties are grouped by
 * prefix (IND_, INS_, TAX_, SUS_, HOR_ plus a few loose ones such as PAG_ESTADO and REN_ESTADO),
 * and most names match the sibling row classes in this namespace. Every value-type property except
 * INS_ID is nullable, so a missing value shows up as null rather than as a type default.
 */
using System;

namespace ESPORT.DataModel
{
    public class v_ReportingCancelamentosAgendados
    {
        public string ICONE { get; set; }
        /// <summary>
        /// IND_ID is nullable here, as in v_ReportingHorarioTurma, whereas v_ReportingInscricao,
        /// v_ReportingListaEspera, v_ReportingSeguro and v_ReportingUtentesAniversariantes declare
        /// it as a non-nullable Guid; code shared across these classes must handle null for this
        /// one.
        /// </summary>
        public Guid? IND_ID { get; set; }
        public string IND_NIF { get; set; }
        public Guid? IND_FOTO { get; set; }
        public string IND_NCARTAO { get; set; }
        public string IND_SOCION { get; set; }
        public string IND_NOME { get; set; }
        public string IND_NOMECARTAO { get; set; }
        public string IND_EMAIL { get; set; }
        public string IND_EMAIL1 { get; set; }
        public string IND_TELEMOVEL1 { get; set; }
        public string IND_TELEMOVEL2 { get; set; }
        public string IND_TELURGENCIA { get; set; }
        public string IND_ENCEDUCACAO { get; set; }
        public string IND_MORADA1 { get; set; }
        public string IND_MORADA2 { get; set; }
        public string IND_CODPOSTAL { get; set; }
        public string IND_ENTIDADE { get; set; }
        /// <summary>
        /// IND_DTNASC and the separate year, month, day and age properties after it are independent
        /// setters: nothing here derives one from another or keeps them consistent, so changing the
        /// birth date alone leaves the age fields as they were.
        /// </summary>
        public DateTime? IND_DTNASC { get; set; }
        public int? IND_ANO_NASCIMENTO { get; set; }
        public int? IND_MES_NASCIMENTO { get; set; }
        public int? IND_DIA_NASCIMENTO { get; set; }
        public int? IND_IDADE_ANOS { get; set; }
        public int? IND_IDADE_MESES { get; set; }
        public string IND_SEXO { get; set; }
        public string IND_ESTCIVIL { get; set; }
        public string IND_DOCTIPO { get; set; }
        public string IND_DOCNUM { get; set; }
        public string IND_PROFISSAO { get; set; }
        public string IND_ESTADO { get; set; }
        public string IND_SEGID { get; set; }
        public int? IND_PONTOS { get; set; }
        /// <summary>
        /// A decimal? keeps the amount exact and lets null stand apart from a real zero balance.
        /// </summary>
        public decimal? IND_ULSALDO { get; set; }
        public DateTime? IND_ULTVISITA { get; set; }
        public string IND_NOTAS { get; set; }
        public string IND_MSGINTERNA { get; set; }
        public string IND_BLOQUEADO { get; set; }
        public DateTime? IND_DTBLOQUEADO { get; set; }
        public string IND_OPBLOQUEADO { get; set; }
        public string IND_TERMORESP { get; set; }
        public DateTime? IND_TERMORESPVALIDADE { get; set; }
        public int? IND_TEMPO_ANOS { get; set; }
        public int? IND_TEMPO_MESES { get; set; }
        public DateTime? IND_DTINSERT { get; set; }
        /// <summary>
        /// INS_ID is the only non-nullable value type in this class: it cannot hold null, and a new
        /// instance keeps default(Guid) until something assigns it.
        /// </summary>
        public Guid INS_ID { get; set; }
        public Guid? INS_CPRID { get; set; }
        public DateTime? INS_INICIO { get; set; }
        public DateTime? INS_FIM { get; set; }
        public string INS_ESTADO { get; set; }
        public DateTime? INS_PAGOATE { get; set; }
        public string PAG_ESTADO { get; set; }
        /// <summary>
        /// INS_QUANT, INS_PRECO, INS_IVAPERC, INS_VALORPERIODO and INS_VALOREMDIVIDA are stored
        /// side by side with no arithmetic between them; any total or percentage applied to a price
        /// has to be worked out by the code that uses the row.
        /// </summary>
        public decimal? INS_QUANT { get; set; }
        public decimal? INS_PRECO { get; set; }
        public int? INS_IVACOD { get; set; }
        public decimal? INS_IVAPERC { get; set; }
        public decimal? INS_VALORPERIODO { get; set; }
        public decimal? INS_VALOREMDIVIDA { get; set; }
        public string REN_ESTADO { get; set; }
        public string INS_TAXDESCRICAO { get; set; }
        public decimal? INS_TAXPRECO { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string TAX_ENTNOME { get; set; }
        public string TAX_EPOCA { get; set; }
        /// <summary>
        /// These bool? members are three-state: true, false, or null when no value was supplied.
        /// </summary>
        public bool? TAX_TERCEIRO { get; set; }
        public bool? TAX_PT { get; set; }
        public bool? TAX_STATUS { get; set; }
        public string TAX_TIPO { get; set; }
        public string TAX_UNIDUT { get; set; }
        public DateTime? TAX_FIM { get; set; }
        public DateTime? TAX_INICIO { get; set; }
        public string INS_PROMOCAO { get; set; }
        public decimal? INS_DESPERC { get; set; }
        public string INS_DESDESCRICAO { get; set; }
        public decimal? INS_DESFAMPERC { get; set; }
        public string INS_DESFAMDESCRICAO { get; set; }
        public string INS_NIB { get; set; }
        public string INS_REFSDD { get; set; }
        public string INS_OBS { get; set; }
        public string INS_MPDESCRICAO { get; set; }
        public string INS_MPSIGLA { get; set; }
        /// <summary>
        /// short? limits this value to -32768..32767, a narrower range than the int? members around
        /// it.
        /// </summary>
        public short? INS_SDDEMISSAO { get; set; }
        public string INS_RESP_NOME { get; set; }
        public string INS_OPCANCEL_NOME { get; set; }
        public string INS_CANCEL_MOTIVO { get; set; }
        /// <summary>
        /// The SUS_ members are all nullable and independent, so any of them may be null on its
        /// own; SUS_INICIO is not checked against SUS_TERMINO.
        /// </summary>
        public string SUS_PERIODO { get; set; }
        public DateTime? SUS_INICIO { get; set; }
        public DateTime? SUS_TERMINO { get; set; }
        public string SUS_OBS { get; set; }
        public decimal? SUS_VALORSUSP { get; set; }
        public int? SUS_NPERIODOS { get; set; }
        public string INS_OPMODIFIED_NOME { get; set; }
        /// <summary>
        /// Only descriptive HOR_ text fields appear here, with no HOR_ID or HOR_ dates, unlike
        /// v_ReportingHorarioTurma.
        /// </summary>
        public string HOR_CENID { get; set; }
        public string HOR_CENDESCRICAO { get; set; }
        public string HOR_CENSIGLA { get; set; }
        public string HOR_PRODESCRICAO { get; set; }
        public string HOR_PROSIGLA { get; set; }
        public string HOR_PROCOR { get; set; }
        public string HOR_PROFESSOR { get; set; }
    }
}
