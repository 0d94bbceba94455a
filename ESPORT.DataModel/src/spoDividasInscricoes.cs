/*
 * Holds one row of per-period amounts as plain properties with no behaviour of its own; it links
 * to five related entities through virtual reference properties, and the class does nothing to
 * keep them in step with the matching id properties.
 */
using System;

namespace ESPORT.DataModel
{
    public class spoDividasInscricoes
    {
        public System.Guid din_id { get; set; }
        public Nullable<bool> din_status { get; set; }
        public Nullable<System.Guid> din_insid { get; set; }
        public Nullable<System.Guid> din_taxid { get; set; }
        public Nullable<System.Guid> din_cprid { get; set; }
        public Nullable<System.Guid> din_indid { get; set; }
        public Nullable<System.Guid> din_entid { get; set; }
        public string din_anomes { get; set; }
        public string din_anomesdivida { get; set; }
        /// <summary>
        /// Unlike the other dates here this one is not nullable, so an object that never had it set
        /// carries DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime din_dataCalculo { get; set; }
        public Nullable<decimal> din_valorPeriodo { get; set; }
    
        public virtual spocenproj spocenproj { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
