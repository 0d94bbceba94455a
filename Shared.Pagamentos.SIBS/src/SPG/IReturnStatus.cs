/*
 * Common contract that lets response types expose their returnStatus block uniformly.
 */
namespace Shared.Pagamentos.SIBS.SPG
{
    public interface IReturnStatus
    {
        ReturnStatus ReturnStatus { get; set; }
    }
}
