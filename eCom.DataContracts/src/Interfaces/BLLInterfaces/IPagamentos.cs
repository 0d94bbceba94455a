namespace eCom.Interfaces.BLLInterfaces
{
    /// <summary>
    /// Title.: Payments as the business layer sees them; imported with "using static" by its users
    /// </summary>
    public interface IPagamentos
    {
        /// <summary>
        /// Check-in states a movement stores in mov_checkin: 1 a checked-in booking, 2 the general
        /// check-in (the same numbers as CheckInStatus and the gym schedule's tests).
        /// </summary>
        public static class MovimentoCheckIn
        {
            public const short Check = 1;
            public const short CheckInGeral = 2;
        }
    }
}
