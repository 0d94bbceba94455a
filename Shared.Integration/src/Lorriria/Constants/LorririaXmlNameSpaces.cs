using System.Xml.Linq;

namespace Shared.Integration.Lorriria.Constants
{
    /// <summary>
    ///     Webservice namespaces definitions used by the WS operations.
    /// </summary>
    public static class LorririaXmlNameSpaces
    {
        /// <summary>
        /// Soap namesspace
        /// </summary>
        public static readonly XNamespace soapenv = @"http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Gets the xsi namespace
        /// </summary>
        public static readonly XNamespace xsi = @"http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Gets the xsd namespace
        /// </summary>
        public static readonly XNamespace xsd = @"http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// Gets the Erp ace namespace
        /// </summary>
        public static readonly XNamespace ace = @"http://ACE";


        /// <summary>
        /// Soap encoding namespace
        /// </summary>
        public static readonly XNamespace encoding = @"http://schemas.xmlsoap.org/soap/encoding/";

    }
}
