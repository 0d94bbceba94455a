/*
 * Describes a seat-selection request: integer seat ids, an optional event Guid, a
 * ShoppingCartTypes value and a collection of ticket blocks with app type, device id and language.
 */
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class SelectSeatTicketInputParameters {
        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class SelectSeatInputParameters : GeneralInputParameters {
        [DataMember]
        public int[] SeatIds { get; set; }

        /// <summary>
        /// The wire name is eventId in lower camel case, unlike EventId in the other request
        /// contracts.
        /// </summary>
        [DataMember]
        public Guid? eventId { set; get; }

        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public IEnumerable<SelectSeatTicketInputParameters> Ticket { get; set; }
    }
}
