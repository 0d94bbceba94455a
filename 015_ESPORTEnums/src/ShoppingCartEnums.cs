using ESPORT.Attributes;

namespace ESPORT.Enums
{
    /// <summary>
    /// Ticket is 0, so a default item type is a ticket.
    /// </summary>
    [WebServiceIncluded]
    public enum ShoppingCartItemTypes
    {
        Ticket = 0,
        Activity = 1
    }

    /// <summary>
    /// Current is 0, so a newly created cart with no status set reads as the current cart.
    /// </summary>
    [WebServiceIncluded]
    public enum ShoppingCartStatus
    {
        Current = 0,
        Finished = 1,
        Pending = 2,
        Expired = 3,
        Canceled = 4,
        PaidOnEsport = 5
    }

    [WebServiceIncluded]
    public enum ShoppingCartTypes
    {
        /// <summary>
        /// Session is 0, the default, which suits a cart not yet tied to a user.
        /// </summary>
        Session = 0,
        User = 1
    }
}
