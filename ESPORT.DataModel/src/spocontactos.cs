/*
 * Holds one contact or message record with its audit ids and dates. The record links to other
 * contact records of the same type, to several user records and to attachment and recipient
 * collections, all exposed as virtual properties. The constructor leaves every collection empty
 * rather than null, so callers can add to them without first creating them.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class spocontactos
    {
        /// <summary>
        /// Each set uses the default equality comparer. spocontactos does not override Equals, so
        /// adding the same instance twice keeps one element, while two separate instances with
        /// equal inf_id both stay.
        /// </summary>
        public spocontactos()
        {
            this.spocontactos1 = new HashSet<spocontactos>();
            this.spocontactos11 = new HashSet<spocontactos>();
            this.spomensanexos = new HashSet<spomensanexos>();
            this.spomensdestinatarios = new HashSet<spomensdestinatarios>();
        }
    
        /// <summary>
        /// A Guid key starts as Guid.Empty until assigned; nothing in the class generates one.
        /// </summary>
        public System.Guid inf_id { get; set; }
        public Nullable<System.DateTime> inf_data { get; set; }
        public string inf_formacontacto { get; set; }
        public Nullable<System.Guid> inf_prpid { get; set; }
        public Nullable<System.Guid> inf_indid { get; set; }
        public Nullable<System.Guid> inf_pentid { get; set; }
        public Nullable<System.Guid> inf_entid { get; set; }
        public Nullable<bool> inf_origemutente { get; set; }
        public Nullable<bool> inf_mensagem { get; set; }
        public string inf_assunto { get; set; }
        public string inf_notas { get; set; }
        public Nullable<bool> inf_rascunho { get; set; }
        /// <summary>
        /// These counters are nullable ints with no checks, so null, zero and negative values are
        /// all stored as given.
        /// </summary>
        public Nullable<int> inf_nenviados { get; set; }
        public Nullable<int> inf_nlidos { get; set; }
        public Nullable<bool> inf_arquivado { get; set; }
        public Nullable<int> inf_antestado { get; set; }
        public Nullable<int> inf_novoestado { get; set; }
        public Nullable<bool> inf_pratdesp { get; set; }
        public Nullable<int> inf_pratdesptempo { get; set; }
        public string inf_pratdespforma { get; set; }
        public string inf_disc { get; set; }
        public Nullable<int> inf_dorid { get; set; }
        public Nullable<int> inf_wkfid { get; set; }
        public Nullable<bool> inf_marcaproximo { get; set; }
        public string inf_formacomunicacao { get; set; }
        public Nullable<System.DateTime> inf_proximocontacto { get; set; }
        public Nullable<System.Guid> inf_infidseguinte { get; set; }
        public Nullable<System.Guid> inf_infifanterior { get; set; }
        public Nullable<System.Guid> inf_opinsert { get; set; }
        public Nullable<System.DateTime> inf_dtinsert { get; set; }
        public Nullable<System.Guid> inf_opmodified { get; set; }
        public Nullable<System.DateTime> inf_dtmodified { get; set; }
    
        /// <summary>
        /// The class refers to its own type twice as a collection and twice as a single reference;
        /// nothing here says which collection pairs with which reference, so match them by the
        /// mapping, not by the numeric suffix.
        /// </summary>
        public virtual ICollection<spocontactos> spocontactos1 { get; set; }
        public virtual spocontactos spocontactos2 { get; set; }
        public virtual ICollection<spocontactos> spocontactos11 { get; set; }
        public virtual spocontactos spocontactos3 { get; set; }
        public virtual spodores spodores { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoprospectent spoprospectent { get; set; }
        public virtual spoworkflow spoworkflow { get; set; }
        public virtual spoprospectind spoprospectind { get; set; }
        /// <summary>
        /// Three separate references point at spoindusers; each is an independent property, and
        /// setting one leaves the others untouched.
        /// </summary>
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoindusers spoindusers2 { get; set; }
        public virtual ICollection<spomensanexos> spomensanexos { get; set; }
        public virtual ICollection<spomensdestinatarios> spomensdestinatarios { get; set; }
    }
}
