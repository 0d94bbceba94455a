using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Payment by visa 3d secure
    /// </summary>
    [DataContract]
    public class Visa3DSecure
    {
        /// <summary>
        /// <para>Optional – For Card( Visa and Mastercard ) Get Authentication URL method: Card 3DSecure number for card payments. Ex: 5123450000000008. The card Details will be fetched using this API method before payment. Visa and Mastercard Cards Only."</para>
        /// <para>Mandatory for Card( Visa and Mastercard ) Get Authentication URL, but not used in 3DSecure</para>
        /// </summary>
        [DataMember]
        public string Number { get; set; }

        /// <summary>
        /// <para>Optional – For Card( Visa and Mastercard ) Get Authentication URL method: Card 3DSecure Expiry Date. Ex: 122020. </para>
        /// <para>Mandatory for Card( Visa and Mastercard ) Get Authentication URL, but not used in 3DSecure</para>
        /// </summary>
        [DataMember]
        public string ValidTrough { get; set; }
    }
}
