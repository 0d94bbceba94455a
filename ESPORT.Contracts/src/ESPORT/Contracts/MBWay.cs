using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// MB WAY data
    /// </summary>
    [DataContract]
    public class MBWay
    {
        /// <summary>
        /// Phone number
        /// </summary>
        [DataMember]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Sibs Id - do not fill, is read-automatically on checkout process
        /// </summary>
        [DataMember]
        public string SIBSId { get; set; }
    }
}
