using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// A null Status leaves the shopping status unset, unlike a non-nullable enum.
    /// </summary>
    [DataContract]
    public class UserShoppingInputParameters : GeneralInputParameters
    {
        [DataMember]
        public ShoppingCartStatus? Status { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Date { get; set; }
    }
}
