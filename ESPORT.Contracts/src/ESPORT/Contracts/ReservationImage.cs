using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Reservation Image
    /// </summary>
    [DataContract]
    public class ReservationImage
    {
        /// <summary>
        /// Id of the Image
        /// </summary>
        [DataMember]
        public Guid? Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        
        /// <summary>
        /// Image base64
        /// </summary>
        [DataMember]
        public string Image { get; set; }

    }
}
