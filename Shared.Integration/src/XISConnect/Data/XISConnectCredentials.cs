/*
 * Holds the context block that request containers send. It is one lazily built instance whose
 * private constructor reads the endpoint, seed, token and identity from the shared configuration
 * and sets the token type to 4. Only tokenType, seed, token and company are written to XML,
 * because every other property is marked XmlIgnore.
 */
namespace Shared.Integration.XISConnect.Data
{
    using System;
    using System.Xml.Serialization;
    using static Shared.Integration.Common.Configuration;
    using Shared.Integration.Interfaces;

    [XmlRoot("contextWSC")]
    public sealed class XISConnectCredentials : IServiceCredentials
    {
        /// <summary>
        /// In its default mode, Lazy&lt;T&gt; runs the factory once even when several threads ask
        /// for the value at the same time, so the configuration is read a single time.
        /// </summary>
        private static readonly Lazy<XISConnectCredentials> singleInstance = new Lazy<XISConnectCredentials>(() => new XISConnectCredentials());

        private XISConnectCredentials()
        {
            this.EndPointString = DataIntegrationConfig.EndPointString;

            this.TokenType = 4;

            this.Seed = DataIntegrationConfig.Seed;
            this.Token = DataIntegrationConfig.Token;
            this.Identity = DataIntegrationConfig.Identity;
        }

        /// <summary>
        /// The request containers use this same object as the default value of their field, so a
        /// change made through any setter shows up in every container serialized afterwards.
        /// </summary>
        public static XISConnectCredentials SingleInstance
        {
            get
            {
                return singleInstance.Value;
            }
        }

        [XmlIgnore]
        public string UserName { get; set; }

        [XmlIgnore]
        public string Password { get; set; }

        [XmlIgnore]
        public string EndPointString { get; set; }

        [XmlIgnore]
        public Uri EndPointUri { get; set; }

        [XmlElement("tokenType")]
        public int TokenType { get; set; }

        /// <summary>
        /// Apenas utilizado tokenType = 4
        /// </summary>
        [XmlElement("seed")]
        public string Seed { get; set; }

        [XmlElement("token")]
        public string Token { get; set; }

        [XmlIgnore]
        public string System { get; set; }

        /// <summary>
        /// The property is named Identity but is written as the "company" element.
        /// </summary>
        [XmlElement("company")]
        public string Identity { get; set; }

        [XmlIgnore]
        public int TimeToExpire { get; set; }

        [XmlIgnore]
        public string[] Additions { get; set; }
    }
}
