/*
 * Holds one flat row of report data as a property bag with no behaviour. It carries the same IND_,
 * INS_, TAX_ and SUS_ members as v_ReportingCancelamentosAgendados, with matching types, and adds
 * a larger HOR_ block with its own id, state and date pairs. INS_ID and HOR_ID are the only
 * non-nullable value types; every other value-type member is nullable, so missing data reads as
 * null.
 */
using System;

namespace ESPORT.DataModel
{
    public class v_ReportingHorarioTurma
    {
        public string ICONE { get; set; }
        /// <summary>
        /// Nullable here, matching v_ReportingCancelamentosAgendados but not the classes that
        /// declare IND_ID as Guid.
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
        /// The birth date and the derived-looking year, month, day and age members are separate
        /// values; nothing in the class recomputes them.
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
        /// Non-nullable, so it cannot signal a missing value with null and starts at default(Guid)
        /// on a new instance.
        /// </summary>
        public Guid INS_ID { get; set; }
        public Guid? INS_CPRID { get; set; }
        public DateTime? INS_INICIO { get; set; }
        public DateTime? INS_FIM { get; set; }
        public string INS_ESTADO { get; set; }
        public DateTime? INS_PAGOATE { get; set; }
        public string PAG_ESTADO { get; set; }
        /// <summary>
        /// Quantity, price, percentage and value members are plain stored values; the class
        /// performs no calculation between them.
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
        /// Three-state flags: null is a distinct third value besides true and false.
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
        /// short? keeps this within -32768..32767.
        /// </summary>
        public short? INS_SDDEMISSAO { get; set; }
        public string INS_RESP_NOME { get; set; }
        public string INS_OPCANCEL_NOME { get; set; }
        public string INS_CANCEL_MOTIVO { get; set; }
        /// <summary>
        /// The SUS_ members are independently nullable; no check ties SUS_INICIO to SUS_TERMINO or
        /// SUS_NPERIODOS to the dates.
        /// </summary>
        public string SUS_PERIODO { get; set; }
        public DateTime? SUS_INICIO { get; set; }
        public DateTime? SUS_TERMINO { get; set; }
        public string SUS_OBS { get; set; }
        public decimal? SUS_VALORSUSP { get; set; }
        public int? SUS_NPERIODOS { get; set; }
        public string INS_OPMODIFIED_NOME { get; set; }
        /// <summary>
        /// HOR_ID is the second non-nullable Guid in this class, so every row must carry some value
        /// for it; a row without one cannot be shown with null and would hold default(Guid).
        /// </summary>
        public Guid HOR_ID { get; set; }
        public string HOR_DESCRICAO { get; set; }
        /// <summary>
        /// HOR_INS_INICIO and HOR_INS_TERMINO form a date pair separate from HOR_INICIO and
        /// HOR_TERMINO below; nothing copies one pair into the other or checks that start precedes
        /// end.
        /// </summary>
        public DateTime? HOR_INS_INICIO { get; set; }
        public DateTime? HOR_INS_TERMINO { get; set; }
        public string HOR_ESTADO { get; set; }
        public string HOR_CENID { get; set; }
        public string HOR_CENDESCRICAO { get; set; }
        public string HOR_CENSIGLA { get; set; }
        public string HOR_PRODESCRICAO { get; set; }
        public string HOR_PROSIGLA { get; set; }
        public string HOR_PROCOR { get; set; }
        public string HOR_PROFESSOR { get; set; }
        /// <summary>
        /// These dates are independent of INS_INICIO, INS_FIM and the HOR_INS_ pair above; no
        /// ordering or overlap rule is enforced.
        /// </summary>
        public DateTime? HOR_INICIO { get; set; }
        public DateTime? HOR_TERMINO { get; set; }
        /// <summary>
        /// HOR_CPRID sits alongside INS_CPRID as a separate nullable Guid; the class does not check
        /// that the two agree.
        /// </summary>
        public Guid? HOR_CPRID { get; set; }
    }
}
