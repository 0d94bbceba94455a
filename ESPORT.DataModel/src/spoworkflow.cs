/*
 * A workflow record whose constructor starts both child collections as empty HashSets, so callers
 * can add to them without a null check. wkf_tipoext turns the one-letter wkf_tipo code into
 * display text and ignores any value assigned to it. NotMapped keeps the class out of database
 * mapping, and its metadata points to an empty nested class, so no extra annotations apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ESPORT.DataModel
{
    [MetadataType(typeof(Spoworkflowextended))]
    [NotMapped]
    public class spoworkflow
    {
        public spoworkflow()
        {
            // Only the two collections are created here; spoconfmailsms1 stays null until it is
            // assigned.
            this.spoconfmailsms = new HashSet<spoconfmailsms>();
            this.spocontactos = new HashSet<spocontactos>();
        }

        public int wkf_id { get; set; }

        public string wkf_descricao { get; set; }

        public string wkf_notas { get; set; }

        public Boolean? wkf_status { get; set; }

        public string wkf_tipo { get; set; }

        public Boolean? wkf_proxcontacto { get; set; }

        public int? wkf_proxcontactodias { get; set; }

        public string wkf_proxcontactoforma { get; set; }

        public int? wkf_mailsmsid { get; set; }

        public Guid? wkf_opinsert { get; set; }

        public DateTime? wkf_dtinsert { get; set; }

        public Guid? wkf_opmodified { get; set; }

        public DateTime? wkf_dtmodified { get; set; }

        public virtual ICollection<spoconfmailsms> spoconfmailsms { get; set; }
        public virtual spoconfmailsms spoconfmailsms1 { get; set; }
        public virtual ICollection<spocontactos> spocontactos { get; set; }

        /// <summary>
        /// The setter discards its value, so the getter always reflects wkf_tipo: "E" gives
        /// "Entidade", and null or an unlisted code such as lowercase "e" gives an empty string.
        /// </summary>
        public string wkf_tipoext
        {
            get
            {
                switch (this.wkf_tipo)
                {
                    case "A":
                        return "Ambos";
                    case "I":
                        return "Individuo";
                    case "E":
                        return "Entidade";
                    default:
                        return "";
                }
            }
            set { }
        }

        public class Spoworkflowextended
        {
        }
    }
}
