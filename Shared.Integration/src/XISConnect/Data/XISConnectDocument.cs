/*
 * Describes the XML shape of a document exchanged as documentWSC while implementing IDataDocument.
 * Dates travel as text in DateLocal and ExternalDateLocal. The DateTime? members Date and
 * ExternalDate are excluded from XML, and nothing here converts between the two forms, so the
 * string forms must be filled before serializing. The content travels nested as
 * documentContentWSC, and the members in the exclusion region exist only for the interface.
 */
using Shared.Integration.Common;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("documentWSC")]
    public class XISConnectDocument : IDataDocument
    {
        #region Public Properties

        [XmlElement(ElementName = "pKey")] // RC280 - DocID
        public string ExternalID { get; set; }

        [XmlElement(ElementName = "documentType")] // RC310 - Doctype
        public string DocType { get; set; }   // F

        [XmlElement(ElementName = "number")] // RC91 - DocTable
        public string Number { get; set; }    // INT60022642008723

        [XmlElement(ElementName = "description")]  // RC302 - DocInfo2
        public string Description { get; set; }   // Lorem ipsum dolor sit amet, consectetuer adipiscing elit. Aenean commodo ligula eget dolor.

        [XmlIgnore]
        public DateTime? Date { get; set; }

        [XmlElement(ElementName = "date")]  // RC303 - DocListDate1
        public string DateLocal { get; set; }    // 99999999

        [XmlIgnore]
        public DateTime? ExternalDate { get; set; }

        [XmlElement(ElementName = "dateExternal")]  // RC324 - DocExtDate
        public string ExternalDateLocal { get; set; }    // 99999999

        /// <summary>
        /// ID is written as numberExternal and ExternalID as pKey, so the property names do not
        /// follow the element names.
        /// </summary>
        [XmlElement(ElementName = "numberExternal")]  // RC325 - DocErpId
        public string ID { get; set; }    // INT60022642008723

        [XmlElement(ElementName = "entityPKey")]  // RC250 - DocCustomerItemItemID
        public string EntityID { get; set; }    // 88888888999

        [XmlElement(ElementName = "documentContentWSC")]
        public XISConnectDocumentContent Content { get; set; }

        /// <summary>
        /// Each list item becomes its own additionalDataWSC element directly under documentWSC,
        /// with no wrapping element, and a null list writes none.
        /// </summary>
        [XmlElement(ElementName = "additionalDataWSC")]
        public List<XISConnectAdditionalData> AdditionalData { get; set; }

        #endregion Public Properties

        #region Exclude From XML

        [XmlIgnore]
        public DocumentClass DocumentType { get; set; }

        [XmlIgnore]
        public string ContentID { get; set; }

        [XmlIgnore]
        public string ContentName { get; set; }

        [XmlIgnore]
        public string ContentMimeType { get; set; }

        [XmlIgnore]
        public string ContentBase64 { get; set; }

        [XmlIgnore]
        public byte[] ContentBytes { get; set; }

        [XmlIgnore]
        public IEnumerable<IDataConsent> ConsentValues { get; set; }

        #endregion Exclude From XML
    }
}
