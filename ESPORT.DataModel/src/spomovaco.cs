/*
 * Holds one event record: a status flag, an int number, guid references, a timestamp, two code
 * strings, int identifiers, a direction string, a string reference and audit fields. Its fields
 * from mac_id to mac_hodid match mov_id to mov_hodid of spomovime one for one, in the same order,
 * under a different prefix. It has ten navigation references across eight types. Two of these are
 * spodispositivos and two are spoindusers, each pair kept as separate relationships.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomovaco
    {
        public System.Guid mac_id { get; set; }
        public Nullable<bool> mac_status { get; set; }
        public Nullable<int> mac_carnumero { get; set; }
        public Nullable<System.Guid> mac_indid { get; set; }
        public Nullable<System.Guid> mac_insid { get; set; }
        public Nullable<System.DateTime> mac_data { get; set; }
        public string mac_dmsgcod { get; set; }
        /// <summary>
        /// A second code string next to mac_dmsgcod. The two are separate values, and nothing here
        /// keeps them equal.
        /// </summary>
        public string mac_dmsgcodreal { get; set; }
        public Nullable<int> mac_scaidentity { get; set; }
        public Nullable<int> mac_disid { get; set; }
        public string mac_sentido { get; set; }
        public string mac_cenid { get; set; }
        public Nullable<System.Guid> mac_cprid { get; set; }
        public Nullable<System.Guid> mac_homid { get; set; }
        public Nullable<System.Guid> mac_hodid { get; set; }
        /// <summary>
        /// Another int device-type identifier besides mac_disid. It is stored independently and may
        /// hold a different value.
        /// </summary>
        public Nullable<int> mac_msgdisid { get; set; }
        public Nullable<System.Guid> mac_opinsert { get; set; }
        public Nullable<System.DateTime> mac_dtinsert { get; set; }
        public Nullable<System.Guid> mac_opmodified { get; set; }
        public Nullable<System.DateTime> mac_dtmodified { get; set; }

        public virtual spocartoes spocartoes { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual spodispositivos spodispositivos { get; set; }
        /// <summary>
        /// Second spodispositivos reference, distinct from spodispositivos, so the two can name
        /// different records.
        /// </summary>
        public virtual spodispositivos spodispositivos1 { get; set; }
        public virtual spohorarios_detalhe spohorarios_detalhe { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
