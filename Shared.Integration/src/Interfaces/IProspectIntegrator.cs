/*
 * Exposes the IIntegrator that reads and writes prospects.
 */
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.Interfaces
{
    public interface IProspectIntegrator
    {
        IIntegrator<IDataProspect> DataProspectIntegrator { get; set; }
    }
}
