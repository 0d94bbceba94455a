/*
 * Describes one contact of an entity as XML for XmlSerializer, with each property written as a
 * child element under the name in its attribute. Postal contacts use the address fields, while
 * phone and email contacts carry their value in Info. The entity integrator builds lists of these
 * and sends them inside an entity.
 */
namespace Shared.Integration.XISConnect.Data
{
    using System.Xml.Serialization;

    /// <summary>
    /// The root name is the same as the element name that the container and the list give to each
    /// item, so one contact has the same shape wherever it appears.
    /// </summary>
    [XmlRoot("contactInfoWSC")]
    public class XISConnectContactInfo
    {
        [XmlElement("pKey")]
        public string Key { get; set; }

        [XmlElement("entityPKey")]
        public string EntityID { get; set; }

        // 0 - Indiviudal
        // 1 - Entidade
        [XmlElement("entityType")]
        public string EntityType { get; set; }

        [XmlElement("entityCode")]
        public string EntityCode { get; set; }

        [XmlElement("entityShortName")]
        public string EntityShortName { get; set; }

        [XmlElement("entityName")]
        public string EntityName { get; set; }

        [XmlElement("entityCountry")]
        public string EntityCountry { get; set; }

        [XmlElement("entityIdentityType")]
        public string EntityIdentityType { get; set; }

        [XmlElement("entityIdentityNumber")]
        public string EntityIdentityNumber { get; set; }

        // 1 - Endereco Postal
        // 3 - Telefone
        // 4 - Fax
        // 5 - Email
        [XmlElement("type")]
        public string ContactType { get; set; }

        // termos predefinidos
        // Principal
        // Secundario
        [XmlElement("designation")]
        public string Designation { get; set; }

        // email ou telefone
        [XmlElement("info")]
        public string Info { get; set; }

        // usado se o contacto for a morada
        // endereco completo
        [XmlElement("info2")]
        public string Info2 { get; set; }

        [XmlElement("streetType")]
        public string StreetType { get; set; }

        [XmlElement("door")]
        public string Door { get; set; }

        [XmlElement("floor")]
        public string Floor { get; set; }

        /// <summary>
        /// The entity integrator fills Place from the entity's locality and City from its district.
        /// </summary>
        [XmlElement("place")]
        public string Place { get; set; }

        [XmlElement("city")]
        public string City { get; set; }

        [XmlElement("zipCode")]
        public string ZipCode { get; set; }

        [XmlElement("country")]
        public string Country { get; set; }

        // Pode ser usado para outro tipo de contacto, como um telemovel
        // Valores predefinidos no WSC
        [XmlElement("description")]
        public string Description { get; set; }

        /// <summary>
        /// A bool is always serialized, so an unset value goes out as false.
        /// </summary>
        [XmlElement("firstChoice")]
        public bool IsFirstChoice { get; set; }

        /// <summary>
        /// The entity integrator sets this only when the source phone or email is blank, and it
        /// then also overwrites Info with a placeholder.
        /// </summary>
        [XmlElement("remove")]
        public bool IsForRemove { get; set; }
    }
}
