/*
 * Holds one tax for a sector, identified by an integer sector id and a Guid tax id.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class SectorTax {
        [DataMember]
        public int SectorId { get; set; }

        [DataMember]
        public Guid TaxId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal? Price { get; set; }

        /// <summary>
        /// StartDate and EndDate are non-nullable, so an absent value deserializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public decimal? Quantity { get; set; }
    }
}
