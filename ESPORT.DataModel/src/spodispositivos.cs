/*
 * Holds one device's settings: name, network address strings, a parameter string, feature flags,
 * output timings and audit data. It points to its model, its group and a server record, and to
 * other devices of the same type through paired collection and reference properties. The
 * constructor starts every collection empty. The class has no behaviour, so every value is kept
 * exactly as assigned.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spodispositivos
    {
        /// <summary>
        /// Starts all nine collections as empty HashSets; the four single references (model, group,
        /// server and the two device links) stay null until assigned.
        /// </summary>
        public spodispositivos()
        {
            this.spodispositivos1 = new HashSet<spodispositivos>();
            this.spodispositivos11 = new HashSet<spodispositivos>();
            this.spomovime = new HashSet<spomovime>();
            this.spomovime1 = new HashSet<spomovime>();
            this.spodispositivosregras = new HashSet<spodispositivosregras>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovaco1 = new HashSet<spomovaco>();
            this.sponotifications = new HashSet<sponotifications>();
            this.manindicador = new HashSet<manindicador>();
        }
    
        public int dis_id { get; set; }
        public string dis_nome { get; set; }
        /// <summary>
        /// The port and both addresses are plain strings with no parsing or format check, so an
        /// empty or malformed value is stored as is.
        /// </summary>
        public string dis_port { get; set; }
        public string dis_ipv4 { get; set; }
        public string dis_ipv6 { get; set; }
        public string dis_parameters { get; set; }
        public Nullable<bool> dis_status { get; set; }
        public Nullable<int> dis_scaidentity { get; set; }
        public string dis_cenid { get; set; }
        /// <summary>
        /// dis_dgrid is nullable but dis_dismid is not, so a new object always carries 0 for
        /// dis_dismid until it is set.
        /// </summary>
        public Nullable<int> dis_dgrid { get; set; }
        public int dis_dismid { get; set; }
        public Nullable<int> dis_ccnumero { get; set; }
        public Nullable<bool> dis_outroseq { get; set; }
        public Nullable<bool> dis_acessos { get; set; }
        public Nullable<bool> dis_atribuirid { get; set; }
        public Nullable<bool> dis_entregas { get; set; }
        public Nullable<bool> dis_parque { get; set; }
        public Nullable<bool> dis_esquecicartao { get; set; }
        public Nullable<int> dis_display { get; set; }
        public Nullable<int> dis_releexterno { get; set; }
        /// <summary>
        /// These timing and count fields are nullable shorts, limited to -32768 to 32767, with null
        /// distinct from zero.
        /// </summary>
        public Nullable<short> dis_rele { get; set; }
        public Nullable<short> dis_rele2 { get; set; }
        public string dis_reletipo { get; set; }
        public Nullable<short> dis_reletempo { get; set; }
        public Nullable<short> dis_npassback { get; set; }
        public string dis_sentido { get; set; }
        public Nullable<bool> dis_validapassback { get; set; }
        public Nullable<bool> dis_controloponto { get; set; }
        public Nullable<bool> dis_naocontaestatisticas { get; set; }
        public string dis_regrasleitura { get; set; }
        public Nullable<System.Guid> dis_opinsert { get; set; }
        public Nullable<System.DateTime> dis_dtinsert { get; set; }
        public Nullable<System.Guid> dis_opmodified { get; set; }
        public Nullable<System.DateTime> dis_dtmodified { get; set; }
    
        /// <summary>
        /// Like spocontactos, the class refers to its own type through two collections and two
        /// single references; which collection pairs with which reference is set by the mapping,
        /// not by the suffix.
        /// </summary>
        public virtual ICollection<spodispositivos> spodispositivos1 { get; set; }
        public virtual spodispositivos spodispositivos2 { get; set; }
        public virtual ICollection<spodispositivos> spodispositivos11 { get; set; }
        public virtual spodispositivos spodispositivos3 { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<spomovime> spomovime1 { get; set; }
        public virtual spodispositivosmodelos spodispositivosmodelos { get; set; }
        public virtual spodispositivosgrupos spodispositivosgrupos { get; set; }
        public virtual sposerversca sposerversca { get; set; }
        /// <summary>
        /// Rule links for this device are held as spodispositivosregras rows, each of which also
        /// names a project and an order.
        /// </summary>
        public virtual ICollection<spodispositivosregras> spodispositivosregras { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovaco> spomovaco1 { get; set; }
        public virtual ICollection<sponotifications> sponotifications { get; set; }
        public virtual ICollection<manindicador> manindicador { get; set; }
    }
}
