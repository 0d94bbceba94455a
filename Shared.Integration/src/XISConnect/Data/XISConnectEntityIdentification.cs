/*
 * Holds one identification number of an entity, written as entityIdentificationNumberWSC. The type
 * of the number is given as a code, a name and a short name. An entity carries these as a list, so
 * it can hold several.
 */
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("entityIdentificationNumberWSC")]
    public class XISConnectEntityIdentification
    {
        [XmlElement("pKey")]
        public string Key { get; set; }

        [XmlElement("number")]// nif
        public string Number { get; set; }

        [XmlElement("identificationNumberType")]
        public string IdentificationNumberType { get; set; }

        [XmlElement("identificationNumberTypeName")]
        public string IdentificationNumberTypeName { get; set; }

        [XmlElement("identificationNumberTypeShortName")]
        public string IdentificationNumberTypeShortName { get; set; }
    }
}
