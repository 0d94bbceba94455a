/*
 * Per-group send statistics for one EmpID and EsID, serialized as a plain data contract.
 */
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Communication methods for eCom
    /// </summary>
    [DataContract]
    public class ComStatistics : IComStatistics
    {
        [DataMember] public int ID { get; set; }
        [DataMember] public string Group { get; set; }
        [DataMember] public int EmpID { get; set; }
        [DataMember] public int EsID { get; set; }
        /// <summary>
        /// Total, Success, Failed and BlackListed are independent counters; nothing here derives
        /// Total from the others or checks that they add up.
        /// </summary>
        [DataMember] public int Total { get; set; }
        [DataMember] public int Success { get; set; }
        [DataMember] public int Failed { get; set; }
        [DataMember] public int BlackListed { get; set; }
    }
}
