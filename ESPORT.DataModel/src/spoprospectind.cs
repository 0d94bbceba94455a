/*
 * Data class for one row keyed by a Guid, made mostly of nullable values and free strings, with
 * one reference to a spocenproj object and two collections. The constructor starts both
 * collections empty so they can be filled without null checks. Insert and modify DateTimes sit
 * beside nullable Guid fields with matching suffixes.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoprospectind
    {
        /// <summary>
        /// Gives each collection its own new empty HashSet; a HashSet ignores an add of an item it
        /// already holds.
        /// </summary>
        public spoprospectind()
        {
            this.spocontactos = new HashSet<spocontactos>();
            this.spoindividuosconsentimentos = new HashSet<spoindividuosconsentimentos>();
        }
    
        public System.Guid prp_id { get; set; }
        /// <summary>
        /// prp_anonimo is a nullable int, not a bool, so it can hold values other than 0 and 1 as
        /// well as null.
        /// </summary>
        public Nullable<int> prp_anonimo { get; set; }
        public string prp_disc { get; set; }
        public Nullable<int> prp_dorid { get; set; }
        public Nullable<System.DateTime> prp_dtinsert { get; set; }
        public Nullable<System.DateTime> prp_dtmodified { get; set; }
        public Nullable<System.DateTime> prp_dtnasc { get; set; }
        /// <summary>
        /// Two separate email strings, neither checked for format or emptiness here.
        /// </summary>
        public string prp_email { get; set; }
        public string prp_email1 { get; set; }
        public string prp_explicacao { get; set; }
        public string prp_facebookid { get; set; }
        public string prp_grp { get; set; }
        public string prp_ncont { get; set; }
        public string prp_nome { get; set; }
        public string prp_opcao { get; set; }
        /// <summary>
        /// Nullable Guids, so a row can carry dates without these values or these values without
        /// dates; this class does not keep them in step.
        /// </summary>
        public Nullable<System.Guid> prp_opinsert { get; set; }
        public Nullable<System.Guid> prp_opmodified { get; set; }
        /// <summary>
        /// prp_ordem is one of the few non-nullable fields, so it reads as 0 when never set.
        /// </summary>
        public int prp_ordem { get; set; }
        public string prp_pais { get; set; }
        public Nullable<int> prp_perid { get; set; }
        public string prp_refindind { get; set; }
        public string prp_sexo { get; set; }
        public string prp_telemovel1 { get; set; }
        public string prp_telemovel2 { get; set; }
    
        public virtual spocenproj spocenproj { get; set; }
        public virtual ICollection<spocontactos> spocontactos { get; set; }
        public virtual ICollection<spoindividuosconsentimentos> spoindividuosconsentimentos { get; set; }
    }
}
