namespace Shared.Integration.Lorriria.Data
{
    using System;
    using Shared.Integration.Interfaces.Data;
    using Shared.Integration.Enums;

    /// <summary>
    ///     SIG datastructure for entity.
    /// </summary>
    public class LorririaEntity : IDataEntity
    {        
        /// <summary>
        /// Gets or sets the "AddressFirst"
        /// </summary>
        public string AddressFirst { get; set; }

        /// <summary>
        /// Gets or sets the "AddressSecond"
        /// </summary>
        public string AddressSecond { get; set; }

        /// <summary>
        /// Gets or sets the "BirthDay"
        /// </summary>
        public DateTime? BirthDay { get; set; }

        /// <summary>
        /// Gets or sets the "CardNumber"
        /// </summary>
        public string CardNumber { get; set; }

        /// <summary>
        /// Gets or sets the "Country"
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the "District"
        /// </summary>
        public string District { get; set; }

        /// <summary>
        /// Gets or sets the "EmailFirst"
        /// </summary>
        public string EmailFirst { get; set; }

        /// <summary>
        /// Gets or sets the "EmailSecond"
        /// </summary>
        public string EmailSecond { get; set; }

        /// <summary>
        /// Gets or sets the "EntityType"
        /// </summary>
        public EntityClass EntityType { get; set; }

        /// <summary>
        /// Gets or sets the "ExternalID"
        /// </summary>
        public string ExternalID { get; set; }

        /// <summary>
        /// Gets or sets the "FullName"
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Gets or sets the "IBAN"
        /// </summary>
        public string IBAN { get; set; }

        /// <summary>
        /// Gets or sets the "ID"
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the "IdentityDocNumber"
        /// </summary>
        public string IdentityDocNumber { get; set; }

        /// <summary>
        /// Gets or sets the "IdentityDocType"
        /// </summary>
        public IdentityDocumentType IdentityDocType { get; set; }

        /// <summary>
        /// Gets or sets the "Locality"
        /// </summary>
        public string Locality { get; set; }

        /// <summary>
        /// Gets or sets the "MaritalStatus"
        /// </summary>
        public MaritalStatusType MaritalStatus { get; set; }

        /// <summary>
        /// Gets or sets the "MemberID"
        /// </summary>
        public string MemberID { get; set; }

        /// <summary>
        /// Gets or sets the "PhoneFirst"
        /// </summary>
        public string PhoneFirst { get; set; }

        /// <summary>
        /// Gets or sets the "PhoneSecond"
        /// </summary>
        public string PhoneSecond { get; set; }

        /// <summary>
        /// Gets or sets the "Photo"
        /// </summary>
        public byte[] Photo { get; set; }        

        /// <summary>
        /// Gets or sets the "PostalCode"
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets the "Sex"
        /// </summary>
        public GenderType Sex { get; set; }

        /// <summary>
        /// Gets or sets the "ShortName"
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Gets or sets the "StreetType"
        /// </summary>
        public string StreetType { get; set; }

        /// <summary>
        /// Gets or sets the "VatNo"
        /// </summary>
        public string VatNo { get; set; }


        /// <summary>
        /// Gets or sets the "Segment"
        /// </summary>
        public int? Segment { get; set; }
    }
}
