/*
 * Debt query filters. DebtDate is a raw string, and a null MinHierarchyLevel is a different value
 * from 0.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class DebtsInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string DebtDate { get; set; }

        [DataMember]
        public short? MinHierarchyLevel { get; set; }
    }
}
