/*
 * Payment-method lookup for a shopping cart whose id is a string. GetAll is false unless the
 * payload sets it.
 */
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    [DataContract]
    public class PaymentMethodsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string ShoppingCartId { get; set; }

        [DataMember]
        public ShoppingCartTypes Type { get; set; }

        [DataMember]
        public bool GetAll { get; set; }
    }
}
