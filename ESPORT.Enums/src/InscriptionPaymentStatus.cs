/*
 * Implicit values 0 to 2 follow declaration order, so inserting a member renumbers the ones after
 * it.
 */
using ESPORT.Attributes;
 
namespace ESPORT.Enums
{
    [WebServiceIncluded]
    public enum InscriptionPaymentStatus
    {
        AguardaPagamento,
        PagamentoEmAtraso,
        PagamentoEmDia
    }
}
