/*
 * Declares a settable record holding one row in 88 uppercase properties, most prefixed IND_, the
 * rest unprefixed or prefixed ENT_, SEG_, EST_ or DOR_. Every member is nullable and the class has
 * no constructor or logic, so an unassigned instance reads as all nulls. Nothing here checks that
 * related values agree with each other.
 */
namespace ESPORT.DataModel
{
    using System;

    public class spo_selectIndividuo_Result
    {
        public Guid? IND_ID { get; set; }
        public string IND_PAIS { get; set; }
        public string IND_NCONT { get; set; }
        public Guid? IND_FOTO { get; set; }
        public string IND_NOME { get; set; }
        public string IND_NOMECARTAO { get; set; }
        public string NCARTAO { get; set; }
        /// <summary>
        /// IND_FACEBOOKID is a long?, the only 64-bit integer here, so it holds values beyond the
        /// int range.
        /// </summary>
        public long? IND_FACEBOOKID { get; set; }
        public string IND_EMAIL { get; set; }
        public string IND_EMAIL1 { get; set; }
        public string IND_TELEMOVEL1 { get; set; }
        public string IND_TELEMOVEL2 { get; set; }
        public string IND_MORADA1 { get; set; }
        public string IND_MORADA2 { get; set; }
        public string IND_CODPOSTAL { get; set; }
        /// <summary>
        /// IND_DTNASC sits beside IDADE, ANOS and MES, but nothing in this class derives those
        /// numbers from it, so whatever fills the object must set each one and they can disagree.
        /// </summary>
        public DateTime? IND_DTNASC { get; set; }
        public int? IDADE { get; set; }
        public int? ANOS { get; set; }
        public int? MES { get; set; }
        public string IND_SEXO { get; set; }
        public string GENERO { get; set; }
        public string IND_PROFISSAO { get; set; }
        public Guid? IND_ENTID { get; set; }
        public string ENT_NOME { get; set; }
        public string IND_ENTIDADE { get; set; }
        public string IND_REFSDD { get; set; }
        public string IND_NIB { get; set; }
        public string IND_REFMB { get; set; }
        public string IND_REFULMB { get; set; }
        public int? IND_SEGID { get; set; }
        public DateTime? IND_DATASEGID { get; set; }
        public string SEG_DESCRICAO { get; set; }
        public int? IND_ESTADO { get; set; }
        public DateTime? IND_DATAESTADO { get; set; }
        public string EST_DESCRICAO { get; set; }
        public string IND_DISC { get; set; }
        public int? DOR_ID { get; set; }
        public string DOR_DOR { get; set; }
        public string DOR_OBJECTIVO { get; set; }
        public int? IND_PONTOS { get; set; }
        /// <summary>
        /// The decimal? members keep exact base-10 fractions, so a value such as 0.10 is stored
        /// without binary rounding; IND_ULSALDO, SALDO, SALDO_SDD and SALDO_MB are separate, with
        /// no total computed between them.
        /// </summary>
        public decimal? IND_ULSALDO { get; set; }
        public DateTime? IND_ULTVISITA { get; set; }
        public Guid? IND_REFIND { get; set; }
        public Guid? IND_INDIDGC { get; set; }
        public Guid? IND_INDIDPT { get; set; }
        public Guid? IND_INDIDUV { get; set; }
        public bool? IND_TERMORESP { get; set; }
        public DateTime? IND_TERMORESPVALIDADE { get; set; }
        public string IND_CENIDINSC { get; set; }
        public string IND_CENIDRECEITA { get; set; }
        public int? IND_SOCION { get; set; }
        public string IND_SOCIOL { get; set; }
        public string IND_NOTAS { get; set; }
        public string IND_MSGINTERNA { get; set; }
        public bool? IND_ENTREGUE { get; set; }
        public DateTime? IND_DATAENTREGUE { get; set; }
        public Guid? IND_OPENTREGUE { get; set; }
        /// <summary>
        /// IND_BLOQUEADO, IND_OPBLOQUEADO and IND_DTBLOQUEADO are independent, and setting the flag
        /// does not fill the Guid or the date, so either may be null while the flag is true.
        /// </summary>
        public bool? IND_BLOQUEADO { get; set; }
        public Guid? IND_OPBLOQUEADO { get; set; }
        public DateTime? IND_DTBLOQUEADO { get; set; }
        public DateTime? IND_DTPROXCONTACTO { get; set; }
        public Guid? IND_INDIDPROXCONTACTO { get; set; }
        public int? IND_FRMVERSAO { get; set; }
        public int? IND_ANONIMO { get; set; }
        public Guid? IND_OPINSERT { get; set; }
        public DateTime? IND_DTINSERT { get; set; }
        public Guid? IND_OPMODIFIED { get; set; }
        public DateTime? IND_DTMODIFIED { get; set; }
        public bool? IND_EMAILFACTURACAO { get; set; }
        public int? TEMPO_ANOS { get; set; }
        public int? TEMPO_MESES { get; set; }
        /// <summary>
        /// SUSPENSAO_INI and SUSPENSAO_FIM are unrelated properties here, and nothing enforces that
        /// the first is not after the second or that both are set together.
        /// </summary>
        public DateTime? SUSPENSAO_INI { get; set; }
        public DateTime? SUSPENSAO_FIM { get; set; }
        public decimal? SALDO { get; set; }
        public decimal? SALDO_SDD { get; set; }
        public decimal? SALDO_MB { get; set; }
        public int? N_VISITAS { get; set; }
        /// <summary>
        /// N_VISITAS and N_CONTACTOS are int?, while M_VISITAS and M_CONTACTOS are decimal?, so the
        /// M_ values can carry fractions such as 2.5 that the N_ counts cannot.
        /// </summary>
        public decimal? M_VISITAS { get; set; }
        public int? N_CONTACTOS { get; set; }
        public decimal? M_CONTACTOS { get; set; }
        public bool? FEZ_AVALIACAO { get; set; }
        public DateTime? ULT_AVALIACAO { get; set; }
        public DateTime? PRO_AVALIACAO { get; set; }
        public string IDENTIFICADOR { get; set; }
        public bool? IND_TEMDOCUMENTOS { get; set; }
        public Guid? IND_CLONADODE { get; set; }
        public string IND_EXTERNALID { get; set; }
        public bool? IND_NAOPESQUISAVEL { get; set; }
    }
}
