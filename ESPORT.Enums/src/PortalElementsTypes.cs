/*
 * Three portal element kinds stored as short and numbered 0 to 2.
 */
namespace ESPORT.Enums
{
    public enum PortalElementsTypes : short
    {
        Sections = 0,
        Activities = 1,
        Tickets = 2
    }
}
