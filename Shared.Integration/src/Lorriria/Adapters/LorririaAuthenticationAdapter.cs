/*
 * Caches two static authentication results and refreshes each one when it is null or older than
 * its configured TimeToExpire minutes. The session comes from the data-integration credentials and
 * the token from the invoice-integration credentials. A refresh builds a SOAP envelope with
 * LorririaSoapEnvelopeManager, posts it through LorririaWSConnectionAdapter and parses the XML
 * reply. An error element in the reply becomes an Exception carrying its code and message;
 * otherwise the returned id is wrapped with the current time. The Reset methods clear a cache so
 * the next read authenticates again, and SessionID and TokenID expose only the id string.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Managers;
using Shared.Integration.Interfaces;
using Shared.Integration.Common;

namespace Shared.Integration.Lorriria.Adapters {
	public class LorririaAuthenticationAdapter {
		/// <summary>
		/// Session reads and ResetSession both lock on this object, so only one caller at a time
		/// checks and refreshes the cached session.
		/// </summary>
		private static volatile object _lockSession = new object();
		private static volatile object _lockToken = new object();

		private static LorririaAuthentication _session = null;
		private static LorririaAuthentication _token = null;

		/// <summary>
		/// Both credential objects are read once, when the type initialises.
		/// </summary>
		private static IServiceCredentials credentials = Configuration.DataIntegrationConfig;
		private static IServiceCredentials invoiceCredentials = Configuration.InvoiceIntegrationConfig;

		public static LorririaAuthentication Session {
			get {
				lock (_lockSession) {
					// With AuthTime 10:00 and TimeToExpire 30, the first read at or after 10:30
					// re-authenticates. If GetAuthSession returns null, _session stays null and
					// the next read tries again.
					if (_session == null || _session.AuthTime.AddMinutes(credentials.TimeToExpire) <= DateTime.Now)
						_session = GetAuthSession(credentials.EndPointString, credentials.UserName, credentials.Password, credentials.Seed);
				}

				// Can be null when the reply carried no session id.
				return _session;
			}
		}

		/// <summary>
		/// Makes the next Session read request a new session.
		/// </summary>
		public static void ResetSession() {
			lock (_lockSession) {
				_session = null;
			}
		}

		public static LorririaAuthentication Token {
			get {
				// Uses the same expiry rule as Session, with the invoice credentials'
				// TimeToExpire. The endpoint is the first entry of Additions, or null when
				// Additions is null or empty.
				if (_token == null || _token.AuthTime.AddMinutes(invoiceCredentials.TimeToExpire) <= DateTime.Now)
					_token = GetAuthToken(invoiceCredentials.Additions?.FirstOrDefault(), invoiceCredentials.UserName, invoiceCredentials.Password, invoiceCredentials.Seed);

				return _token;
			}
		}

		public static void ResetToken() {
			_token = null;
		}

		public static string SessionID {
			get {
				// Null when no session could be obtained.
				return Session?.SessionID;
			}
		}

		public static string TokenID {
			get {
				return Token?.SessionID;
			}
		}

		/// <summary>
		/// Sends user, pass and empcode in an ACE auth envelope to _url. It then returns the value
		/// of the "campo" element whose nome is "sessaoid" under "autentica", or null when the
		/// reply is blank or that value is missing or blank.
		/// </summary>
		public static LorririaAuthentication GetAuthSession(string _url, string user, string pass, string empcode) {
			var sessionId = string.Empty;
			LorririaAuthentication auth = null;

			var soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
			LorririaSoapEnvelopeManager.AddAceAuthElement(soapEnvelope, user, pass, empcode);

			string xmlResult = string.Empty;

			using (var lorriria = new LorririaWSConnectionAdapter(_url)) {
				lorriria.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
				xmlResult = lorriria.SubmitSoapRequest();
			}

			if (!string.IsNullOrWhiteSpace(xmlResult)) {
				XmlDocument result = new XmlDocument();
				result.LoadXml(xmlResult);

				XmlNamespaceManager nsmgr = new XmlNamespaceManager(result.NameTable);
				nsmgr.AddNamespace("xmlns:ace", "http://ACE");

				XmlNodeList node = result.SelectNodes("//of_validauserReturn", nsmgr);
				int i = node.Count;
				// The reply carries a second XML document as the text of the first
				// of_validauserReturn node, so that text is parsed on its own.
				XDocument dados = XDocument.Parse(node.Item(0).InnerText);
				var erro = dados?.Descendants("ERRO").FirstOrDefault();

				// An ERRO element turns into an Exception built from its codigo attribute and its
				// text.
				if (erro != null) {
					var codigo = erro.Attribute("codigo")?.Value;
					var mensagem = erro.Value;
					var detalhe = default(string);
					var exMsg = $"Código de erro: {codigo} Mensagem: {mensagem}";

					if (!string.IsNullOrWhiteSpace(detalhe) && !detalhe.Equals(mensagem))
						exMsg += $" Detalhes: {detalhe}";

					throw new Exception(exMsg);
				}

				sessionId = dados.Descendants("autentica").Descendants("campo").Where(el => (string)el.Attribute("nome") == "sessaoid").FirstOrDefault()?.Value;
				var idUtilizador = dados.Descendants("autentica").Descendants("campo").Where(el => (string)el.Attribute("nome") == "IDUtilizador").FirstOrDefault().Value;
			}

			// A blank session id yields null rather than an exception.
			if (!string.IsNullOrWhiteSpace(sessionId))
				auth = new LorririaAuthentication { SessionID = sessionId, AuthTime = DateTime.Now };

			return auth;
		}

		/// <summary>
		/// Wraps a GET_TOKEN request block, as a string, inside an ERP auth envelope and posts it
		/// to url. It parses the text of the first ef_get_tokenReturn element as XML and returns
		/// the first TOKENID value.
		/// </summary>
		private static LorririaAuthentication GetAuthToken(string url, string userName, string passWord, string empCode) {
			var token = string.Empty;
			LorririaAuthentication auth = null;

			var soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

			var innerBlock = CreateStsAutenticaInnerBlock(userName, passWord, empCode);
			LorririaSoapEnvelopeManager.AddErpAuthElement(soapEnvelope, innerBlock.ToString());

			string xmlResult = string.Empty;

			using (var lorriria = new LorririaWSConnectionAdapter(url)) {
				lorriria.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
				xmlResult = lorriria.SubmitSoapRequest();
			}

			if (!string.IsNullOrWhiteSpace(xmlResult)) {
				var result = XDocument.Parse(xmlResult).Descendants("ef_get_tokenReturn")?.FirstOrDefault();
				var returnData = XElement.Parse(result.Value);
				// DescendantsAndSelf finds an exception element whether it is the root of the
				// returned data or nested in it.
				var erro = returnData?.DescendantsAndSelf("exception")?.FirstOrDefault();

				if (erro != null) {
					var codigo = erro.Descendants("codigo")?.FirstOrDefault()?.Value;
					var mensagem = erro.Descendants("erro")?.FirstOrDefault()?.Value;
					var detalhe = erro.Descendants("detalhe")?.FirstOrDefault()?.Value;
					var exMsg = $"Código de erro: {codigo} Mensagem: {mensagem}";

					// detalhe is added only when present and different from mensagem. For example,
					// mensagem "X" with detalhe "X" gives just the code and message.
					if (!string.IsNullOrWhiteSpace(detalhe) && !detalhe.Equals(mensagem))
						exMsg += $" Detalhes: {detalhe}";

					throw new Exception(exMsg);
				}

				var dados = returnData.Descendants("TOKENID")?.FirstOrDefault();

				// With no TOKENID the token stays empty, so null is returned.
				if (dados != null && dados.Name == "TOKENID")
					token = dados.Value;
			}

			if (!string.IsNullOrWhiteSpace(token))
				auth = new LorririaAuthentication { SessionID = token, AuthTime = DateTime.Now };

			return auth;
		}

		/// <summary>
		/// Produces requests id="1" holding GET_TOKEN with login, passwd and dataprovider children,
		/// where empCode goes into dataprovider.
		/// </summary>
		private static XDocument CreateStsAutenticaInnerBlock(string userName, string passWord, string empCode) {
			return new XDocument(
				new XElement("requests",
					new XAttribute("id", 1),
					new XElement("GET_TOKEN",
						new XElement("login", userName),
						new XElement("passwd", passWord),
						new XElement("dataprovider", empCode)
					)
				)
			);
		}
	}
}
