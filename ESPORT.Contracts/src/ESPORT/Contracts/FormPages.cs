/*
 * Describes one form page record whose frp_ members keep their names on the wire: a Guid id, an
 * int?, a short?, a string and two timestamps. FormDetails.FormPage nests one of these.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormPages
    {
        [DataMember]
        public Guid frp_id { get; set; }
        [DataMember]
        public Nullable<int > frp_frmid { get; set; } = null;
        [DataMember]
        public Nullable<short> frp_npagina { get; set; } = null;
        [DataMember]
        public string frp_nomepagina { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> frp_dtinsert { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> frp_dtmodified { get; set; } = null;
    }
}
