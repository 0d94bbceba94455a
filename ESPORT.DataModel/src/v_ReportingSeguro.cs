/*
 * Holds one flat report row: the shared IND_ block, INS_ID, SEGURO_ text and dates, and CEN_
 * members. It has no behaviour. IND_ID and INS_ID are non-nullable Guids; the date and numeric
 * members are nullable.
 */
using System;

namespace ESPORT.DataModel
{
    public class v_ReportingSeguro
    {
        /// <summary>
        /// Non-nullable, as in v_ReportingInscricao, so a new instance holds default(Guid) until it
        /// is set.
        /// </summary>
        public Guid IND_ID { get; set; }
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
        /// The birth date and the year, month, day and age members are independent values that the
        /// class never recomputes.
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
        /// Non-nullable, so every row carries some INS_ID value rather than null.
        /// </summary>
        public Guid INS_ID { get; set; }
        /// <summary>
        /// SEGURO_TEM is a string, not a bool, so its content and nullability depend entirely on
        /// the filling code.
        /// </summary>
        public string SEGURO_TEM { get; set; }
        public string SEGURO_DESCRICAO { get; set; }
        /// <summary>
        /// SEGURO_INICIO and SEGURO_TERMINO are unchecked, and either may be null without the
        /// other.
        /// </summary>
        public DateTime? SEGURO_INICIO { get; set; }
        public DateTime? SEGURO_TERMINO { get; set; }
        /// <summary>
        /// CEN_ID is a string id, with the same name and type as in v_ReportingInscricao.
        /// </summary>
        public string CEN_ID { get; set; }
        public string CEN_DESCRICAO { get; set; }
    }
}
