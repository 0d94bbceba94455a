/*
 * Holds one message setup: an int es_id, subject and body strings for two channels, nullable
 * flags, and nullable ints. It also has two links to spoworkflow, a single reference and a
 * collection. Only the collection is pre-filled by the constructor, so the single reference starts
 * null. Each nullable bool has three states, so a check like es_podeenviar == true treats null as
 * false.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoconfmailsms
    {
        public spoconfmailsms()
        {
            // spoworkflow1 starts as an empty HashSet so items can be added at once.
            this.spoworkflow1 = new HashSet<spoworkflow>();
        }
    
        public int es_id { get; set; }
        public Nullable<bool> es_assinatura { get; set; }
        public string es_assunto { get; set; }
        public string es_assuntosms { get; set; }
        public Nullable<int> es_classe { get; set; }
        public Nullable<int> es_consid { get; set; }
        public Nullable<bool> es_disclaimer { get; set; }
        public string es_mensagem { get; set; }
        public string es_mensagemsms { get; set; }
        public Nullable<bool> es_podeenviar { get; set; }
        public Nullable<bool> es_podeenviarsms { get; set; }
        public Nullable<bool> es_unsubscribe { get; set; }
        /// <summary>
        /// es_wkfid is a nullable int. The spoworkflow reference below is a separate property and
        /// is not set from it.
        /// </summary>
        public Nullable<int> es_wkfid { get; set; }
    
        /// <summary>
        /// spoworkflow and spoworkflow1 are separate relationships to the same type, one single and
        /// one a collection. Changing one does not touch the other.
        /// </summary>
        public virtual spoworkflow spoworkflow { get; set; }
        public virtual ICollection<spoworkflow> spoworkflow1 { get; set; }
    }
}
