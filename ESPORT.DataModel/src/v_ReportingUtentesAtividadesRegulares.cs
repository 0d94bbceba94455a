/*
 * Holds one flat record of IND_-prefixed values plus CEN_ID as public auto-properties, with no
 * constructor, methods or checks, so each property returns exactly what was last assigned and
 * starts at its type's default. Its members, order and types match v_ReportingUtentesAulasDeGrupo
 * one for one. The same IND_ block also opens the three classes that follow, where IND_ID becomes
 * nullable.
 */
namespace ESPORT.DataModel
{
    using System;

    public class v_ReportingUtentesAtividadesRegulares
    {
        /// <summary>
        /// A non-nullable Guid, so IND_ID can never be null here, whereas code reading the later
        /// classes must handle a null IND_ID.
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

        /// <summary>
        /// IND_DTNASC and the year, month and day integers below are separate properties. Nothing
        /// here derives one from another, so a caller that changes one must keep the rest in step
        /// itself.
        /// </summary>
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
        /// CEN_ID is the only member without the IND_ prefix, and it is a string, not a Guid.
        /// </summary>
        public string CEN_ID { get; set; }
    }
}
