/*
 * Loads the data integrator and the invoice integrator. Each call creates its own Integration
 * object and returns the integrator it loads, and that object is disposed on return.
 */
using ESPORT.BLLv3.Integration;
using Shared.Utils.Interfaces;

namespace ESPORT.wscore
{
    public class IntegrationCore
    {
        public Shared.Integration.Interfaces.Data.IDataIntegrator LoadDataIntegrator()
        {
            using (Integration integration = new Integration())
            {
                return integration.LoadDataIntegrator();
            }
        }

        public Shared.Integration.Interfaces.IInvoiceIntegrator LoadInvoiceIntegrator()
        {
            using (Integration integration = new Integration())
            {
                return integration.LoadInvoiceIntegrator();
            }
        }
    }
}
