/*
 * Obtains and caches two logins for SOAP services. One is a session, holding a session ID and a
 * token ID, built from the data integration credentials. The other is a token built from the
 * invoice credentials. The static Session and Token getters log in lazily through GetAuthSession
 * or GetAuthToken whenever the cache is empty or older than TimeToExpire minutes, and ResetSession
 * and ResetToken empty the cache so the next read logs in again. Each login builds an envelope
 * with ZendelinSoapEnvelopeManager and sends it through ZendelinWSConnectionAdapter. It then
 * parses the XML reply, throws an Exception carrying the service's error code and message when the
 * reply reports one, and otherwise returns a ZendelinAuthentication or null.
 */
using System;
using System.Linq;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Managers;
using System.Xml.Linq;
using System.Xml;
using Shared.Integration.Interfaces;
using Shared.Integration.Common;

namespace Shared.Integration.Zendelin.Adapters
{
    public class ZendelinAuthenticationAdapter
    {
        #region Variaveis Auxiliares

            /// <summary>
            /// _lockSession serializes the Session getter and ResetSession, so the expiry check and
            /// the re-login run as one step and concurrent callers don't each log in.
            /// </summary>
            private static volatile object _lockSession = new object();
            private static volatile object _lockToken = new object();

            /// <summary>
            /// Cached session; null means never logged in, reset, or the last login returned no
            /// session ID, so the next Session read logs in again.
            /// </summary>
            private static ZendelinAuthentication _session = null;
            /// <summary>
            /// Acede a sessão do Caseworks
            /// </summary>
            public static ZendelinAuthentication Session
            {
                get
                {
                    lock (_lockSession)
                    {
                    // Expiry is measured from AuthTime: with AuthTime 10:00 and TimeToExpire 30,
                    // the first read at or after 10:30 logs in again. A null result is stored as
                    // is, so the following read retries.
                    if ((_session== null) || _session.AuthTime.AddMinutes(credentials.TimeToExpire) <= DateTime.Now)
                    {
                    _session= GetAuthSession(credentials.EndPointString, credentials.UserName, credentials.Password,
                    credentials.Seed);
                    }
                    }
                    return _session;
                }
            }

            /// <summary>
            /// Clearing under the same lock makes the next Session read log in again without racing
            /// a refresh in progress.
            /// </summary>
            public static void ResetSession()
            {
                lock (_lockSession)
                {
                    _session = null;  
                }
            }

            /// <summary>
            /// Cached invoice token, refreshed by the same expiry rule as _session but using
            /// invoiceCredentials.
            /// </summary>
            private static ZendelinAuthentication _token = null;
            /// <summary>
            /// Acede a sessão do Caseworks
            /// </summary>
            public static ZendelinAuthentication Token
            {
                get
                {
                        if ((_token == null) || _token.AuthTime.AddMinutes(invoiceCredentials.TimeToExpire) <= DateTime.Now)
                        {
                            // The endpoint URL is the first entry of Additions, not
                            // EndPointString; if Additions is null or empty, a null URL is passed
                            // on.
                            _token = GetAuthToken(invoiceCredentials.Additions?.FirstOrDefault(), invoiceCredentials.UserName, invoiceCredentials.Password, invoiceCredentials.Seed);
                        }

                    return _token;
                }
            }

            /// <summary>
            /// Makes the next Token read request a new token.
            /// </summary>
            public static void ResetToken()
            {
                _token = null;
            }

            public static string SessionID
            {
                get 
                { 
                    // Null when no session could be obtained, since Session may return null.
                    return Session?.SessionID; 
                }
            }

            public static string SessionTokenID
            {
                get
                {
                    return Session?.TokenID;
                }
            }

            public static string TokenID
            {
                get
                {
                    // GetAuthToken stores the token value in SessionID, so this returns the token
                    // itself.
                    return Token?.SessionID;
                }
            }
            /// <summary>
            /// Set when the class is first used; the getters read endpoint, user name, password,
            /// Seed and TimeToExpire from these.
            /// </summary>
            private static IServiceCredentials credentials = Common.Configuration.DataIntegrationConfig;
            private static IServiceCredentials invoiceCredentials = Common.Configuration.InvoiceIntegrationConfig;

        #endregion

