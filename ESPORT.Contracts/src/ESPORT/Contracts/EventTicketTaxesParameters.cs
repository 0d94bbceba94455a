/*
 * Describes a request for an event's tax list: an optional event Guid, a ShoppingCartTypes value
 * and one nested ticket block.
 */
using ESPORT.Enums;
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class EventTaxesListTicketInputParameters {
        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class EventTaxesListInputParameters : GeneralInputParameters {
        [DataMember]
        public Guid? EventId { get; set; }

        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        /// <summary>
        /// Ticket is a single object here, not a collection as in the seating and typology
        /// requests.
        /// </summary>
        [DataMember]
        public EventTaxesListTicketInputParameters Ticket { get; set; }
    }
}
