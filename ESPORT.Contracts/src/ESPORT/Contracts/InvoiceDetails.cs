/*
 * Data contract for one invoice line: a Description string and a non-nullable decimal Value.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class InvoiceDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
