/*
 * Holds one flattened row of IND_, INS_, TAX_, SUS_, HOR_ and other fields as plain settable
 * properties with no behaviour. Its members match v_ReportingUtentesEmLivreTransito exactly in
 * name, type and order, so mapping code can copy one to the other field by field. A change made to
 * only one leaves them mismatched. IND_ID is nullable here, while INS_ID cannot be null.
 */
namespace ESPORT.DataModel {
    
    using System;
    
    public class v_ReportingUtentesInscritosEmUtilizacaoLivre
    {
        public string ICONE { get; set; }
        /// <summary>
        /// Code that joins on IND_ID must handle HasValue being false, since IND_ID.Value throws
        /// InvalidOperationException when null.
        /// </summary>
        public Nullable<System.Guid> IND_ID { get; set; }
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
        /// IND_DTNASC and these year, month and day parts are set independently, and the class
        /// never reconciles them.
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
        /// <summary>
        /// IND_ULSALDO is a nullable decimal. Adding it to a total with + gives null whenever it is
        /// null, for example null + 20.00 gives null.
        /// </summary>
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
        /// INS_ID is a plain Guid, the only field in this class that can never be null.
        /// </summary>
        public System.Guid INS_ID { get; set; }
        public Nullable<System.Guid> INS_CPRID { get; set; }
        public Nullable<System.DateTime> INS_INICIO { get; set; }
        public Nullable<System.DateTime> INS_FIM { get; set; }
        public string INS_ESTADO { get; set; }
        /// <summary>
        /// INS_PAGOATE is a separate nullable date. Nothing relates it to INS_INICIO or INS_FIM.
        /// </summary>
        public Nullable<System.DateTime> INS_PAGOATE { get; set; }
        public string PAG_ESTADO { get; set; }
        public Nullable<decimal> INS_QUANT { get; set; }
        public Nullable<decimal> INS_PRECO { get; set; }
        public Nullable<int> INS_IVACOD { get; set; }
        public Nullable<decimal> INS_IVAPERC { get; set; }
        /// <summary>
        /// INS_VALORPERIODO and INS_VALOREMDIVIDA are stored independently, and neither is computed
        /// from INS_QUANT or INS_PRECO. With lifted arithmetic, 2 × 15.00 gives 30.00, but a null
        /// operand gives null.
        /// </summary>
        public Nullable<decimal> INS_VALORPERIODO { get; set; }
        public Nullable<decimal> INS_VALOREMDIVIDA { get; set; }
        public string REN_ESTADO { get; set; }
        public string INS_TAXDESCRICAO { get; set; }
        public Nullable<decimal> INS_TAXPRECO { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string TAX_ENTNOME { get; set; }
        public string TAX_EPOCA { get; set; }
        /// <summary>
        /// These TAX_ flags are nullable bools. Tests need == true or GetValueOrDefault, because
        /// null is a third state.
        /// </summary>
        public Nullable<bool> TAX_TERCEIRO { get; set; }
        public Nullable<bool> TAX_PT { get; set; }
        public Nullable<bool> TAX_STATUS { get; set; }
        public string TAX_TIPO { get; set; }
        public string TAX_UNIDUT { get; set; }
        public Nullable<System.DateTime> TAX_FIM { get; set; }
        public Nullable<System.DateTime> TAX_INICIO { get; set; }
        public string INS_PROMOCAO { get; set; }
        /// <summary>
        /// INS_DESPERC and INS_DESFAMPERC are nullable decimals with no range check, so any value,
        /// including a negative one, is accepted.
        /// </summary>
        public Nullable<decimal> INS_DESPERC { get; set; }
        public string INS_DESDESCRICAO { get; set; }
        public Nullable<decimal> INS_DESFAMPERC { get; set; }
        public string INS_DESFAMDESCRICAO { get; set; }
        public string INS_NIB { get; set; }
        public string INS_REFSDD { get; set; }
        public string INS_OBS { get; set; }
        public string INS_MPDESCRICAO { get; set; }
        public string INS_MPSIGLA { get; set; }
        /// <summary>
        /// INS_SDDEMISSAO is a nullable short, limited to -32768 through 32767 when set.
        /// </summary>
        public Nullable<short> INS_SDDEMISSAO { get; set; }
        public string INS_RESP_NOME { get; set; }
        public string INS_OPCANCEL_NOME { get; set; }
        public string INS_CANCEL_MOTIVO { get; set; }
        public string SUS_PERIODO { get; set; }
        public Nullable<System.DateTime> SUS_INICIO { get; set; }
        public Nullable<System.DateTime> SUS_TERMINO { get; set; }
        public string SUS_OBS { get; set; }
        /// <summary>
        /// SUS_VALORSUSP and SUS_NPERIODOS are stored values. Nothing ties them to SUS_INICIO,
        /// SUS_TERMINO or SUS_PERIODO.
        /// </summary>
        public Nullable<decimal> SUS_VALORSUSP { get; set; }
        public Nullable<int> SUS_NPERIODOS { get; set; }
        public string INS_OPMODIFIED_NOME { get; set; }
        public string HOR_CENID { get; set; }
        public string HOR_CENDESCRICAO { get; set; }
        public string HOR_CENSIGLA { get; set; }
        public string HOR_PRODESCRICAO { get; set; }
        public string HOR_PROSIGLA { get; set; }
        public string HOR_PROCOR { get; set; }
        public string HOR_PROFESSOR { get; set; }
        public Nullable<System.Guid> PRO_ID { get; set; }
    }
}
