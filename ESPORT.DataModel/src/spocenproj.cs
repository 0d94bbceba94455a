/*
 * Holds one record that links a spocentros and a spoprojectos: a Guid cpr_id plus many nullable
 * scalars in numbered groups. It also has eleven collections of related records, which the
 * constructor pre-fills. Each scalar and reference is a plain auto-property, so none is derived
 * from another. Every value type except cpr_id is Nullable, so readers must handle null on each.
 * The references to spocentros and spoprojectos start null, and the auto-properties do not keep
 * them in step with cpr_cenid or cpr_proid.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocenproj
    {
        /// <summary>
        /// All eleven collections get empty HashSets, so a fresh instance can be enumerated or
        /// added to without null checks. Unless another part of this partial class overrides
        /// Equals, HashSet compares by reference. Two distinct objects for the same row therefore
        /// both stay in the set.
        /// </summary>
        public spocenproj()
        {
            this.olicenproj = new HashSet<olicenproj>();
            this.spoDividasInscricoes = new HashSet<spoDividasInscricoes>();
            this.spoespera = new HashSet<spoespera>();
            this.spohorarios_master = new HashSet<spohorarios_master>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
            this.spopresencas = new HashSet<spopresencas>();
            this.spotaxas = new HashSet<spotaxas>();
            this.spousrprojectos = new HashSet<spousrprojectos>();
        }
    
        /// <summary>
        /// cpr_id is the only value-type property that is not Nullable, so a new instance holds the
        /// default Guid until one is assigned.
        /// </summary>
        public System.Guid cpr_id { get; set; }
        /// <summary>
        /// cpr_cenid is a string, the same type as spocentros.cen_id, and cpr_proid below is a
        /// nullable Guid. Setting either one does not change the spocentros or spoprojectos
        /// reference.
        /// </summary>
        public string cpr_cenid { get; set; }
        /// <summary>
        /// Two groups share one layout: a nullable bool, four numbered pairs of a nullable short
        /// and a nullable decimal ending in p, then a string ending in forma. Each part is
        /// independent. For example, cpr_cfgpropfimdia2 can hold 5 while cpr_cfgpropfimdia2p is
        /// null, so each must be checked for null.
        /// </summary>
        public Nullable<bool> cpr_cfgpropfim { get; set; }
        public Nullable<short> cpr_cfgpropfimdia1 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia1p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia2 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia2p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia3 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia3p { get; set; }
        public Nullable<short> cpr_cfgpropfimdia4 { get; set; }
        public Nullable<decimal> cpr_cfgpropfimdia4p { get; set; }
        public string cpr_cfgpropfimforma { get; set; }
        public Nullable<bool> cpr_cfgpropinicio { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia1 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia1p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia2 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia2p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia3 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia3p { get; set; }
        public Nullable<short> cpr_cfgpropiniciodia4 { get; set; }
        public Nullable<decimal> cpr_cfgpropiniciodia4p { get; set; }
        public string cpr_cfgpropinicioforma { get; set; }
        /// <summary>
        /// Three numbered pairs, each a nullable short and a nullable decimal ending in p. That is
        /// one pair fewer than the groups above, so a loop over four pairs does not fit here.
        /// </summary>
        public Nullable<short> cpr_descppnper1 { get; set; }
        public Nullable<decimal> cpr_descppnper1p { get; set; }
        public Nullable<short> cpr_descppnper2 { get; set; }
        public Nullable<decimal> cpr_descppnper2p { get; set; }
        public Nullable<short> cpr_descppnper3 { get; set; }
        public Nullable<decimal> cpr_descppnper3p { get; set; }
        public Nullable<int> cpr_estado { get; set; }
        /// <summary>
        /// cpr_inicio and cpr_termino are independent nullable DateTimes. The class keeps no order
        /// between them, and either one may be null.
        /// </summary>
        public Nullable<System.DateTime> cpr_inicio { get; set; }
        public Nullable<int> cpr_ordem { get; set; }
        public Nullable<System.Guid> cpr_proid { get; set; }
        public Nullable<bool> cpr_status { get; set; }
        public Nullable<System.DateTime> cpr_termino { get; set; }
    
        /// <summary>
        /// The single references to spocentros and spoprojectos are virtual, so a subclass may
        /// override their accessors. As declared here, they are plain storage that starts null.
        /// </summary>
        public virtual ICollection<olicenproj> olicenproj { get; set; }
        public virtual ICollection<spoDividasInscricoes> spoDividasInscricoes { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual ICollection<spoespera> spoespera { get; set; }
        public virtual ICollection<spohorarios_master> spohorarios_master { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<spopresencas> spopresencas { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
        public virtual ICollection<spousrprojectos> spousrprojectos { get; set; }
    }
}
