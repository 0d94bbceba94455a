/*
 * Entity for a justification row: a period, an enrolment id, the amount to charge and the debt,
 * with company, enrolment and VAT references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDEmissoesJustificacoes
    {
        public int sej_id { get; set; }
        public Nullable<System.DateTime> sej_dtinicioperiodo { get; set; }
        public Nullable<System.DateTime> sej_dtterminoperiodo { get; set; }
        public Nullable<System.Guid> sej_insid { get; set; }
        /// <summary>
        /// Non-nullable, unlike sej_valordivida, so a new row holds 0 here until it is set.
        /// </summary>
        public decimal sej_valorcobrar { get; set; }
        public Nullable<decimal> sej_valordivida { get; set; }
    
        public virtual empresa empresa { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoiva spoiva { get; set; }
    }
}
