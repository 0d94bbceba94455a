/*
 * Holds a device model and its communication settings, and lists the devices that use it. The
 * constructor starts that list empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spodispositivosmodelos
    {
        public spodispositivosmodelos()
        {
            this.spodispositivos = new HashSet<spodispositivos>();
        }
    
        public int dism_id { get; set; }
        public string dism_descricao { get; set; }
        /// <summary>
        /// These settings are stored as plain nullable numbers and a string; nothing here checks
        /// them against allowed values.
        /// </summary>
        public Nullable<int> dism_baudrate { get; set; }
        public string dism_parity { get; set; }
        public Nullable<short> dism_databits { get; set; }
        public Nullable<short> dism_stopbits { get; set; }
        public string dism_tipo { get; set; }
        public Nullable<bool> dism_visivel { get; set; }
    
        public virtual ICollection<spodispositivos> spodispositivos { get; set; }
    }
}
