namespace ESPORT.Enums
{
    /// <summary>
    /// Holder of business enumerations, imported with "using static" by the Activity and Ticket
    /// contracts; those contracts use none of its members yet.
    /// </summary>
    public static class BusinessEnums
    {
    }
}
