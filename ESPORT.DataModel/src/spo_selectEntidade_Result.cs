/*
 * Carries one row of entity data as a flat set of public, settable properties with no behaviour.
 * Code that produces the row assigns each property, and callers read them back by name. Nothing
 * here validates, links or derives values, so keeping related properties consistent is up to
 * whoever fills the object.
 */
namespace ESPORT.DataModel
{
    using System;

    /// <summary>
    /// spo_selectEntidade_Result
    /// </summary>
    public class spo_selectEntidade_Result
    {
        /// <summary>
        /// Every value-type property in this class is Nullable, so each can be null. Readers must
        /// check HasValue before using Value, which throws InvalidOperationException when empty.
        /// String properties have no initializer and also start as null.
        /// </summary>
        public Nullable<System.Guid> ENT_ID { get; set; }
        public string ENT_PAIS { get; set; }
        public string ENT_NCONT { get; set; }
        public Nullable<System.Guid> ENT_LOGO { get; set; }
        public string ENT_NOME { get; set; }
        public string ENT_SIGLA { get; set; }
        public string ENT_CONTACTO { get; set; }
        public string ENT_TELEFONE { get; set; }
        public string ENT_EXTENSAO { get; set; }
        /// <summary>
        /// ENT_EMAIL and ENT_EMAIL1 are independent properties, as are ENT_TELEFONE, ENT_TELEFONE1
        /// and ENT_TELEFONE2; setting one never fills or clears another.
        /// </summary>
        public string ENT_EMAIL { get; set; }
        public string ENT_EMAIL1 { get; set; }
        public string ENT_TELEFONE1 { get; set; }
        public string ENT_TELEFONE2 { get; set; }
        public string ENT_MORADA1 { get; set; }
        public string ENT_MORADA2 { get; set; }
        public string ENT_CODPOSTAL { get; set; }
        public string ENT_REFSDD { get; set; }
        public string ENT_NIB { get; set; }
        public string ENT_REFMB { get; set; }
        public string ENT_REFULMB { get; set; }
        /// <summary>
        /// ENT_SEGID and SEG_DESCRICAO, like ENT_ESTID and EST_DESCRICAO below, sit side by side
        /// but are not tied together here. Changing the id leaves the description as it was until
        /// both are reassigned.
        /// </summary>
        public Nullable<int> ENT_SEGID { get; set; }
        public Nullable<System.DateTime> ENT_DATASEGID { get; set; }
        public string SEG_DESCRICAO { get; set; }
        public Nullable<int> ENT_ESTID { get; set; }
        public Nullable<System.DateTime> ENT_DATAESTADO { get; set; }
        public string EST_DESCRICAO { get; set; }
        public Nullable<int> ENT_NFUNCIONARIOS { get; set; }
        public Nullable<System.Guid> ENT_INDIDGC { get; set; }
        public Nullable<System.Guid> ENT_INDIDUV { get; set; }
        public Nullable<System.Guid> ENT_REFIND { get; set; }
        public string ENT_CENIDINSC { get; set; }
        public string ENT_CENIDRECEITA { get; set; }
        public Nullable<int> ENT_PRZPAGAMENTO { get; set; }
        public Nullable<decimal> ENT_LIMCREDITO { get; set; }
        public Nullable<long> ENT_FACEBOOKID { get; set; }
        public string ENT_NOTAS { get; set; }
        public string ENT_MSGINTERNA { get; set; }
        public Nullable<bool> ENT_ENTREGUE { get; set; }
        public Nullable<decimal> ENT_ULSALDO { get; set; }
        public Nullable<System.DateTime> ENT_DATAENTREGUE { get; set; }
        public Nullable<System.Guid> ENT_OPENTREGUE { get; set; }
        public Nullable<bool> ENT_BLOQUEADO { get; set; }
        public Nullable<System.Guid> ENT_OPBLOQUEADO { get; set; }
        public Nullable<System.DateTime> ENT_DTBLOQUEADO { get; set; }
        public string ENT_EXTERNALID { get; set; }
        public Nullable<int> ENT_FRMVERSAO { get; set; }
        public Nullable<System.Guid> ENT_OPINSERT { get; set; }
        public Nullable<System.DateTime> ENT_DTINSERT { get; set; }
        public Nullable<System.Guid> ENT_OPMODIFIED { get; set; }
        public Nullable<System.DateTime> ENT_DTMODIFIED { get; set; }
        /// <summary>
        /// SALDO, SALDO_SDD and SALDO_MB are separate decimal values, and none is computed from
        /// another. Decimal keeps their digits exact, without binary rounding.
        /// </summary>
        public Nullable<decimal> SALDO { get; set; }
        public Nullable<decimal> SALDO_SDD { get; set; }
        public Nullable<decimal> SALDO_MB { get; set; }
        /// <summary>
        /// CLIENTE_ANOS and CLIENTE_MESES are two separate ints with no normalisation, so a value
        /// such as 14 months is not carried into the years count by this class.
        /// </summary>
        public Nullable<int> CLIENTE_ANOS { get; set; }
        public Nullable<int> CLIENTE_MESES { get; set; }
        public Nullable<int> MEMBROS_ACT { get; set; }
        public Nullable<int> MEMBROS_ASS { get; set; }
        public Nullable<int> MEMBROS_DES { get; set; }
        public Nullable<int> PROSPECTS_NUM { get; set; }
        /// <summary>
        /// The RATIO_ values are stored, not derived. RATIO_MEMBROS_ACT does not change when
        /// MEMBROS_ACT is reassigned, so both must be set together to stay consistent.
        /// </summary>
        public Nullable<decimal> RATIO_MEMBROS_ACT { get; set; }
        public Nullable<decimal> RATIO_MEMBROS_DES { get; set; }
        public Nullable<decimal> RATIO_PROSPECTS { get; set; }
        public Nullable<int> CONTACTOS_NUM { get; set; }
        public Nullable<decimal> CONTACTOS_MED { get; set; }
        public Nullable<bool> ENT_TEMDOCUMENTOS { get; set; }
        public Nullable<System.Guid> ENT_CLONADODE { get; set; }
        public Nullable<bool> ENT_RECEBEAGENDA { get; set; }
        public Nullable<bool> ENT_EMAILFACTURACAO { get; set; }
    }
}
