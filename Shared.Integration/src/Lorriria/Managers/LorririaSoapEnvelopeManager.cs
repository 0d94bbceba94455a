using System.Linq;
using System.Xml.Linq;

namespace Shared.Integration.Lorriria.Managers {
    /// <summary>
    /// The lorriria soap envelope manager.
    /// </summary>
    public class LorririaSoapEnvelopeManager {
        #region public Fields
        /// <summary>
        /// The Soap namespace.
        /// </summary>
        public static readonly XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
        
        /// <summary>
        /// The Xml Schema instance namespace.
        /// </summary>
        public static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// The Xml Schema namespace.
        /// </summary>
        public static readonly XNamespace xsd = "http://www.w3.org/2001/XMLSchema";

        /// <summary>
        /// The LORRIRIA (ACE) namespace.
        /// </summary>
        public static readonly XNamespace ace = "http://ACE";

        /// <summary>
        /// The LORRIRIA Erp namespace.
        /// </summary>
        public static readonly XNamespace lorriria = "http://LORRIRIA_STS_025_001";


        /// <summary>
        /// The encoding namespace.
        /// </summary>
        public static readonly XNamespace encoding = "http://schemas.xmlsoap.org/soap/encoding/";
        #endregion public Fields

        #region Public Methods
        /// <summary>
        /// Builds an empty SOAP 1.1 envelope for the ACE service, with the xsi, xsd, ace and
        /// soapenv prefixes declared on the root so that child elements serialize with those short
        /// prefixes. The Body is left empty for one of the Add methods to fill.
        /// </summary>
        public static XDocument CreateLorririaAceSoapEnvelope() {
            XDocument xdoc = new XDocument(
                new XElement(soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                    new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                    new XAttribute(XNamespace.Xmlns + "ace", ace),
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XElement(soapenv + "Header"),
                    new XElement(soapenv + "Body")
            ));

            return xdoc;
        }

        /// <summary>
        /// Adds the ACE credentials xml element to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="user">The user.</param>
        /// <param name="pass">The pass.</param>
        /// <param name="empcode">The empcode.</param>
        public static void AddAceAuthElement(XDocument doc, string user, string pass, string empcode) {
            // Takes the first Body in the document. If the document was not built by
            // CreateLorririaAceSoapEnvelope or CreateLorririaErpSoapEnvelope there may be no Body, and the
            // Add call below then throws NullReferenceException.
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            // A single XAttribute instance is passed to three elements. LINQ to XML copies an
            // attribute that already has a parent, so each element gets its own xsi:type.
            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            // Parameter order is fixed by position: in0 is the user, in1 the password and in2 the
            // company code. The child elements carry no namespace, so they serialize unqualified.
            xBody.Add(new XElement(ace + "of_validauser",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, user),
                new XElement("in1", xattr, pass),
                new XElement("in2", xattr, empcode)
            ));
        }

        /// <summary>
        /// Adds the ACE consult xml block to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="sessionId">The session id.</param>
        /// <param name="consultParam">The consult param.</param>
        public static bool AddConsultBlock(XDocument doc, string sessionId, string consultParam) {
            // Requires a Body, which only the Create*Envelope methods provide.
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            // String
            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");

            // Int
            XAttribute xint = new XAttribute(xsi + "type", "xsd:int");

            // sessionId is typed xsd:int even though it is passed as a string, so it must hold
            // digits only for the service to parse it. in0 carries the query text and in1 the
            // session.
            xBody.Add(new XElement(ace + "of_consulta",
                new XAttribute(soapenv + "encodingStyle", encoding),
                        new XElement("in0", xattr, consultParam),
                        new XElement("in1", xint, sessionId)
            ));

            return true;
        }

        /// <summary>
        /// Adds the ACE insert xml block to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="sessionId">The session id.</param>
        /// <param name="insertParam">The insert param.</param>
        public static void AddInsertBlock(XDocument doc, string sessionId, XCData insertParam) {
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            // String
            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");

            // Int
            XAttribute xint = new XAttribute(xsi + "type", "xsd:int");

            // The insert payload is passed as XCData, so markup inside it is sent as a CDATA
            // section rather than entity-escaped text.
            xBody.Add(new XElement(ace + "of_insercao",
                new XAttribute(soapenv + "encodingStyle", encoding),
                        new XElement("in0", xattr, insertParam),
                        new XElement("in1", xint, sessionId)
            ));
        }

        /// <summary>
        /// Creates the lorriria erp soap envelope.
        /// </summary>
        /// <returns></returns>
        public static XDocument CreateLorririaErpSoapEnvelope() {
            // Same shape as the ACE envelope, but it declares the lorriria namespace instead of ace.
            // The ef_* elements added later rely on that prefix.
            XDocument xdoc = new XDocument(
                new XElement(soapenv + "Envelope",
            new XAttribute(XNamespace.Xmlns + "xsi", xsi),
            new XAttribute(XNamespace.Xmlns + "xsd", xsd),
            new XAttribute(XNamespace.Xmlns + "lorriria", lorriria),
            new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
            new XElement(soapenv + "Header"),
            new XElement(soapenv + "Body")
            ));

            return xdoc;
        }

        /// <summary>
        /// Adds the lorriria erp auth xml element to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="innerBlock">The inner block.</param>
        public static void AddErpAuthElement(XDocument doc, string innerBlock) {
            // Each ERP call carries a single string argument, in0. Any XML in innerBlock is
            // escaped as text, not embedded as elements.
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            // The token request must go in its own envelope. Adding it to an envelope that already
            // holds another ef_* element would put two operations in one Body.
            xBody.Add(new XElement(lorriria + "ef_get_token",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, innerBlock)));
        }

        /// <summary>
        /// Adds the lorriria erp get xml element to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="innerBlock">The inner block.</param>
        public static void AddErpGetInnerBlock(XDocument doc, string innerBlock) {
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            xBody.Add(new XElement(lorriria + "ef_get",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, innerBlock)));
        }

        /// <summary>
        /// Adds the erp get PDF inner block.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="innerBlock">The inner block.</param>
        public static void AddErpGetPdfInnerBlock(XDocument doc, string innerBlock) {
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            xBody.Add(new XElement(lorriria + "ef_get_pdf_base64",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, innerBlock)));
        }

        /// <summary>
        /// Adds the lorriria erp set xml element to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="innerBlock">The inner block.</param>
        public static void AddErpSetInnerBlock(XDocument doc, string innerBlock) {
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            xBody.Add(new XElement(lorriria + "ef_set",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, innerBlock)));
        }

        /// <summary>
        /// Adds the lorriria erp payment xml element to xdoc.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="innerBlock">The inner block.</param>
        public static void AddErpPaymentInnerBlock(XDocument doc, string innerBlock) {
            XElement xBody = doc.Descendants(soapenv + "Body").FirstOrDefault();

            XAttribute xattr = new XAttribute(xsi + "type", "xsd:string");
            xBody.Add(new XElement(lorriria + "ef_paga_integral",
                new XAttribute(soapenv + "encodingStyle", encoding),
                new XElement("in0", xattr, innerBlock)));
        }
        #endregion Public Methods
    }
}
