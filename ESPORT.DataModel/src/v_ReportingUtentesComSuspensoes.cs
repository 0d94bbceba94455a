/*
 * Gathers one record of ICONE, IND_, INS_, TAX_, SUS_, PAG_, REN_ and HOR_ values as public
 * auto-properties with no logic, so each value is exactly what the filling code assigned. Up to
 * INS_OPMODIFIED_NOME its members equal those of v_ReportingUtentesComQuinzenas_Semanas. After
 * that it carries a larger HOR_ block with its own ID, dates, state and HOR_CPRID. INS_ID is the
 * only non-nullable member, so every other read needs a null-aware path.
 */
namespace ESPORT.DataModel
{
    using System;

    public class v_ReportingUtentesComSuspensoes
    {
        public string ICONE { get; set; }

        /// <summary>
        /// Nullable, as in the ComQuinzenas and ComServicosPT classes, so code that keys a
        /// Dictionary on IND_ID must exclude null first.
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
        /// Non-nullable, so it always holds a Guid, while HOR_ID further down is nullable and may
        /// be absent for the same record.
        /// </summary>
        public System.Guid INS_ID { get; set; }

        public Nullable<System.Guid> INS_CPRID { get; set; }

        public Nullable<System.DateTime> INS_INICIO { get; set; }

        public Nullable<System.DateTime> INS_FIM { get; set; }

        public string INS_ESTADO { get; set; }

        public Nullable<System.DateTime> INS_PAGOATE { get; set; }

        public string PAG_ESTADO { get; set; }

        public Nullable<decimal> INS_QUANT { get; set; }

        public Nullable<decimal> INS_PRECO { get; set; }

        public Nullable<int> INS_IVACOD { get; set; }

        public Nullable<decimal> INS_IVAPERC { get; set; }

        /// <summary>
        /// INS_VALORPERIODO, INS_VALOREMDIVIDA and SUS_VALORSUSP below are stored decimals, and
        /// none is derived from another in this class.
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
        /// The three TAX_ flags are Nullable&lt;bool&gt;, so each has three states, and null must
        /// be handled apart from false.
        /// </summary>
        public Nullable<bool> TAX_TERCEIRO { get; set; }

        public Nullable<bool> TAX_PT { get; set; }

        public Nullable<bool> TAX_STATUS { get; set; }

        public string TAX_TIPO { get; set; }

        public string TAX_UNIDUT { get; set; }

        public Nullable<System.DateTime> TAX_FIM { get; set; }

        public Nullable<System.DateTime> TAX_INICIO { get; set; }

        public string INS_PROMOCAO { get; set; }

        public Nullable<decimal> INS_DESPERC { get; set; }

        public string INS_DESDESCRICAO { get; set; }

        public Nullable<decimal> INS_DESFAMPERC { get; set; }

        public string INS_DESFAMDESCRICAO { get; set; }

        public string INS_NIB { get; set; }

        public string INS_REFSDD { get; set; }

        public string INS_OBS { get; set; }

        public string INS_MPDESCRICAO { get; set; }

        public string INS_MPSIGLA { get; set; }

        public Nullable<short> INS_SDDEMISSAO { get; set; }

        public string INS_RESP_NOME { get; set; }

        public string INS_OPCANCEL_NOME { get; set; }

        public string INS_CANCEL_MOTIVO { get; set; }

        /// <summary>
        /// SUS_PERIODO is a string, while SUS_INICIO, SUS_TERMINO and SUS_NPERIODOS are typed
        /// separately. Nothing here checks that they agree.
        /// </summary>
        public string SUS_PERIODO { get; set; }

        public Nullable<System.DateTime> SUS_INICIO { get; set; }

        public Nullable<System.DateTime> SUS_TERMINO { get; set; }

        public string SUS_OBS { get; set; }

        public Nullable<decimal> SUS_VALORSUSP { get; set; }

        public Nullable<int> SUS_NPERIODOS { get; set; }

        public string INS_OPMODIFIED_NOME { get; set; }

        /// <summary>
        /// From here on the HOR_ block differs from the other classes: HOR_ID, HOR_DESCRICAO, two
        /// HOR_INS_ dates and HOR_ESTADO come before the shared HOR_CENID to HOR_PROFESSOR strings.
        /// </summary>
        public Nullable<System.Guid> HOR_ID { get; set; }

        public string HOR_DESCRICAO { get; set; }

        /// <summary>
        /// HOR_INS_INICIO and HOR_INS_TERMINO are separate from INS_INICIO and INS_FIM, and this
        /// class copies no value between the two pairs.
        /// </summary>
        public Nullable<System.DateTime> HOR_INS_INICIO { get; set; }

        public Nullable<System.DateTime> HOR_INS_TERMINO { get; set; }

        /// <summary>
        /// HOR_ESTADO is a string, like INS_ESTADO and IND_ESTADO, so state tests are text
        /// comparisons.
        /// </summary>
        public string HOR_ESTADO { get; set; }

        public string HOR_CENID { get; set; }

        public string HOR_CENDESCRICAO { get; set; }

        public string HOR_CENSIGLA { get; set; }

        public string HOR_PRODESCRICAO { get; set; }

        public string HOR_PROSIGLA { get; set; }

        public string HOR_PROCOR { get; set; }

        public string HOR_PROFESSOR { get; set; }

        /// <summary>
        /// HOR_INICIO and HOR_TERMINO form a third nullable date pair. Again, no ordering or
        /// relation to the other pairs is enforced.
        /// </summary>
        public Nullable<System.DateTime> HOR_INICIO { get; set; }

        public Nullable<System.DateTime> HOR_TERMINO { get; set; }

        /// <summary>
        /// HOR_CPRID and INS_CPRID are both nullable Guids held independently, and nothing requires
        /// them to match.
        /// </summary>
        public Nullable<System.Guid> HOR_CPRID { get; set; }
    }
}
