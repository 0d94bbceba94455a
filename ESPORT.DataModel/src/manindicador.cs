/*
 * Defines an indicator. It holds a type code, an interval, a unit, an allowed range, alert
 * settings, and links to a device, a centre and an installation. It also collects its manregisto
 * readings, which start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class manindicador
    {
        public manindicador()
        {
            this.manregisto = new HashSet<manregisto>();
        }

        public int mid_id { get; set; }
        public short mid_tipo { get; set; }
        public Nullable<int> mid_intervalominutes { get; set; }
        public string mid_descricao { get; set; }
        public Nullable<bool> mid_status { get; set; }
        public string mid_unidmed { get; set; }
        /// <summary>
        /// Both bounds are nullable, so either end of the range may be absent.
        /// </summary>
        public Nullable<decimal> mid_minimo { get; set; }
        public Nullable<decimal> mid_maximo { get; set; }
        public Nullable<bool> mid_alerta { get; set; }
        public Nullable<int> mid_disid { get; set; }
        public string mid_parametros { get; set; }
        public Nullable<int> mid_piso { get; set; }
        public string mid_cenid { get; set; }
        public Nullable<int> mid_minid { get; set; }
        public string mid_opalerta { get; set; }
        /// <summary>
        /// Operator fields here are strings, not the Guids used on form and mail rows. Two Users
        /// references sit alongside them.
        /// </summary>
        public string mid_opinsert { get; set; }
        public Nullable<System.DateTime> mid_dtinsert { get; set; }
        public string mid_opmodified { get; set; }
        public Nullable<System.DateTime> mid_dtmodified { get; set; }
    
        public virtual maninstalacao maninstalacao { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual spodispositivos spodispositivos { get; set; }
        public virtual Users Users { get; set; }
        public virtual Users Users1 { get; set; }
        public virtual ICollection<manregisto> manregisto { get; set; }
    }
}
