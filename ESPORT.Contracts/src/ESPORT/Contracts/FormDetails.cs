/*
 * Describes one form detail record as a data contract whose members all carry the frd_ prefix and
 * keep those names on the wire. It holds a Guid id, nullable ints, shorts, bools, decimals and
 * dates, several strings, and a nested FormPages object.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormDetails
    {
        /// <summary>
        /// frd_id is a non-nullable Guid, so an unset value serializes as Guid.Empty, while every
        /// other member starts as null.
        /// </summary>
        [DataMember]
        public Guid frd_id { get; set; }
        [DataMember]
        public Nullable<int> frd_frmid { get; set; } =null;
        [DataMember]
        public Nullable<Guid> frd_npagina { get; set; } = null;
        /// <summary>
        /// frd_ordem is a short?, so a value must fit in -32768 to 32767 or be null.
        /// </summary>
        [DataMember]
        public Nullable<short> frd_ordem { get; set; }= null;
        [DataMember]
        public Nullable<bool> frd_inicial { get; set; }= null;
        [DataMember]
        public Nullable<bool> frd_pk { get; set; } = null;
        [DataMember]
        public string frd_labelcampo { get; set; } = null;
        [DataMember]
        public string frd_nomecampo { get; set; } = null;
        [DataMember]
        public string frd_hintcampo { get; set; } = null;
        [DataMember]
        public Nullable<int> frd_tipocampo { get; set; } = null;
        [DataMember]
        public string  frd_qryfk { get; set; } = null;
        [DataMember]
        public string frd_especial { get; set; } = null;
        [DataMember]
        public Nullable<bool> frd_visivel { get; set; } = null;
        [DataMember]
        public Nullable <bool>  frd_readonly { get; set; } = null;
        [DataMember]
        public Nullable<bool> frd_mandatorio { get; set; } = null;
        [DataMember]
        public Nullable<int> frd_tamanhomaximo { get; set; } = null;
        [DataMember]
        public Nullable<int> frd_maximovisivel { get; set; } = null;
        [DataMember]
        public Nullable<short> frd_casasdecimais { get; set; } = null;
        /// <summary>
        /// frd_minimo and frd_maximo are separate decimal? values, and nothing here checks that one
        /// is below the other.
        /// </summary>
        [DataMember]
        public Nullable<decimal> frd_minimo { get; set; } = null;
        [DataMember]
        public Nullable<decimal> frd_maximo { get; set; } = null;
        /// <summary>
        /// frd_mascara and frd_selfservice have no initializer, yet as reference and nullable types
        /// they still start null like the rest.
        /// </summary>
        [DataMember]
        public string frd_mascara { get; set; }
        [DataMember]
        public string frd_msgcampovazio { get; set; } = null;
        [DataMember]
        public string frd_default { get; set; } = null;
        [DataMember]
        public Nullable<bool> frd_selfservice { get; set; }
        [DataMember]
        public Nullable<bool> frd_anonimizar { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> frd_dtinsert { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> frd_dtmodified { get; set; } = null;
        /// <summary>
        /// FormPage nests a whole FormPages object serialized inline with the detail; it stays null
        /// unless the producer sets it, so readers must check before use.
        /// </summary>
        [DataMember]
        public FormPages FormPage { get; set; } = null;
    }
}
