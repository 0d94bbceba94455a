/*
 * Data class with an int key, a non-nullable Guid, a non-nullable int and a string, and no
 * references.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporelatorios_cartoes_partilhados
    {
        public int rcp_id { get; set; }
        public System.Guid rcp_indid { get; set; }
        /// <summary>
        /// rcp_rcdid has the same int type as sporelatorios_config_cartoes.rcd_id.
        /// </summary>
        public int rcp_rcdid { get; set; }
        public string rcp_sharedby { get; set; }
    }
}
