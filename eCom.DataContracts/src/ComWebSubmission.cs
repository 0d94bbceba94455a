/*
 * Summary of one submitted group: per-message ComWebResult entries plus overall counts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Communication methods for eCom
    /// </summary>
    [DataContract]
    public class ComWebSubmission
    {
        [DataMember] public string GroupID { get; set; }
        [DataMember] public List<ComWebResult> Details { get; set; }
        /// <summary>
        /// Total, Succeed and Failed are stored values, not computed from Details, so whoever fills
        /// the object must keep them in step.
        /// </summary>
        [DataMember] public int Total { get; set; }
        [DataMember] public int Succeed { get; set; }
        [DataMember] public int Failed { get; set; }
    }
}
