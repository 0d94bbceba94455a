/*
 * Holds one Guid-keyed spohorarios_detalhe row: nullable dates, a weekday short, start and end
 * strings, a stored duration, ids of related rows, and flags. It references a single
 * spohorarios_master, spoprojectos, sporecintos, spoinscricoes and spoPagServEmissoesDetalhes. It
 * also owns seven collections, all of which the constructor starts empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spohorarios_detalhe
    {
        public spohorarios_detalhe()
        {
            // Only the collection properties are created here; the single references stay null.
            this.spoinscricoes1 = new HashSet<spoinscricoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spomovaco = new HashSet<spomovaco>();
            this.spomovime = new HashSet<spomovime>();
            this.spopresencas = new HashSet<spopresencas>();
            this.sposubstituicoes = new HashSet<sposubstituicoes>();
            this.sposubstituicoes1 = new HashSet<sposubstituicoes>();
        }
    
        public System.Guid hod_id { get; set; }
        /// <summary>
        /// Dates are nullable DateTimes while hod_horaini and hod_horafim are strings. A full
        /// moment therefore comes from two fields of different types, and this class does no
        /// combining or parsing of them.
        /// </summary>
        public Nullable<System.DateTime> hod_datafim { get; set; }
        public Nullable<System.DateTime> hod_dataini { get; set; }
        /// <summary>
        /// A nullable short with no range check here.
        /// </summary>
        public Nullable<short> hod_diasemana { get; set; }
        public Nullable<System.DateTime> hod_dtinsert { get; set; }
        public Nullable<System.DateTime> hod_dtmodified { get; set; }
        /// <summary>
        /// Stored, not computed from the hour strings, so the two can disagree.
        /// </summary>
        public Nullable<int> hod_duracao_min { get; set; }
        public Nullable<System.Guid> hod_homid { get; set; }
        public string hod_horafim { get; set; }
        public string hod_horaini { get; set; }
        public Nullable<System.Guid> hod_indid { get; set; }
        public Nullable<int> hod_lotcheckin { get; set; }
        public Nullable<bool> hod_marcacaocheckin { get; set; }
        public Nullable<bool> hod_multiplosrec { get; set; }
        public string hod_obs { get; set; }
        public Nullable<System.Guid> hod_opinsert { get; set; }
        public Nullable<System.Guid> hod_opmodified { get; set; }
        public Nullable<System.Guid> hod_proid { get; set; }
        public Nullable<System.Guid> hod_recid { get; set; }
        public Nullable<bool> hod_status { get; set; }
    
        public virtual spoPagServEmissoesDetalhes spoPagServEmissoesDetalhes { get; set; }
        public virtual spohorarios_master spohorarios_master { get; set; }
        /// <summary>
        /// spoinscricoes is a single reference while spoinscricoes1 is a set of the same type; they
        /// are separate and not synced.
        /// </summary>
        public virtual spoinscricoes spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spomovaco> spomovaco { get; set; }
        public virtual ICollection<spomovime> spomovime { get; set; }
        public virtual ICollection<spopresencas> spopresencas { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual sporecintos sporecintos { get; set; }
        /// <summary>
        /// sposubstituicoes and sposubstituicoes1 are two distinct sets of the same type; adding to
        /// one does not add to the other.
        /// </summary>
        public virtual ICollection<sposubstituicoes> sposubstituicoes { get; set; }
        public virtual ICollection<sposubstituicoes> sposubstituicoes1 { get; set; }
    }
}
