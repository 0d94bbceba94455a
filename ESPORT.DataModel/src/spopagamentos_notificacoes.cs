/*
 * Holds one record with an int id, a nullable int reference, a JSON text field, two flags and
 * timestamps. It links to a spomeiospagamento_online record and a spoindividuos record.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spopagamentos_notificacoes
    {
        public int pagn_id { get; set; }
        public Nullable<int> pagn_mpoid { get; set; }
        /// <summary>
        /// The JSON is kept as a plain string, and nothing here parses or validates it, so reading
        /// its contents takes a separate parse step.
        /// </summary>
        public string pagn_json { get; set; }
        public Nullable<bool> pagn_valido { get; set; }
        public Nullable<bool> pagn_concluido { get; set; }
        public Nullable<System.Guid> pagn_opmodified { get; set; }
        public Nullable<System.DateTime> pagn_dtmodified { get; set; }
        public Nullable<System.DateTime> pagn_dtinsert { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spomeiospagamento_online spomeiospagamento_online { get; set; }
    }
}
