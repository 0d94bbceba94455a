/*
 * Holds one event record that begins with the same fields as spomovaco. These are followed by
 * counters, a duration, several nullable decimal amounts, int point amounts, flags, a text reason
 * and extra guid references. It has ten navigation references across nine types, two of them to
 * spodispositivos. Unlike spomovaco, it has a single spoindusers reference and adds spoinscricoes.
 * It also owns two collections, spopontos and spoutilizacaolivre. The constructor starts both
 * collections as empty HashSets, so related rows can be added to a new instance at once.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spomovime
    {
        public spomovime()
        {
            // Both sets start empty rather than null. A setter can later replace either one, after
            // which the empty-set guarantee no longer holds.
            this.spopontos = new HashSet<spopontos>();
            this.spoutilizacaolivre = new HashSet<spoutilizacaolivre>();
        }

        public System.Guid mov_id { get; set; }
        public Nullable<bool> mov_status { get; set; }
        public Nullable<int> mov_carnumero { get; set; }
        public Nullable<System.Guid> mov_indid { get; set; }
        public Nullable<System.Guid> mov_insid { get; set; }
        public Nullable<System.DateTime> mov_data { get; set; }
        public string mov_dmsgcod { get; set; }
        public string mov_dmsgcodreal { get; set; }
        public Nullable<int> mov_scaidentity { get; set; }
        public Nullable<int> mov_disid { get; set; }
        public string mov_sentido { get; set; }
        public string mov_cenid { get; set; }
        public Nullable<System.Guid> mov_cprid { get; set; }
        public Nullable<System.Guid> mov_homid { get; set; }
        public Nullable<System.Guid> mov_hodid { get; set; }
        /// <summary>
        /// Held as a short rather than a bool, so nothing in the type limits it to 0 and 1. The
        /// same applies to mov_regonline and mov_taxtoalhas.
        /// </summary>
        public Nullable<short> mov_checkin { get; set; }
        public Nullable<int> mov_tdoultnum { get; set; }
        public Nullable<short> mov_regonline { get; set; }
        public Nullable<int> mov_duracao { get; set; }
        public Nullable<System.Guid> mov_profid { get; set; }
        public Nullable<System.Guid> mov_substituido { get; set; }
        public Nullable<bool> mov_manual { get; set; }
        /// <summary>
        /// All the decimal amounts here are nullable. A difference such as mov_sesssaldo -
        /// mov_sessconsumo is null whenever either side is null. For example, 20m - null gives null
        /// rather than 20, so a missing amount is not counted as zero.
        /// </summary>
        public Nullable<decimal> mov_emdivida { get; set; }
        public Nullable<decimal> mov_sesssaldo { get; set; }
        public Nullable<decimal> mov_sessconsumo { get; set; }
        public Nullable<decimal> mov_ulsaldo { get; set; }
        public Nullable<decimal> mov_ulconsumo { get; set; }
        /// <summary>
        /// These two are ints, unlike the decimal amounts above, so they hold whole numbers only.
        /// </summary>
        public Nullable<int> mov_ponsaldo { get; set; }
        public Nullable<int> mov_ponconsumo { get; set; }
        public Nullable<short> mov_taxtoalhas { get; set; }
        public Nullable<int> mov_cacifo { get; set; }
        public Nullable<bool> mov_sdd { get; set; }
        public Nullable<bool> mov_empresa { get; set; }
        public string mov_motivo { get; set; }
        public Nullable<int> mov_msgdisid { get; set; }
        public Nullable<bool> mov_extupdate { get; set; }
        public Nullable<bool> mov_acompanhante { get; set; }
        public Nullable<System.Guid> mov_opinsert { get; set; }
        public Nullable<System.DateTime> mov_dtinsert { get; set; }
        public Nullable<System.Guid> mov_opmodified { get; set; }
        public Nullable<System.DateTime> mov_dtmodified { get; set; }
        /// <summary>
        /// Declared after the audit stamps; stored independently and nullable like the other
        /// references.
        /// </summary>
        public Nullable<System.Guid> mov_bidid { get; set; }
        public Nullable<bool> mov_offline { get; set; }

        public virtual spocartoes spocartoes { get; set; }
        public virtual spocenproj spocenproj { get; set; }
        public virtual spocentros spocentros { get; set; }
        public virtual spodispositivos spodispositivos { get; set; }
        public virtual spodispositivos spodispositivos1 { get; set; }
        public virtual spohorarios_detalhe spohorarios_detalhe { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual ICollection<spopontos> spopontos { get; set; }
        public virtual ICollection<spoutilizacaolivre> spoutilizacaolivre { get; set; }
    }
}
