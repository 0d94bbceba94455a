/*
 * Holds one tax line: a Guid diva_id, strings, nullable ints and three nullable decimals, with a
 * spoiva reference that starts null. diva_valoriva is stored, not computed from diva_incidencia
 * and diva_perciva, so it keeps its old value if those two change. diva_ivacod is a nullable int
 * kept apart from the spoiva reference.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_iva
    {
        public System.Guid diva_id { get; set; }
        public string diva_centro { get; set; }
        public string diva_codregiao { get; set; }
        public string diva_codtaxa { get; set; }
        public string diva_codtd { get; set; }
        public Nullable<int> diva_empid { get; set; }
        public Nullable<decimal> diva_incidencia { get; set; }
        public Nullable<int> diva_ivacod { get; set; }
        public Nullable<int> diva_numero { get; set; }
        public Nullable<decimal> diva_perciva { get; set; }
        public Nullable<decimal> diva_valoriva { get; set; }
    
        public virtual spoiva spoiva { get; set; }
    }
}
