/*
 * Data class for one row with an int key, several strings, nullable ints and a DateTime, plus one
 * reference to a sporelatorios_config object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporelatorios_config_cartoes
    {
        public int rcd_id { get; set; }
        public string rcd_campos { get; set; }
        public Nullable<System.DateTime> rcd_dtmodified { get; set; }
        public Nullable<int> rcd_idcartao { get; set; }
        public string rcd_nomecartao { get; set; }
        public string rcd_opcoes { get; set; }
        public Nullable<int> rcd_ordem { get; set; }
        /// <summary>
        /// rcd_rcid is a nullable int of the same type as sporelatorios_config.rc_id, and it sits
        /// beside the sporelatorios_config reference.
        /// </summary>
        public Nullable<int> rcd_rcid { get; set; }
        public string rcd_shared { get; set; }
    
        public virtual sporelatorios_config sporelatorios_config { get; set; }
    }
}
