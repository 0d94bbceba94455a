/*
 * Web-service form of a single communication message, carrying addressing, subject and body, a
 * schedule window, pricing and priority values, an optional consent reference and base64
 * attachments as one serializable object. It holds no logic, so every field is stored exactly as
 * the caller sets it.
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
    public class ComWebMessage
    {
        [DataMember] public ComMessageType MessageType { get; set; }
        [DataMember] public string ID { get; set; }
        [DataMember] public string GroupID { get; set; }
        [DataMember] public string UserID { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string EmpPais { get; set; }
        [DataMember] public string EmpNIF { get; set; }
        [DataMember] public string From { get; set; }
        /// <summary>
        /// To, Cc and Bcc are single strings; nothing in this type splits them into separate
        /// addresses.
        /// </summary>
        [DataMember] public string To { get; set; }
        [DataMember] public string Cc { get; set; }
        [DataMember] public string Bcc { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public string Body { get; set; }
        /// <summary>
        /// Dates and hours are separate strings, so this type does not parse or validate the
        /// schedule window.
        /// </summary>
        [DataMember] public string StartDate { get; set; }
        [DataMember] public string EndDate { get; set; }
        [DataMember] public string StartHour { get; set; }
        [DataMember] public string EndHour { get; set; }
        [DataMember] public string Fields { get; set; }
        /// <summary>
        /// A double, so fractional prices carry binary floating-point rounding.
        /// </summary>
        [DataMember] public double Price { get; set; }
        [DataMember] public int EsID { get; set; }
        [DataMember] public int ComClass { get; set; }
        [DataMember] public int Priority { get; set; }
        [DataMember] public int EmpID { get; set; }
        [DataMember] public int ProdID { get; set; }
        /// <summary>
        /// ConsID and ConsImplicit are nullable, so a message without a consent reference stays
        /// distinct from ID 0 or false.
        /// </summary>
        [DataMember] public int? ConsID { get; set; }
        [DataMember] public bool? ConsImplicit { get; set; }
        [DataMember] public string LogoBase64 { get; set; }
        [DataMember] public string EntityType { get; set; }     // Supports different entities (MatchThePatient or eCRM)
        [DataMember] public string EntityID { get; set; }       // Supports different entities (MatchThePatient or eCRM)
        /// <summary>
        /// Attachment content travels as base64 text in ComWebAttachment rather than as the raw
        /// bytes of ComAttachment.
        /// </summary>
        [DataMember] public List<ComWebAttachment> WebAttachments { get; set; }
    }
}
