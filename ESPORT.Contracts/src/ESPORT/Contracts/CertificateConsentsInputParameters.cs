/*
 * Request contract that adds one center identifier, CenId, to the shared input parameters.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CertificateConsentsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string CenId { get; set; }
    }
}
