/*
 * Holds one record with a status flag, two text fields, an image stored as bytes with its file
 * name, a start date, an end date and audit fields. It also has two references to spoindusers.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponewsletters
    {
        public System.Guid new_id { get; set; }
        public Nullable<bool> new_status { get; set; }
        public string new_descricao { get; set; }
        public string new_resumo { get; set; }
        public byte[] new_imagem { get; set; }
        public string new_nomeficheirocomextensao { get; set; }
        /// <summary>
        /// Both dates are nullable, and nothing here checks that new_inicio comes before
        /// new_termino. A comparison such as new_inicio &lt;= someDate returns false when
        /// new_inicio is null.
        /// </summary>
        public Nullable<System.DateTime> new_inicio { get; set; }
        public Nullable<System.DateTime> new_termino { get; set; }
        public Nullable<System.Guid> new_opinsert { get; set; }
        public Nullable<System.DateTime> new_dtinsert { get; set; }
        public Nullable<System.Guid> new_opmodified { get; set; }
        public Nullable<System.DateTime> new_dtmodified { get; set; }

        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
