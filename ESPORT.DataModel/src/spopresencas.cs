/*
 * A record without a single id property, holding a date, a Guid, three optional Guid keys,
 * optional counts and five virtual references.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopresencas
    {
        /// <summary>
        /// pres_data and pres_hodid are non-nullable, so an unassigned instance holds their default
        /// values rather than null.
        /// </summary>
        public System.DateTime pres_data { get; set; }
        public System.Guid pres_hodid { get; set; }
        public Nullable<System.Guid> pres_profid1 { get; set; }
        public Nullable<System.Guid> pres_profid2 { get; set; }
        public Nullable<System.Guid> pres_profid3 { get; set; }
        public Nullable<int> pres_totalpresencas { get; set; }
        public Nullable<int> pres_totalreservas { get; set; }
        public Nullable<System.Guid> pres_cprid { get; set; }
        public Nullable<int> pres_ninscritos { get; set; }
    
        public virtual spocenproj spocenproj { get; set; }
        public virtual spohorarios_detalhe spohorarios_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual spoindividuos spoindividuos2 { get; set; }
    }
}
