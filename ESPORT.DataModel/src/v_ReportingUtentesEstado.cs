/*
 * Holds one row of person fields that match v_ReportingUtentesDevedores member for member up to
 * IND_DTINSERT, followed by UST_ fields. All of them are plain settable properties with no logic.
 * IND_ID is the only non-nullable value, and every other field may be null. Nothing here keeps
 * related values consistent, such as UST_INICIO, UST_TERMINO and the UST_TEMPO_ counts.
 */
namespace ESPORT.DataModel {
    
    using System;
    
    public class v_ReportingUtentesEstado
    {
        /// <summary>
        /// IND_ID cannot be null here, while every UST_ field can, so a row may carry a person with
        /// no UST_ data set.
        /// </summary>
        public System.Guid IND_ID { get; set; }
        public string IND_NIF { get; set; }
        public Nullable<System.Guid> IND_FOTO { get; set; }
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
        public Nullable<System.DateTime> IND_DTNASC { get; set; }
        public Nullable<int> IND_ANO_NASCIMENTO { get; set; }
        public Nullable<int> IND_MES_NASCIMENTO { get; set; }
        public Nullable<int> IND_DIA_NASCIMENTO { get; set; }
        public Nullable<int> IND_IDADE_ANOS { get; set; }
        public Nullable<int> IND_IDADE_MESES { get; set; }
        public string IND_SEXO { get; set; }
        public string IND_ESTCIVIL { get; set; }
        public string IND_DOCTIPO { get; set; }
        public string IND_DOCNUM { get; set; }
        public string IND_PROFISSAO { get; set; }
        public string IND_ESTADO { get; set; }
        public string IND_SEGID { get; set; }
        public Nullable<int> IND_PONTOS { get; set; }
        public Nullable<decimal> IND_ULSALDO { get; set; }
        public Nullable<System.DateTime> IND_ULTVISITA { get; set; }
        public string IND_NOTAS { get; set; }
        public string IND_MSGINTERNA { get; set; }
        public string IND_BLOQUEADO { get; set; }
        public Nullable<System.DateTime> IND_DTBLOQUEADO { get; set; }
        public string IND_OPBLOQUEADO { get; set; }
        public string IND_TERMORESP { get; set; }
        public Nullable<System.DateTime> IND_TERMORESPVALIDADE { get; set; }
        public Nullable<int> IND_TEMPO_ANOS { get; set; }
        public Nullable<int> IND_TEMPO_MESES { get; set; }
        public Nullable<System.DateTime> IND_DTINSERT { get; set; }
        /// <summary>
        /// UST_ESTID and UST_ESTIDANTERIOR are both nullable ints. Either may be null
        /// independently, and nothing requires them to differ.
        /// </summary>
        public Nullable<int> UST_ESTID { get; set; }
        public Nullable<int> UST_ESTIDANTERIOR { get; set; }
        /// <summary>
        /// UST_CENID is a string, like CEN_ID in v_ReportingUtentesDevedores, so matching the two
        /// is a string comparison that depends on exact text and case.
        /// </summary>
        public string UST_CENID { get; set; }
        /// <summary>
        /// Nothing checks that UST_TERMINO comes after UST_INICIO. A &lt; or &gt; test against a
        /// null DateTime? yields false.
        /// </summary>
        public Nullable<System.DateTime> UST_INICIO { get; set; }
        public Nullable<System.DateTime> UST_TERMINO { get; set; }
        /// <summary>
        /// These counts are stored values, not computed from the dates above. They stay as set even
        /// if UST_INICIO or UST_TERMINO change.
        /// </summary>
        public Nullable<int> UST_TEMPO_ANOS { get; set; }
        public Nullable<int> UST_TEMPO_MESES { get; set; }
    }
}
