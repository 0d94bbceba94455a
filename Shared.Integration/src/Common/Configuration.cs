using Shared.Integration.Interfaces;

namespace Shared.Integration.Common
{
    /// <summary>
    /// Credentials of the outside services, set by the host when it loads an integrator (settings
    /// 700-706 data, 710-716 invoicing) and read by the integrators.
    /// </summary>
    public static class Configuration
    {
        public static IServiceCredentials DataIntegrationConfig { get; set; }

        public static IServiceCredentials InvoiceIntegrationConfig { get; set; }

        public static IServiceCredentials AccessControlIntegrationConfig { get; set; }
    }
}
