using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class PortalSectionsInputParameters : GeneralInputParameters
    {
        /// <summary>
        /// Form Id (PWE Contents), Kiosk, 4500...
        /// </summary>
        [DataMember]
        public string Form { get; set; }
    }
}