        #region Métodos Privados Auxiliares
            /// <summary>
            /// Logs in with an ACE envelope and returns a session with SessionID, TokenID and
            /// AuthTime set to now. It returns null when the reply is blank or has no sessaoid
            /// value. An ERRO element in the reply becomes an Exception built from its codigo
            /// attribute and text.
            /// </summary>
            public static ZendelinAuthentication GetAuthSession(string _url, string user, string pass, string empcode)
            {
                string sessionId = string.Empty;
                string tokenId = string.Empty;
                ZendelinAuthentication session = null;

                XDocument soapEnvelopeDocument = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

                ZendelinSoapEnvelopeManager.AddAceAuthElement(soapEnvelopeDocument, user, pass, empcode);

                string soapResult = string.Empty;

                // The connection adapter is disposed once the reply text is read, before any
                // parsing.
                using (ZendelinWSConnectionAdapter ZendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(_url))
                {
                    ZendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDocument);
                    soapResult = ZendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                if (!string.IsNullOrWhiteSpace(soapResult))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(soapResult);

                    XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                    ns.AddNamespace("xmlns:ace", "http://ACE");
                    XmlNodeList nodeList = doc.SelectNodes("//ef_validauserReturn", ns);

                    var nodes = nodeList.Count;

                    // The return element carries a second XML document as text, so its InnerText
                    // is parsed again.
                    var x = XDocument.Parse(nodeList.Item(0).InnerText);

                    var error = x?.Descendants("ERRO")?.FirstOrDefault();
                    if(error != null)
                    {
                        var errorCode = error.Attribute("codigo")?.Value;
                        var msg = error.Value;
                        var details = default(string);

                        string err = string.Format("Código de erro: {0} Mensagem: {1}", errorCode, msg);
                        if(!string.IsNullOrWhiteSpace(details) && !details.Equals(msg))
                        {
                            err += string.Format(" Detalhes: {0}", details);
                        }

                        throw new Exception(err);
                    }

                    // Session IDs
                    sessionId = x?.Descendants("autentica")?.Descendants("campo")?.FirstOrDefault(el => (string)el.Attribute("nome") == "sessaoid")?.Value;
                    tokenId = x?.Descendants("autentica")?.Descendants("campo")?.FirstOrDefault(el => (string)el.Attribute("nome") == "tokenid")?.Value;

                    // User's ID - Not being used yet
                    var id = x.Descendants("autentica").Descendants("campo").FirstOrDefault(el => (string)el.Attribute("nome") == "IDUtilizador").Value;
                }

                // Only a non-blank session ID yields a result, and its expiry clock starts at
                // DateTime.Now.
                if (!string.IsNullOrWhiteSpace(sessionId))
                {
                    // Create new session
                    session = new ZendelinAuthentication()
                    {
                        SessionID = sessionId,
                        TokenID = tokenId,
                        AuthTime = DateTime.Now
                    };
                }
                return session;
            }

            /// <summary>
            /// Requests a token through the ERP envelope, whose body is the XML from
            /// CreateStsAutenticaInnerBlock inserted as a string. A token value is returned in
            /// SessionID, an exception element becomes an Exception, and null is returned
            /// otherwise.
            /// </summary>
            private static ZendelinAuthentication GetAuthToken(string url, string userName, string passWord, string empCode)
            {
                string sessionId = string.Empty;
                ZendelinAuthentication session = null;

                XDocument soapEnvelopeDocument = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

                XDocument innerBlock = CreateStsAutenticaInnerBlock(userName, passWord, empCode);

                ZendelinSoapEnvelopeManager.AddErpAuthElement(soapEnvelopeDocument, innerBlock.ToString());

                string soapResult = string.Empty;

                using (ZendelinWSConnectionAdapter ZendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(url))
                {
                    ZendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDocument);
                    soapResult = ZendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                if (!string.IsNullOrWhiteSpace(soapResult))
                {
                    var response = XDocument.Parse(soapResult);

                    var result = response.Descendants("ef_get_tokenReturn")?.FirstOrDefault();
                    // ef_get_tokenReturn holds the reply as XML text, which is parsed into an
                    // element. DescendantsAndSelf also catches an exception element at the root.
                    var r = XElement.Parse(result.Value);

                    var tokenEx = r?.DescendantsAndSelf("exception")?.FirstOrDefault();
                    if (tokenEx != null)
                    {
                        string errorCode = tokenEx.Descendants("codigo")?.FirstOrDefault()?.Value;
                        string errorMsg = tokenEx.Descendants("erro")?.FirstOrDefault()?.Value;
                        string errorDetails = tokenEx.Descendants("detalhe")?.FirstOrDefault()?.Value;

                        string err = string.Format("Código de erro: {0} Mensagem: {1}", errorCode, errorMsg);
                        // Details are appended only when present and different from the message;
                        // if both read "X", the text holds just the code and message.
                        if (!string.IsNullOrWhiteSpace(errorDetails) && !errorDetails.Equals(errorMsg))
                        {
                            err += string.Format(" Detalhes: {0}", errorDetails);
                        }

                        throw new Exception(err);
                    }
                    
                    var tokenID = r?.Descendants("TOKENID")?.FirstOrDefault();
                    if(tokenID != null)
                    {
                        if (tokenID.Name == "TOKENID")
                        {
                            sessionId = tokenID.Value;
                        }
                    }

                }

                // Without a TOKENID value the method returns null, and Token then retries on each
                // read.
                if (!string.IsNullOrWhiteSpace(sessionId))
                {
                    // Create new session
                    session = new ZendelinAuthentication()
                    {
                        SessionID = sessionId,
                        AuthTime = DateTime.Now
                    };
                }
                return session;
            }

            /// <summary>
            /// Builds a requests element with id 1 containing GET_TOKEN with login, passwd and
            /// dataprovider children; empCode comes from the credentials' Seed.
            /// </summary>
            private static XDocument CreateStsAutenticaInnerBlock(string userName, string passWord, string empCode)
            {
                XDocument innerBlock = new XDocument(
                      new XElement("requests",
                      new XAttribute("id", 1),
                           new XElement("GET_TOKEN",
                                        new XElement("login", userName),
                                        new XElement("passwd", passWord),
                                        new XElement("dataprovider", empCode))));

                return innerBlock;
            }

        #endregion
    }
}
