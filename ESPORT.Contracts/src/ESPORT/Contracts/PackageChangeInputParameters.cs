/*
 * Package swap request. Both ids are non-nullable ints, so an omitted one deserializes as 0.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class PackageChangeInputParameters : GeneralInputParameters
    {
        [DataMember]
        public int OldPackageId { get; set; }

        [DataMember]
        public int NewPackageId { get; set; }
    }
}
