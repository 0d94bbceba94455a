/*
 * Describes one blacklisted email entry: its listing state, the Emp and application it belongs to,
 * any unsubscribe reason and its consents. BlackListOperationResult returns a list of these.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information about a bk list email
    /// </summary>
    [DataContract]
    public class BlackListUnit
    {
        [DataMember] public short Originator { get; set; }
        [DataMember] public string BlackListID { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public bool IsListed { get; set; }
        [DataMember] public bool GlobalBlack { get; set; }
        [DataMember] public int EmpID { get; set; }
        [DataMember] public string EmpPais { get; set; }
        [DataMember] public string EmpNIF { get; set; }
        [DataMember] public string EmpName { get; set; }
        [DataMember] public int AppID { get; set; }
        [DataMember] public int EsId { get; set; }
        /// <summary>
        /// Null leaves the unsubscribe reference unset; UnSubscribeDescription is a separate field
        /// and is not checked against this ID.
        /// </summary>
        [DataMember] public int? UnSubscribeID { get; set; }
        [DataMember] public string UnSubscribeDescription { get; set; }
        /// <summary>
        /// Since and Result are free-form strings, so this type enforces no date or status format.
        /// </summary>
        [DataMember] public string Since { get; set; }
        [DataMember] public string Result { get; set; }
        [DataMember] public List<BlackListConsent> Consents { get; set; }
    }
}
