/*
 * Holds the helpers the XISConnect integrators share. ConnectClient exposes the process-wide HTTP
 * client, and MakeHttpContent and Serialize turn containers into UTF-8 XML request bodies. The
 * Parse methods read the server's plain-text replies. Success checks are case-insensitive keyword
 * matches; the update and remove variants each add one required word to ParseOperationResult.
 */
using Shared.Integration.Common;
using Shared.Integration.XISConnect.Data;
using Shared.Integration.XISConnect.Service;
using Shared.Utils.Extensions;
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect
{
    public static class XISConnectManager
    {
        #region Service Client Implementation
        /// <summary>
        /// Each read goes through the Lazy singleton, so the first access constructs the client and
        /// validates the endpoint.
        /// </summary>
        public static XISConnectHttpClient ConnectClient => XISConnectHttpClient.SingleInstance;

        #endregion

        /// <summary>
        /// create XISConnect ContactInfo Container for HttpContent
        /// </summary>
        public static HttpContent MakeHttpContent<T>(T container) =>
            new StringContent(Serialize(container), Encoding.UTF8, "application/xml");

        /// <summary>
        /// MakeHttpContent
        /// </summary>
        public static HttpContent MakeHttpContent(String content) =>
            new StringContent(content, Encoding.UTF8, "application/xml");

        /// <summary>
        /// XSB Serializer
        /// </summary>
        public static String Serialize<T>(T container)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            string result = null;

            // Omitting the declaration keeps the StringWriter's UTF-16 encoding name out of the
            // text, which is then sent as UTF-8.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer adding its
            // default xsi and xsd namespace attributes to the root element.
            namespaces.Add("", "");

            using (StringWriter sw = new StringWriter())
            using (XmlWriter xw = XmlWriter.Create(sw, settings))
            {
                serializer.Serialize(xw, container, namespaces);
                result = sw.ToString();
            }
            return result;
        }

        /// <summary>
        /// Takes the text from the last space onward and strips spaces, apostrophes and dots from
        /// both ends, so "... id 'A12'." gives "A12". Text with no space makes LastIndexOf return
        /// -1, and Substring then throws.
        /// </summary>
        public static string ParseStringResult(string wrapper)
        {
            wrapper = wrapper.Substring(wrapper.LastIndexOf(" "));
            return wrapper.Trim(new char[] { ' ', '\'', '.' });
        }

        /// <summary>
        /// Null or blank text counts as failure; otherwise both "INFO" and "sucesso" must appear
        /// somewhere, ignoring case.
        /// </summary>
        public static bool ParseOperationResult(string wrapper)
        {
            bool hasInfo = false;
            bool isSucess = false;
            if (!String.IsNullOrWhiteSpace(wrapper))
            {
                hasInfo = wrapper.Contains("INFO", StringComparison.OrdinalIgnoreCase);
                isSucess = wrapper.Contains("sucesso", StringComparison.OrdinalIgnoreCase);
            }
            return hasInfo && isSucess;
        }

        public static bool ParseUpdateOperationResult(string wrapper)
        {
            // Short-circuiting means a null wrapper returns false from ParseOperationResult before
            // Contains runs on it.
            return ParseOperationResult(wrapper) && wrapper.Contains("atualizado", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Takes the last space-separated token, removes every apostrophe and dot, and converts the
        /// token with T's TypeConverter using the invariant culture, so "... '7'." read as int
        /// gives 7. A conversion failure becomes NotSupportedException with the token as its
        /// message.
        /// </summary>
        public static T ParseResult<T>(string wrapper)
        {
            string arg = wrapper.Substring(wrapper.LastIndexOf(" ")).Trim();
            arg = arg.Replace("'", "").Replace(".", "");
            object obj = null;
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                obj = tc.ConvertFromInvariantString(arg);
            }
            catch (Exception ex1)
            {
                throw new NotSupportedException(arg, ex1);
            }
            return (T)obj;
        }

        internal static bool ParseRemoveOperationResult(string wrapper)
        {
            return ParseOperationResult(wrapper) && wrapper.Contains("removido", StringComparison.OrdinalIgnoreCase);
        }
    }
}
