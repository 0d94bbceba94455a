/*
 * Holds one card-type record of scalar values: strings, nullable dates, Guids and ints, and a
 * nullable bool. It also has a single spoindividuos reference and two collections, spomovaco and
 * spomovime. Every value-type property except car_id is Nullable, so null stays distinct from zero
 * or false.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spocartoes
    {
        /// <summary>
        /// Both collections start as empty HashSets. Without this, they would be null and the first
        /// Add would throw a NullReferenceException.
        /// </summary>
        public spocartoes()
        {
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
        }
    
        public int car_id { get; set; }
        public string car_acompanhante { get; set; }
        public string car_chave { get; set; }
        public string car_codbarras { get; set; }
        public Nullable<System.DateTime> car_dtinicio { get; set; }
        public Nullable<System.DateTime> car_dtinsert { get; set; }
        public Nullable<System.DateTime> car_dtmodified { get; set; }
        public Nullable<System.DateTime> car_dttermino { get; set; }
        /// <summary>
        /// car_indid is a plain nullable Guid. The auto-properties keep no link between it and the
        /// spoindividuos reference, so each one is set separately.
        /// </summary>
        public Nullable<System.Guid> car_indid { get; set; }
        public Nullable<int> car_numero { get; set; }
        public Nullable<System.Guid> car_opinsert { get; set; }
        public Nullable<System.Guid> car_opmodified { get; set; }
        /// <summary>
        /// Being a nullable bool, car_status has three states: true, false and null. A check like
        /// car_status == true treats null the same as false.
        /// </summary>
        public Nullable<bool> car_status { get; set; }
        public string car_tipo { get; set; }
        public Nullable<int> car_visnum { get; set; }
        public string car_visstr { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
    }
}
