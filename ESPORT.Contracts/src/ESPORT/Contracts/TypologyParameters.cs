/*
 * Describes a typology request: an event id, a ShoppingCartTypes value and a collection of ticket
 * blocks with app type, device id and language.
 */
using ESPORT.Enums;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class TypologyTicketInputParameters {
        [DataMember]
        public short? AppType { get; set; }

        [DataMember]
        public int? DeviceId { get; set; }

        [DataMember]
        public string Language { get; set; }
    }

    [DataContract]
    public class TypologyInputParameters : GeneralInputParameters {
        /// <summary>
        /// Carried as a string, unlike the Guid? EventId of the tax request, so the serializer
        /// accepts any text here.
        /// </summary>
        [DataMember]
        public string EventId { get; set; }

        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public IEnumerable<TypologyTicketInputParameters> Ticket { get; set; }
    }
}
