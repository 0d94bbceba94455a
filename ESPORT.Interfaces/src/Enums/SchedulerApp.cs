/*
 * Application codes for the scheduler, numbered 100 to 103 and stored as a short.
 */
namespace ESPORT.Interfaces.Enums
{
    public enum SchedulerApp : short
    {
        Backoffice = 100,
        Bridge = 101,
        FrontOffice = 102,
        Webservice = 103,
    }
}
