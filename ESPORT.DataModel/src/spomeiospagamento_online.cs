/*
 * Holds one configuration record made of status flags, URL strings, credential strings, counters
 * and audit stamps. It also holds seven collections of related records. The constructor fills
 * every collection with an empty HashSet, so code can call Add on a new instance, or enumerate it,
 * without a null check. Three of the collections share the element type spocentros but are
 * separate relationships, so a record placed in one is not implied in the others. The class is
 * partial, so other code may add members to it.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spomeiospagamento_online
    {
        public spomeiospagamento_online()
        {
            // Each set starts empty. A setter can still replace it with null or with another
            // collection later, so the non-null guarantee holds only until one of the setters is
            // used.
            this.spocentros = new HashSet<spocentros>();
            this.spocentros1 = new HashSet<spocentros>();
            this.spoPagServEmissoes = new HashSet<spoPagServEmissoes>();
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spocentros2 = new HashSet<spocentros>();
            this.spopagamentos_notificacoes = new HashSet<spopagamentos_notificacoes>();
            this.spopagamentos_online = new HashSet<spopagamentos_online>();
        }

        /// <summary>
        /// Plain int, so it is 0 on a new instance until assigned.
        /// </summary>
        public int mpo_id { get; set; }
        /// <summary>
        /// Nullable, so the flag has three states. A check such as mpo_status == true treats null
        /// the same as false, while mpo_status.Value throws when it is null.
        /// </summary>
        public Nullable<bool> mpo_status { get; set; }
        public string mpo_provider { get; set; }
        public string mpo_descricao { get; set; }
        public string mpo_urlautorizacao { get; set; }
        public string mpo_urloperacoes { get; set; }
        public string mpo_urloperacoes2 { get; set; }
        public string mpo_urloperacoes3 { get; set; }
        public string mpo_urlretorno { get; set; }
        public string mpo_currency { get; set; }
        public string mpo_language { get; set; }
        public string mpo_pspid_tpa { get; set; }
        public string mpo_userid { get; set; }
        public string mpo_password { get; set; }
        public string mpo_hashautorizacao { get; set; }
        public string mpo_hashretorno { get; set; }
        public string mpo_hashoperacoes { get; set; }
        public string mpo_nomecertificado { get; set; }
        public Nullable<int> mpo_ultreferencia { get; set; }
        public Nullable<System.Guid> mpo_opinsert { get; set; }
        public Nullable<System.DateTime> mpo_dtinsert { get; set; }
        public Nullable<System.Guid> mpo_opmodified { get; set; }
        public Nullable<System.DateTime> mpo_dtmodified { get; set; }
        public Nullable<bool> mpo_recorrente { get; set; }
        public Nullable<int> mpo_numhorasatraso { get; set; }

        public virtual ICollection<spocentros> spocentros { get; set; }
        /// <summary>
        /// A second spocentros collection, kept apart from spocentros and spocentros2; the three
        /// can hold different records.
        /// </summary>
        public virtual ICollection<spocentros> spocentros1 { get; set; }
        public virtual ICollection<spoPagServEmissoes> spoPagServEmissoes { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        public virtual ICollection<spocentros> spocentros2 { get; set; }
        public virtual ICollection<spopagamentos_notificacoes> spopagamentos_notificacoes { get; set; }
        public virtual ICollection<spopagamentos_online> spopagamentos_online { get; set; }
    }
}
