/*
 * Holds one device row: id, name, port, IPv4 and IPv6 strings, a parameter string, a server
 * identity and centre id, a required dis_dismid, behaviour flags, relay number, type and time, a
 * passback count, a direction and audit stamps. It has no navigation properties, so related server
 * or centre rows are reached only through the dis_scaidentity and dis_cenid values.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class sposispositivos_temp
    {
        public int dis_id { get; set; }
        public string dis_nome { get; set; }
        /// <summary>
        /// dis_port is a string, so any numeric use needs parsing first.
        /// </summary>
        public string dis_port { get; set; }
        public string dis_ipv4 { get; set; }
        public string dis_ipv6 { get; set; }
        public string dis_parameters { get; set; }
        public Nullable<bool> dis_status { get; set; }
        public Nullable<int> dis_scaidentity { get; set; }
        public string dis_cenid { get; set; }
        /// <summary>
        /// Besides dis_id, this is the only non-nullable int, so it reads 0 when never set.
        /// </summary>
        public int dis_dismid { get; set; }
        public Nullable<bool> dis_outroseq { get; set; }
        public Nullable<bool> dis_acessos { get; set; }
        public Nullable<bool> dis_atribuirid { get; set; }
        public Nullable<bool> dis_entregas { get; set; }
        public Nullable<int> dis_display { get; set; }
        public Nullable<short> dis_rele { get; set; }
        public string dis_reletipo { get; set; }
        public Nullable<short> dis_reletempo { get; set; }
        public Nullable<short> dis_npassback { get; set; }
        public string dis_sentido { get; set; }
        public Nullable<bool> dis_validapassback { get; set; }
        public Nullable<bool> dis_controloponto { get; set; }
        public Nullable<System.Guid> dis_opinsert { get; set; }
        public Nullable<System.DateTime> dis_dtinsert { get; set; }
        public Nullable<System.Guid> dis_opmodified { get; set; }
        public Nullable<System.DateTime> dis_dtmodified { get; set; }
    }
}
