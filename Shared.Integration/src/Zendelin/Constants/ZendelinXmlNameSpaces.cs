using System.Xml.Linq;

namespace Shared.Integration.Zendelin.Constants
{
    /// <summary>
    /// XNameSpace
    /// </summary>
    public static class ZendelinXmlNameSpaces
    {
		#region Namespaces

		/// <summary>
		/// Gets the namespace for soap envelope
		/// </summary>
		public static readonly XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

		/// <summary>
		/// Gets the namespace for xsi
		/// </summary>
		public static readonly XNamespace xsi = @"http://www.w3.org/2001/XMLSchema-instance";

		/// <summary>
		/// Gets the namespace for xsd
		/// </summary>
		public static readonly XNamespace xsd = "http://www.w3.org/2001/XMLSchema";

		/// <summary>
		/// Gets the namespace for ace
		/// </summary>
		public static readonly XNamespace ace = "http://ACE";

		/// <summary>
		/// Gets the namespace for enconding
		/// </summary>
		public static readonly XNamespace encoding = "http://schemas.xmlsoap.org/soap/encoding/";

		#endregion Namespaces
	}
}
