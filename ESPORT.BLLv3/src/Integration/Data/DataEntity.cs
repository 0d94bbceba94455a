/*
 * Holds the identity, contact, identity-document, address, banking and membership data of one
 * entity as a plain property bag behind IDataEntity. It has no logic and checks no values, so any
 * field can be left unset: null for strings, bytes and nullables, and the default enum value for
 * the enum fields.
 */
using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;
using System;

namespace ESPORT.BLLv3.Integration.Data
{
    public class DataEntity : IDataEntity
    {
        public string ID { get; set; }
        public EntityClass EntityType { get; set; }
        public string Country { get; set; }
        public string FullCountry { get; set; }
        public string VatNo { get; set; }
        /// <summary>
        /// Nullable, so an unknown birth date stays null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? BirthDay { get; set; }
        public string FullName { get; set; }
        public string ShortName { get; set; }
        public string EmailFirst { get; set; }
        public string EmailSecond { get; set; }
        public string PhoneFirst { get; set; }
        public string PhoneSecond { get; set; }
        /// <summary>
        /// Raw image bytes kept in memory; null unless set.
        /// </summary>
        public byte[] Photo { get; set; }
        public IdentityDocumentType IdentityDocType { get; set; }
        public string IdentityDocNumber { get; set; }
        public GenderType Sex { get; set; }
        public MaritalStatusType MaritalStatus { get; set; }
        public string ExternalID { get; set; }
        public string IBAN { get; set; }
        public string AddressFirst { get; set; }
        public string AddressSecond { get; set; }
        public string PostalCode { get; set; }
        public string CardNumber { get; set; }
        public string MemberID { get; set; }
        public string Locality { get; set; }
        public string District { get; set; }
        public string StreetType { get; set; }
        /// <summary>
        /// Nullable, so "no segment" can be told apart from segment zero.
        /// </summary>
        public int? Segment { get; set; }

    }
}
