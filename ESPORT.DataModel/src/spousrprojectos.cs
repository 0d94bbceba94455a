/*
 * Data class for one row with an int key, two non-nullable Guids, nullable flags and values, and
 * strings, plus one reference to a spocenproj object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spousrprojectos
    {
        public int upr_id { get; set; }
        public string upr_aulahora { get; set; }
        /// <summary>
        /// upr_cprid and upr_indid are non-nullable Guids, so they always hold a value, while
        /// upr_opmodified may be null.
        /// </summary>
        public System.Guid upr_cprid { get; set; }
        public Nullable<System.DateTime> upr_dtmodified { get; set; }
        public Nullable<bool> upr_indicadores { get; set; }
        public System.Guid upr_indid { get; set; }
        /// <summary>
        /// Nullable short, so a missing value must be told apart from 0 by the caller.
        /// </summary>
        public Nullable<short> upr_nivelrem { get; set; }
        public Nullable<System.Guid> upr_opmodified { get; set; }
        public string upr_perfil { get; set; }
    
        public virtual spocenproj spocenproj { get; set; }
    }
}
