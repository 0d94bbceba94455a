/*
 * Holds one device message entry: a code, the message text, flags and two text fields. It has
 * audit fields but no navigation properties.
 */
using System;

namespace ESPORT.DataModel
{
    public class spodispositivosmensagens
    {
        public int dmsg_id { get; set; }
        public string dmsg_cod { get; set; }
        public string dmsg_mensagem { get; set; }
        /// <summary>
        /// Nullable flags have three states, so null has to be handled apart from false.
        /// </summary>
        public Nullable<bool> dmsg_entrada { get; set; }
        public Nullable<bool> dmsg_saida { get; set; }
        public Nullable<bool> dmsg_userdefined { get; set; }
        /// <summary>
        /// dmsg_inicio and dmsg_termino are strings, not dates; the class does not parse them or
        /// check their order.
        /// </summary>
        public string dmsg_inicio { get; set; }
        public string dmsg_termino { get; set; }
        public Nullable<System.Guid> dmsg_opinsert { get; set; }
        public Nullable<System.DateTime> dmsg_dtinsert { get; set; }
        public Nullable<System.Guid> dmsg_opmodified { get; set; }
        public Nullable<System.DateTime> dmsg_dtmodified { get; set; }
    }
}
