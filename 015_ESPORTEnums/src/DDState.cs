namespace ESPORT.Enums
{
  public enum DDState
  {
    /// <summary>
    /// Labels are resource keys looked up in External; a missing key shows as "[[key]]".
    /// </summary>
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
    FailedNoPay = 4
  }

}
