/*
 * Request contract for app-user calls built on GeneralInputParameters, so its Language is
 * normalized by the base getter. UserAction takes a value of the UserActions type, and every other
 * member is optional and is not validated here. Search embeds an AppUserSearch object alongside
 * the flat fields.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AppUserParameters : GeneralInputParameters
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string LoginProvider { get; set; }

        [DataMember]
        public string ProviderKey { get; set; }

        [DataMember]
        public string CountryId { get; set; }

        [DataMember]
        public string VAT { get; set; }

        [DataMember]
        public string CardId { get; set; }

        /// <summary>
        /// EmailConfirmed, IsPasswordEncrypted, ToSendCode, FindAddress, SearchOnly and SSOSearch
        /// are plain bools, so each arrives as false when omitted.
        /// </summary>
        [DataMember]
        public bool EmailConfirmed { get; set; }

        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// IsPasswordEncrypted is only a flag; nothing in this class changes Password or uses
        /// EncryptionKey based on it.
        /// </summary>
        [DataMember]
        public bool IsPasswordEncrypted { get; set; }

        [DataMember]
        public string EncryptionKey { get; set; }

        [DataMember]
        public string SessionId { get; set; }

        [DataMember]
        public string OldPassword { get; set; }

        [DataMember]
        public UserActions UserAction { get; set; }

        /// <summary>
        /// IndId is nullable and stays null when omitted, unlike the plain bool flags.
        /// </summary>
        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public string ResetPassURL { get; set; }

        [DataMember]
        public bool ToSendCode { get; set; }

        [DataMember]
        public bool FindAddress { get; set; }

        [DataMember]
        public AppUserSearch Search { get; set; }

        [DataMember]
        public bool SearchOnly { get; set; }

        [DataMember]
        public bool SSOSearch { get; set; }

        [DataMember]
        public string MemberNumber { get; set; }
    }
}
