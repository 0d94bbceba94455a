/*
 * Holds one movement record as a data contract; Id and IsCharge are non-nullable and so always
 * carry a value, while every other member may be null.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class FreeUseMovement {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string DocumentId { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        /// <summary>
        /// An absent IsCharge deserializes as false, which reads the same as an explicit false.
        /// </summary>
        [DataMember]
        public bool IsCharge { get; set; }

        [DataMember]
        public int? Type { get; set; }

        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public Guid? MovementId { get; set; }

        [DataMember]
        public DateTime? MovementEnter { get; set; }

        [DataMember]
        public int? DurationMinutes { get; set; }
    }
}
