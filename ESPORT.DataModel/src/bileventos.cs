/*
 * Entity keyed by a Guid, with descriptive and option fields, audit columns, single references to
 * related rows and four child collections. The constructor fills each collection with an empty
 * HashSet so a new instance can take children before it is saved. Every navigation property is
 * virtual, which lets Entity Framework proxies load related data the first time it is read, while
 * the context is still open.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class bileventos
    {
        /// <summary>
        /// Without these assignments the collections would be null on an instance built with new,
        /// and calling Add on them would throw NullReferenceException.
        /// </summary>
        public bileventos()
        {
            this.bilidentificadores = new HashSet<bilidentificadores>();
            this.biltaxahorarios = new HashSet<biltaxahorarios>();
            this.bilmodelos = new HashSet<bilmodelos>();
            this.portalbilpacotes = new HashSet<portalbilpacotes>();
        }
    
        public System.Guid bev_id { get; set; }
        /// <summary>
        /// bev_homid is a non-nullable Guid, so it always carries a value and, unlike the Nullable
        /// fields below, cannot express absence.
        /// </summary>
        public System.Guid bev_homid { get; set; }
        public string bev_descricao { get; set; }
        public Nullable<bool> bev_status { get; set; }
        public Nullable<System.Guid> bev_tipologia { get; set; }
        public Nullable<int> bev_tmaid { get; set; }
        public Nullable<int> bev_icaid { get; set; }
        /// <summary>
        /// bev_tolent is a short, so it holds only values from -32768 to 32767.
        /// </summary>
        public Nullable<short> bev_tolent { get; set; }
        public string bev_organizacao { get; set; }
        public string bev_critocupacao { get; set; }
        public Nullable<int> bev_lotmaximavenda { get; set; }
        public Nullable<bool> bev_emissaoprevia { get; set; }
        public Nullable<bool> bev_validalugar { get; set; }
        public Nullable<System.Guid> bev_opinsert { get; set; }
        public Nullable<System.DateTime> bev_dtinsert { get; set; }
        public Nullable<System.Guid> bev_opmodified { get; set; }
        public Nullable<System.DateTime> bev_dtmodified { get; set; }
    
        /// <summary>
        /// Single references such as this one and the collections below are virtual, so lazy
        /// loading fills them on first access.
        /// </summary>
        public virtual bilrectipologias_master bilrectipologias_master { get; set; }
        public virtual ICollection<bilidentificadores> bilidentificadores { get; set; }
        public virtual ICollection<biltaxahorarios> biltaxahorarios { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual ICollection<bilmodelos> bilmodelos { get; set; }
        public virtual ICollection<portalbilpacotes> portalbilpacotes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual bilicam bilicam { get; set; }
    }
}
