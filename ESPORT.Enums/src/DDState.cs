/*
 * Lists the payment states numbered 0 to 13. Members 0 to 4 carry EnumResourceDescription, so
 * GetEnumDescription fetches their text from the Resources.External resources at the current
 * culture. Members 5 to 13 have no description, so they come back as their own names, such as
 * "PENDING".
 */
namespace ESPORT.Enums
{
  public enum DDState
  {
    [EnumResourceDescription("N/A", typeof(Resources.External))]
    None = 0,
    [EnumResourceDescription("ReferenciaParaPagamentoAindaNaoProcessada", typeof(Resources.External))]
    // ReSharper disable once InconsistentNaming
    CurrentForPay = 1,
    [EnumResourceDescription("SituacaoRegularizada", typeof(Resources.External))]
    CurrentPaid = 2,
    [EnumResourceDescription("FalhaNoPagamento", typeof(Resources.External))]
    // ReSharper disable once InconsistentNaming
    FailedForPay = 3,
    [EnumResourceDescription("FalhaNoPagamento_NadaPorPagar_", typeof(Resources.External))]
    // ReSharper disable once InconsistentNaming
    FailedNoPay = 4,
    /// <summary>
    /// These members have no attribute, so their description is the member name.
    /// </summary>
    INVALID = 5,
    OK = 6,
    PAYED = 7,
    PENDING = 8,
    SDD_Direct_Debit_cancelled = 9,
    SDD_Direct_Debit_pending = 10,
    SDD_Direct_Debit_processed = 11,
    SDD_Direct_Debit_resolved = 12,
    SDD_Direct_Debit_sent = 13,
  }

}
