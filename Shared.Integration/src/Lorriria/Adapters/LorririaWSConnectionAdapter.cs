using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using Shared.Integration.Common;

namespace Shared.Integration.Lorriria.Adapters {
	/// <summary>
	/// Posts one SOAP envelope to the service and returns the reply text. With no url it posts to
	/// the data-integration endpoint.
	/// </summary>
	public class LorririaWSConnectionAdapter : IDisposable {
		private readonly HttpWebRequest request;

		public LorririaWSConnectionAdapter() : this(null) {
		}

		public LorririaWSConnectionAdapter(string url) {
			request = (HttpWebRequest)WebRequest.Create(url ?? Configuration.DataIntegrationConfig.EndPointString);
			request.Method = "POST";
			request.ContentType = "text/xml;charset=\"utf-8\"";
			request.Accept = "text/xml";
			request.Headers.Add("SOAPAction", "\"\"");
		}

		public void InsertSoapEnvelopeIntoWebRequest(XDocument soapEnvelope) {
			using (Stream stream = request.GetRequestStream()) {
				soapEnvelope.Save(stream);
			}
		}

		public string SubmitSoapRequest() {
			using (WebResponse response = request.GetResponse())
			using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
				return reader.ReadToEnd();
			}
		}

		public void Dispose() {
		}
	}
}
