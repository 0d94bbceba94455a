/*
 * Defines the XML payload for sending an entity. XISConnectEntityContainer wraps one
 * XISConnectEntity as entityWSC next to a contextWSC credentials block. The entity implements
 * IDataEntity, but most interface members are excluded from XML. String properties ending in Local
 * carry birth date, gender, marital status and identity type as text, and nothing here fills them
 * from the typed members. VatNo is not serialized, so the XML carries a tax number only inside the
 * Identifications list.
 */
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("dataWSC")]
    public class XISConnectEntityContainer
    {
        [XmlElement("entityWSC")]
        public XISConnectEntity DataEntity { get; set; }

        /// <summary>
        /// A public field preset to the shared credentials singleton, so every serialized container
        /// carries the same context without callers assigning it.
        /// </summary>
        [XmlElement("contextWSC")]
        public XISConnectCredentials Credentials = XISConnectCredentials.SingleInstance;
    }

    /// <summary>
    /// Every serialized member has an Order, and XmlSerializer requires Order on all element
    /// members once any member has one. A new element therefore needs its own number, and the
    /// numbers 0 to 15 fix the order of elements in the output.
    /// </summary>
    [XmlRoot("entityWSC")]
    public class XISConnectEntity : IDataEntity
    {
        #region Exclude From XML

        /// <summary>
        /// NOT Used in XIS-LCO 10.1.3
        /// </summary>
        [XmlIgnore]
        public string ID { get; set; }

        /// <summary>
        /// Value changed by Serialization
        /// </summary>
        [XmlIgnore]
        public EntityClass EntityType { get; set; }

        /// <summary>
        /// The e-mail, phone and address members in this region are not written out. In the XML,
        /// contact data appears only as the Contacts list.
        /// </summary>
        [XmlIgnore]
        public string EmailFirst { get; set; }

        [XmlIgnore]
        public string EmailSecond { get; set; }

        [XmlIgnore]
        public string PhoneFirst { get; set; }

        [XmlIgnore]
        public string PhoneSecond { get; set; }

        [XmlIgnore]
        public string AddressFirst { get; set; }

        [XmlIgnore]
        public string AddressSecond { get; set; }

        [XmlIgnore]
        public string PostalCode { get; set; }

        [XmlIgnore]
        public string Locality { get; set; }

        [XmlIgnore]
        public string District { get; set; }

        [XmlIgnore]
        public string StreetType { get; set; }

        /// <summary>
        /// Excluded from XML; the birthDate element comes from BirthDayLocal, which must be filled
        /// separately.
        /// </summary>
        [XmlIgnore]
        public DateTime? BirthDay { get; set; }

        /// <summary>
        /// Value changed by Serialization
        /// </summary>
        [XmlIgnore]
        public GenderType Sex { get; set; }

        /// <summary>
        /// Value changed by Serialization
        /// </summary>
        [XmlIgnore]
        public MaritalStatusType MaritalStatus { get; set; }

        /// <summary>
        /// Value changed by Serialization
        /// </summary>
        [XmlIgnore]
        public IdentityDocumentType IdentityDocType { get; set; }

        [XmlIgnore]
        public string ExternalID { get; set; }

        [XmlIgnore]
        public string MemberID { get; set; }

        [XmlIgnore]
        public string CardNumber { get; set; }

        [XmlIgnore]
        public string IBAN { get; set; }

        /// <summary>
        /// Photo bytes and Segment are never serialized, so they do not reach the service through
        /// this class.
        /// </summary>
        [XmlIgnore]
        public byte[] Photo { get; set; }

        [XmlIgnore]
        public int? Segment { get; set; }

        #endregion Exclude From XML

        #region Public Properties

        /// <summary>
        /// INT, EXT
        /// </summary>
        [XmlElement(ElementName = "pKey", Order = 0)]
        public string Key { get; set; } //pkey = NULL para INSERTs = "2314"  apos o insert para UPDATES

        /// <summary>
        /// cod_retalhista; agent_code = "1"
        /// </summary>
        [XmlElement(ElementName = "type", Order = 1)] // type = "agent"
        public string EntityCategory { get; set; }

        [XmlElement(ElementName = "shortName", Order = 2)]
        public string ShortName { get; set; }

        [XmlElement(ElementName = "name", Order = 3)]
        public string FullName { get; set; }

        /// <summary>
        /// f_coletiva=0; f_coletiva=1
        /// </summary>
        [XmlElement(ElementName = "personType", Order = 4)]
        public string PersonType { get; set; }

        /// <summary>
        /// PT; null
        /// </summary>
        [XmlElement(ElementName = "country", Order = 5)]
        public string Country { get; set; }

        /// <summary>
        /// BI; null
        /// </summary>
        [XmlElement(ElementName = "identityType", Order = 6)]
        public string IdentityDocTypeLocal { get; set; }
        
        /// <summary>
        /// n_documento; null
        /// </summary>
        [XmlElement(ElementName = "identityNumber", Order = 7)]
        public string IdentityDocNumber { get; set; }
        
        /// <summary>
        /// nif
        /// </summary>
        [XmlIgnore]
        public string VatNo { get; set; }

        /// <summary>
        /// f_coletiva=0
        /// </summary>
        [XmlElement(ElementName = "firstName", Order = 8)]
        public string FirstName { get; set; }

        /// <summary>
        /// f_coletiva=0
        /// </summary>
        [XmlElement(ElementName = "surname", Order = 9)]
        public string SurName { get; set; }

        /// <summary>
        /// f_nascimento; null
        /// </summary>
        [XmlElement(ElementName = "birthDate", Order = 10)]
        public string BirthDayLocal { get; set; }

        /// <summary>
        /// f_coletiva=0; M
        /// </summary>
        [XmlElement(ElementName = "gender", Order = 11)]
        public string SexLocal { get; set; }

        /// <summary>
        /// casado; null
        /// </summary>
        [XmlElement(ElementName = "maritalStatus", Order = 12)]
        public string MaritalStatusLocal { get; set; }
        
        /// <summary>
        /// {"Primavera ERP", "1", "1", "2"}...
        /// </summary>
        [XmlElement("entityOtherSystemWSC", Order = 13)]
        public List<XISConnectEntityOtherSystem> ExternalSystems { get; set; }

        /// <summary>
        /// Each contact, like each external system and each identification, is a repeated element
        /// directly under entityWSC with no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "contactInfoWSC", Order = 14)]
        public List<XISConnectContactInfo> Contacts { get; set; }

        [XmlElement(ElementName = "entityIdentificationNumberWSC", Order = 15)]
        public List<XISConnectEntityIdentification> Identifications { get; set; }

        #endregion Public Properties
    }
}
