using System;

namespace Shared.Integration.Interfaces
{
    /// <summary>
    /// Service common credentials
    /// </summary>
    public interface IServiceCredentials
    {
        /// <summary>
        /// Name of the original system
        /// </summary>
        string System { get; set; }
        /// <summary>
        /// Service Entry-point.
        /// </summary>
        Uri EndPointUri { get; set; }
        /// <summary>
        /// Service Entry-point alternative.
        /// </summary>
        string EndPointString { get; set; }
        /// <summary>
        /// Service Username
        /// </summary>
        string UserName { get; set; }
        /// <summary>
        /// Service Paasword
        /// </summary>
        string Password { get; set; }
        /// <summary>
        /// A previous username and password was obtained and will be used for further interactions.
        /// Normally this will implement an expire time for the current token that when expired a refresh method should exist. 
        /// </summary>
        string Token { get; set; }
        /// <summary>
        /// Seed and Identity are free-form strings whose meaning depends on each service.
        /// </summary>
        string Seed { get; set; }
        string Identity { get; set; }
        /// <summary>
        /// Additional resources definitions. This is designed for incorporate signature and verification codes.
        /// </summary>
        string[] Additions { get; set; }
        /// <summary>
        /// Seconds before expire. This will crete security barriers and in general limit the number of requests.
        /// </summary>
        int TimeToExpire { get; set; }
    }
}
