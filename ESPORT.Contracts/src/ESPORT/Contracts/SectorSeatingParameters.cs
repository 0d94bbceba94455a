/*
 * Describes a request for a sector's seating: integer typology and sector ids, a ShoppingCartTypes
 * value and a collection of ticket blocks with app type, device id and language.
 */
using ESPORT.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class SectorSeatingTicketInputParameters {
        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class SectorSeatingInputParameters : GeneralInputParameters {
        /// <summary>
        /// TypologyId and SectorId are non-nullable ints, so an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public int TypologyId { get; set; }

        [DataMember]
        public int SectorId { get; set; }

        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public IEnumerable<SectorSeatingTicketInputParameters> Ticket { get; set; }
    }
}
