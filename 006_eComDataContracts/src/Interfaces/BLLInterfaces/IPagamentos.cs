namespace eCom.Interfaces.BLLInterfaces
{
    /// <summary>
    /// Title.: Payments as the business layer sees them; imported with "using static" by its users
    /// </summary>
    public interface IPagamentos
    {
    }
}
