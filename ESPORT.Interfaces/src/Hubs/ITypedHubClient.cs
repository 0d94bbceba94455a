/*
 * Calls a hub can make on its connected clients, each returning a Task. Notify sends an array of
 * IJsonJobState.
 */
namespace ESPORT.Interfaces.Hubs
{
    using System.Threading.Tasks;

    public interface ITypedHubClient
    {
        Task BroadcastMessage(string message);
        Task Hello();
        Task StopClient();
        Task Notify(ESPORT.Interfaces.Scheduler.IJsonJobState[] states);
        Task GetNotifications(string userId);
    }
}
