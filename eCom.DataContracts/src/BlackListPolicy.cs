/*
 * Gathers the Emp contact and DPO details, logo, global sentence, consents, unsubscribe options
 * and an application map needed to build a blacklist policy file. BlackListPolicy is the
 * serialized contract, and BlackListUnsubscribe supplies the entries in its Unsubscribes list.
 * Neither type holds any logic; every list and the dictionary start as null until the caller sets
 * them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information required for blacklist policy file generation
    /// </summary>
    [DataContract]
    public class BlackListPolicy
    {
        [DataMember] public short Originator { get; set; }
        [DataMember] public int EmpID { get; set; }
        [DataMember] public string EmpPais { get; set; }
        [DataMember] public string EmpNIF { get; set; }
        [DataMember] public string EmpName { get; set; }
        [DataMember] public string EmpIntro { get; set; }
        [DataMember] public string EmpAddress { get; set; }
        [DataMember] public string EmpEmail { get; set; }
        [DataMember] public string EmpPhone { get; set; }
        [DataMember] public string EmpPrivatePolicyLink { get; set; }
        [DataMember] public string EmpDpoName { get; set; }
        [DataMember] public string EmpDpoPhone { get; set; }
        [DataMember] public string EmpDpoEmail { get; set; }
        [DataMember] public string EmpGlobalSentence { get; set; }
        [DataMember] public bool GlobalBlack { get; set; }
        [DataMember] public string EmpLogoB64 { get; set; }                 // Company logo in base64
        [DataMember] public List<BlackListConsent> Consents { get; set; }
        [DataMember] public List<BlackListUnsubscribe> Unsubscribes { get; set; }
        /// <summary>
        /// Maps an int key to a string; as a Dictionary it cannot hold duplicate keys, and it
        /// serializes as a sequence of key/value pairs.
        /// </summary>
        [DataMember] public Dictionary<int, string> Applications { get; set; }
    }

    /// <summary>
    /// Has no [DataContract] or [DataMember] attributes, unlike the contracts around it; Order is
    /// only stored here and nothing in this type sorts by it.
    /// </summary>
    public class BlackListUnsubscribe : IComUnsubscribe
    {
        public int ID { get; set; }
        public bool IsActive { get; set; }
        public int Order { get; set; }
        public string Description { get; set; }
    }
}
