/*
 * Declares one awaitable unit of work that receives a CancellationToken for stopping.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ESPORT.Interfaces.Scheduler
{
    public interface IScopedProcessingService
    {
        Task DoWork(CancellationToken stoppingToken);
    }
}
