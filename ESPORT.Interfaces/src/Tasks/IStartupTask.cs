/*
 * Declares one awaitable Execute step that takes no input and returns no value.
 */
using System.Threading.Tasks;

namespace ESPORT.Interfaces.Tasks
{
    public interface IStartupTask
    {
        Task Execute();
    }
}
