/*
 * Carries one payment row with a Guid key, string codes, nullable dates and numbers, and a
 * nullable decimal mpag_valor. It also has a single reference to a related spomeiospagamento
 * object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_mpag
    {
        public System.Guid mpag_id { get; set; }
        public string mpag_centro { get; set; }
        public string mpag_codtd { get; set; }
        public Nullable<System.DateTime> mpag_data { get; set; }
        public Nullable<System.DateTime> mpag_dtinsert { get; set; }
        public Nullable<System.DateTime> mpag_dtmodified { get; set; }
        public Nullable<int> mpag_empid { get; set; }
        public string mpag_entidade { get; set; }
        public Nullable<int> mpag_mpid { get; set; }
        public string mpag_mpnumero { get; set; }
        public Nullable<int> mpag_numero { get; set; }
        public string mpag_sigla { get; set; }
        /// <summary>
        /// mpag_valor is nullable, so a sum over rows must decide how to treat null; with C# lifted
        /// operators, 5m + null gives null.
        /// </summary>
        public Nullable<decimal> mpag_valor { get; set; }
    
        /// <summary>
        /// Kept separately from mpag_mpid: setting this reference does not change mpag_mpid, and
        /// setting mpag_mpid does not change this reference.
        /// </summary>
        public virtual spomeiospagamento spomeiospagamento { get; set; }
    }
}
