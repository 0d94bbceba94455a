/*
 * Plain data carrier implementing IDataEntity that holds an entity's address, contact, identity,
 * banking and payment fields as settable properties, with no logic or validation of its own.
 */
using System;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.WsPrimavera.Data
{
    public class WsPriEntity : IDataEntity
    {
        public string AddressFirst { get; set; }

        public string AddressSecond { get; set; }

        /// <summary>
        /// Nullable, so a record without a birth date holds null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? BirthDay { get; set; }

        public string CardNumber { get; set; }

        public string Country { get; set; }

        public string District { get; set; }

        public string EmailFirst { get; set; }

        public string EmailSecond { get; set; }

        /// <summary>
        /// Unset enum properties here, like Sex and MaritalStatus, hold their enum's zero value.
        /// </summary>
        public EntityClass EntityType { get; set; }

        public string ExternalID { get; set; }

        public string FullName { get; set; }

        public string IBAN { get; set; }

        public string ID { get; set; }

        public string IdentityDocNumber { get; set; }

        public IdentityDocumentType IdentityDocType { get; set; }

        public string Locality { get; set; }

        public MaritalStatusType MaritalStatus { get; set; }

        public string MemberID { get; set; }

        public string PhoneFirst { get; set; }

        public string PhoneSecond { get; set; }

        /// <summary>
        /// The auto-property keeps the assigned array reference, so later edits to the caller's
        /// array show through.
        /// </summary>
        public byte[] Photo { get; set; }

        public string PostalCode { get; set; }

        public GenderType Sex { get; set; }

        public string ShortName { get; set; }

        public string StreetType { get; set; }

        public string VatNo { get; set; }

        /// <summary>
        /// Defaults to false when never assigned.
        /// </summary>
        public bool PessoaSingular { get; set; }

        public string ModoPag { get; set; }

        public string CondPag { get; set; }

        public string Moeda { get; set; }

        /// <summary>
        /// Nullable, so null can mark a missing segment apart from zero.
        /// </summary>
        public int? Segment { get; set; }
    }
}
