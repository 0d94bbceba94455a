/*
 * Self-service section kinds stored as short, numbered 0 to 8 in sequence, with FixedCards set
 * apart at 99.
 */
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum SelfServiceSectionType : short
    {
        FullScreen = 0,
        Ticketing = 1,
        Activities = 2,
        Packages = 3,
        AllActivities = 4,
        FreeUse = 5,
        AllTickets = 6,
        Reservations = 7,
        Services = 8,

        FixedCards = 99,
    }
}
