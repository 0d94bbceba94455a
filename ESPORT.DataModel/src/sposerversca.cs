/*
 * Records one server: a numeric identity, a text id, status, IPv4 and IPv6 strings, registration
 * and last-start dates, a Windows user name, a centre id and a name. It also holds its attached
 * devices and notifications, which the constructor creates empty, and a reference to its centre.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposerversca
    {
        public sposerversca()
        {
            this.spodispositivos = new HashSet<spodispositivos>();
            this.sponotifications = new HashSet<sponotifications>();
        }
    
        /// <summary>
        /// There are two identifiers, the int sca_identity and the string sca_id; they are separate
        /// values, so a lookup must use the one that matches its type.
        /// </summary>
        public int sca_identity { get; set; }
        public string sca_id { get; set; }
        public Nullable<bool> sca_status { get; set; }
        /// <summary>
        /// Addresses are plain strings, so nothing checks their format on assignment.
        /// </summary>
        public string sca_ipv4 { get; set; }
        public string sca_ipv6 { get; set; }
        public Nullable<System.DateTime> sca_dataregisto { get; set; }
        public Nullable<System.DateTime> sca_dataultarranque { get; set; }
        public string sca_windowsuser { get; set; }
        public string sca_cenid { get; set; }
        public string sca_nome { get; set; }
    
        public virtual ICollection<spodispositivos> spodispositivos { get; set; }
        public virtual ICollection<sponotifications> sponotifications { get; set; }
        public virtual spocentros spocentros { get; set; }
    }
}
