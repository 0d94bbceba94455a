/*
 * Defines a flat, serializable record whose property names, all prefixed es_, are used unchanged
 * as member names on the wire, so renaming a property changes the contract callers see. It holds
 * no logic; every property is marked [DataMember] and passes through reading and writing
 * untouched.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    /// <summary>
    /// With [DataContract], only members carrying [DataMember] are serialized, so a new property
    /// stays off the wire unless it is marked too.
    /// </summary>
    [DataContract]
    public class ConfMailSMS {
        /// <summary>
        /// Only es_id and the string members lack Nullable, so an absent es_id deserializes as 0
        /// rather than null.
        /// </summary>
        [DataMember]
        public int es_id { get; set; }

        [DataMember]
        public string es_tipo { get; set; }

        /// <summary>
        /// Nullable&lt;bool&gt; has three states: null when unset, then true or false, so treating
        /// null as false must be a deliberate choice by the caller.
        /// </summary>
        [DataMember]
        public Nullable<bool> es_status { get; set; }

        [DataMember]
        public string es_objectivo { get; set; }

        [DataMember]
        public string es_assunto { get; set; }

        [DataMember]
        public string es_mensagem { get; set; }

        [DataMember]
        public Nullable<bool> es_ccwebmaster { get; set; }

        [DataMember]
        public Nullable<bool> es_bccwebmaster { get; set; }

        [DataMember]
        public Nullable<bool> es_podeenviar { get; set; }

        [DataMember]
        public Nullable<int> es_enviartipodias { get; set; }

        [DataMember]
        public Nullable<int> es_enviardias { get; set; }

        [DataMember]
        public string es_enviarcopia { get; set; }

        [DataMember]
        public string es_origemsms { get; set; }

        [DataMember]
        public string es_assuntosms { get; set; }

        [DataMember]
        public string es_mensagemsms { get; set; }

        [DataMember]
        public Nullable<bool> es_podeenviarsms { get; set; }

        [DataMember]
        public Nullable<int> es_wkfid { get; set; }

        [DataMember]
        public string es_spname { get; set; }

        [DataMember]
        public Nullable<int> es_ultenvio { get; set; }

        [DataMember]
        public Nullable<System.DateTime> es_dtultenvio { get; set; }

        [DataMember]
        public Nullable<short> es_classe { get; set; }

        [DataMember]
        public Nullable<int> es_consid { get; set; }

        [DataMember]
        public Nullable<bool> es_assinatura { get; set; }

        [DataMember]
        public Nullable<bool> es_unsubscribe { get; set; }

        [DataMember]
        public Nullable<bool> es_disclaimer { get; set; }

        [DataMember]
        public Nullable<bool> es_resumo { get; set; }

        [DataMember]
        public Nullable<bool> es_temresumo { get; set; }

        [DataMember]
        public Nullable<System.Guid> es_opinsert { get; set; }

        [DataMember]
        public Nullable<System.DateTime> es_dtinsert { get; set; }

        [DataMember]
        public Nullable<System.Guid> es_opmodified { get; set; }

        [DataMember]
        public Nullable<System.DateTime> es_dtmodified { get; set; }
    }
}
