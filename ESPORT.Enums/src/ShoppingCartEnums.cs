/*
 * Three enums classify cart items, cart states and cart kinds. The state and kind enums give
 * several names to one number.
 */
using ESPORT.Attributes;

namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum ShoppingCartItemTypes
    {
        Ticket = 0,
        Activity = 1,
        Debt = 2,
        Reservation = 3,
        Service = 4
    }

    [WebServiceIncluded]
    public enum ShoppingCartStatus
    {
        Current = 0,
        Finished = 1,
        Pending = 2,
        Expired = 3,
        Canceled = 4,
        PaidOnEsport = 5,
        /// <summary>
        /// Cancelled and EstadoCancelados are other names for Canceled 4, so all three compare
        /// equal; 6 and 8 have no member.
        /// </summary>
        Cancelled = Canceled,
        Confirmed = 7,
        EstadoCancelados = Canceled,
        EstadoTodas = 9,
        ExpiredAndWithoutPayment = 10,
        Inactive = 11,
        Open = 12,
    }

    [WebServiceIncluded]
    public enum ShoppingCartTypes
    {
        Session = 0,
        User = 1,
        /// <summary>
        /// Only 0, 1, 8, 11, 12 and 14 are distinct values here. Every other name is an alias of
        /// Session 0 or User 1, so, for example, B2B == ByUserID.
        /// </summary>
        AutoService = User,
        B2B = User,
        B2C = Session,
        BySessionID = Session,
        ByUserID = User,
        Default = Session,
        Family = 8,
        FichaSocio = Session,
        Guest = Session,
        Institutional = 11,
        Online = 12,
        Personal = User,
        Purchase = 14,
        UserPortal = User,
    }
}
