/*
 * Holds one outside service's credentials as plain settable properties with no checks or
 * behaviour: endpoint, login, token, seed, identity, extra values and expiry.
 */
using System;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Common
{
    /// <summary>
    /// Credentials of an outside service as read from the settings rows.
    /// </summary>
    public class IntegrationServiceCredentials : IServiceCredentials
    {
        public string System { get; set; }
        public Uri EndPointUri { get; set; }
        /// <summary>
        /// Given no url, the SOAP adapter posts to this string, not EndPointUri; nothing keeps the
        /// two endpoint properties equal.
        /// </summary>
        public string EndPointString { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Seed { get; set; }
        public string Identity { get; set; }
        public string[] Additions { get; set; }
        public int TimeToExpire { get; set; }
    }
}
