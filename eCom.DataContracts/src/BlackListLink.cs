/*
 * Carries one email address linked to the Emp fields and an AppID, with a message reference, an
 * optional unsubscribe reference and the consent list; it is a plain serializable container with
 * no logic.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using eCom.Interfaces;

namespace eCom.DataContracts
{
    /// <summary>
    /// Title.: Information returned to blacklist policy file (created from a mail)
    /// </summary>
    [DataContract]
    public class BlackListLink
    {
        [DataMember] public short Originator { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public int MsgID { get; set; }
        [DataMember] public int EmpID { get; set; }
        [DataMember] public string EmpPais { get; set; }
        [DataMember] public string EmpNIF { get; set; }
        [DataMember] public int AppID { get; set; }
        [DataMember] public bool GlobalBlack { get; set; }
        /// <summary>
        /// Kept as a string, so the type enforces no date format.
        /// </summary>
        [DataMember] public string TimeStamp { get; set; }
        /// <summary>
        /// Nullable, so an unset unsubscribe reference stays distinct from an ID of 0.
        /// </summary>
        [DataMember] public int? UnSubscribeId { get; set; }
        [DataMember] public List<BlackListConsent> Consents { get; set; }
    }
}
