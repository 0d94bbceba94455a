/*
 * Holds one flat report row: the shared IND_ block with ICONE, IND_INSCRITO and three center
 * members. It has no behaviour. IND_ID is the only non-nullable value type, and every other
 * value-type member is nullable.
 */
using System;

namespace ESPORT.DataModel
{
    public class v_ReportingUtentesAniversariantes
    {
        public string ICONE { get; set; }
        /// <summary>
        /// Non-nullable, so a new instance holds default(Guid) until it is assigned.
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
        /// IND_DTNASC and the separate year, month, day and age members are all set independently;
        /// the class does not derive the month or day from the date, so any filter on them relies
        /// on the filling code.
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
        /// IND_INSCRITO is a string, not a bool, so any test on it must compare text and allow for
        /// null.
        /// </summary>
        public string IND_INSCRITO { get; set; }
        /// <summary>
        /// CENID, CENDESCRICAO and CENSIGLA have no underscore, unlike CEN_ID in
        /// v_ReportingInscricao and HOR_CENID elsewhere, so code that matches these properties by
        /// name must use this exact spelling.
        /// </summary>
        public string CENID { get; set; }
        public string CENDESCRICAO { get; set; }
        public string CENSIGLA { get; set; }
    }
}
