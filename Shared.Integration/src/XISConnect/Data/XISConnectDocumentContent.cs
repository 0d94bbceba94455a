/*
 * Carries document content as documentContentWSC, writing pKey, name, uuid and content in that
 * order. Only the base64 text is serialized, while ContentBytes, Description and MimeType are not.
 * PrepareContent therefore has to run before serializing, so that ContentBase64 is filled from the
 * bytes.
 */
using Shared.Integration.Interfaces.Data;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("documentContentWSC")]
    public class XISConnectDocumentContent : IDataContent
    {
        #region Public Properties

        [XmlElement(ElementName = "pKey", Order = 1)] // <pKey>9028</pKey>
        public string ID { get; set; }

        [XmlElement(ElementName = "name", Order = 2)] // <name></name> 
        public string Name { get; set; }

        [XmlElement(ElementName = "uuid", Order = 3)] // <uuid></uuid>
        public string UUID { get; set; }

        [XmlElement(ElementName = "content", Order = 4)] // <content>zzz</content>
        public string ContentBase64 { get; set; }

        #endregion Public Properties

        #region Exclude From XML

        [XmlIgnore]
        public byte[] ContentBytes { get; set; }

        [XmlIgnore]
        public string Description { get; set; }

        [XmlIgnore]
        public string MimeType { get; set; }

        #endregion Exclude From XML

        #region Public Methods

        /// <summary>
        /// Returns true when ContentBase64 already holds non-blank text, leaving that text as it is
        /// even if ContentBytes differ, or when the bytes were encoded into it. Returns false when
        /// neither is present. An empty byte array encodes to an empty string and still returns
        /// true.
        /// </summary>
        public bool PrepareContent()
        {
            var result = false;

            if (!string.IsNullOrWhiteSpace(ContentBase64))
            {
                result = true;
            }
            else if (ContentBytes != null)
            {
                try
                {
                    ContentBase64 = System.Convert.ToBase64String(ContentBytes);
                    result = true;
                }
                catch (System.Exception)
                {
                    result = false;
                }
            }

            return result;
        }

        #endregion Public Methods
    }
}
