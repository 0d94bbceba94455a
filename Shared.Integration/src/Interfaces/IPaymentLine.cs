/*
 * One payment line of a receipt, referencing the original document, with a nullable paid amount.
 */
namespace Shared.Integration.Interfaces
{
    public interface IPaymentLine
    {
        int IdLinha { get; set; }
        int IdDocOri { get; set; }
        decimal? ValorPago { get; set; }
    }
}
