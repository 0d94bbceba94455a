using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Card payment data
    /// </summary>
    public class CreditCard
    {
        /// <summary>
        /// Billing or shipping address of a card payment
        /// </summary>
        [DataContract]
        public class AddressInfo
        {
            [DataMember]
            public string Address { get; set; }

            [DataMember]
            public string City { get; set; }

            [DataMember]
            public string Country { get; set; }

            [DataMember]
            public string Locality { get; set; }

            [DataMember]
            public string PostalCode { get; set; }
        }
    }
}
