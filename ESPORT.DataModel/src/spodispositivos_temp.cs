/*
 * Holds the same scalar fields as spodispositivos apart from dis_ccnumero, dis_releexterno and
 * dis_regrasleitura, and it has no references or collections. Copying between the two classes
 * therefore has to skip those three fields and any related objects.
 */
using System;

namespace ESPORT.DataModel
{
    public class spodispositivos_temp
    {
        /// <summary>
        /// Has the same int key name as spodispositivos, but nothing ties a row of this class to a
        /// device object.
        /// </summary>
        public int dis_id { get; set; }
        public string dis_nome { get; set; }
        public string dis_port { get; set; }
        public string dis_ipv4 { get; set; }
        public string dis_ipv6 { get; set; }
        public string dis_parameters { get; set; }
        public Nullable<bool> dis_status { get; set; }
        public Nullable<int> dis_scaidentity { get; set; }
        public string dis_cenid { get; set; }
        public Nullable<int> dis_dgrid { get; set; }
        public int dis_dismid { get; set; }
        public Nullable<bool> dis_outroseq { get; set; }
        public Nullable<bool> dis_acessos { get; set; }
        public Nullable<bool> dis_atribuirid { get; set; }
        public Nullable<bool> dis_entregas { get; set; }
        public Nullable<bool> dis_parque { get; set; }
        public Nullable<bool> dis_esquecicartao { get; set; }
        public Nullable<int> dis_display { get; set; }
        public Nullable<short> dis_rele { get; set; }
        public Nullable<short> dis_rele2 { get; set; }
        public string dis_reletipo { get; set; }
        public Nullable<short> dis_reletempo { get; set; }
        public Nullable<short> dis_npassback { get; set; }
        public string dis_sentido { get; set; }
        public Nullable<bool> dis_validapassback { get; set; }
        public Nullable<bool> dis_controloponto { get; set; }
        public Nullable<bool> dis_naocontaestatisticas { get; set; }
        public Nullable<System.Guid> dis_opinsert { get; set; }
        public Nullable<System.DateTime> dis_dtinsert { get; set; }
        public Nullable<System.Guid> dis_opmodified { get; set; }
        public Nullable<System.DateTime> dis_dtmodified { get; set; }
    }
}
