using System.Runtime.Serialization;

namespace RALNENOR.Contracts
{
    [DataContract]
    public class CertificateConsentsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string CenId { get; set; }
    }
}
