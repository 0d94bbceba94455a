/*
 * Adds four string members, VATNumber, Barcode, BarcodeCompanion and Key, to the shared
 * GeneralInputParameters members, with no format checks.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserCardInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string VATNumber { get; set; }

        [DataMember]
        public string Barcode { get; set; }

        [DataMember]
        public string BarcodeCompanion { get; set; }

        [DataMember]
        public string Key { get; set; }
    }
}
