/*
 * Entity for an SDD emission row: scalar columns for its dates, record counts, status flags,
 * direction and file type, one spoSDDPeriodos reference, and nine collection navigations, seven of
 * spoSDDReferencias and two of spoSDDReferenciasPeriodos. Entity Framework fills the collections
 * when related rows are loaded; the constructor gives each an empty HashSet so a new instance can
 * take added rows at once.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoSDDEmissoes
    {
        /// <summary>
        /// Without these initialisers, adding a related row to a freshly created emission would
        /// throw a NullReferenceException.
        /// </summary>
        public spoSDDEmissoes()
        {
            // The seven spoSDDReferencias sets are distinct navigation properties of one type;
            // each maps its own relationship, so rows added to one do not appear in another.
            this.spoSDDReferencias = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias1 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias2 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias3 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias4 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias5 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferencias6 = new HashSet<spoSDDReferencias>();
            this.spoSDDReferenciasPeriodos = new HashSet<spoSDDReferenciasPeriodos>();
            this.spoSDDReferenciasPeriodos1 = new HashSet<spoSDDReferenciasPeriodos>();
        }
    
        public int sdd_id { get; set; }
        public Nullable<bool> sdd_concluida { get; set; }
        public Nullable<System.DateTime> sdd_data { get; set; }
        public Nullable<System.DateTime> sdd_datadividas { get; set; }
        public Nullable<System.DateTime> sdd_dataproc { get; set; }
        public Nullable<bool> sdd_devolver { get; set; }
        public Nullable<System.DateTime> sdd_dtinsert { get; set; }
        public string sdd_nemissao { get; set; }
        /// <summary>
        /// The three counts are nullable, so totals computed from them need a null default such as
        /// ?? 0.
        /// </summary>
        public Nullable<int> sdd_nregistos { get; set; }
        public Nullable<int> sdd_nregistoscancelados { get; set; }
        public Nullable<int> sdd_nregistoserro { get; set; }
        public string sdd_sentido { get; set; }
        public Nullable<bool> sdd_status { get; set; }
        public string sdd_tipoficheiro { get; set; }
    
        /// <summary>
        /// Single reference, unlike the collections below, so it is not initialised in the
        /// constructor.
        /// </summary>
        public virtual spoSDDPeriodos spoSDDPeriodos { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias1 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias2 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias3 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias4 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias5 { get; set; }
        public virtual ICollection<spoSDDReferencias> spoSDDReferencias6 { get; set; }
        public virtual ICollection<spoSDDReferenciasPeriodos> spoSDDReferenciasPeriodos { get; set; }
        public virtual ICollection<spoSDDReferenciasPeriodos> spoSDDReferenciasPeriodos1 { get; set; }
    }
}
