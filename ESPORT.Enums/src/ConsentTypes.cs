/*
 * Lists the consent kinds, numbered from zero in declaration order, so inserting a member anywhere
 * but the end shifts every later value.
 */
namespace ESPORT.Enums
{
  /// <summary>
  /// Labels come from the External resources; a missing key shows as "[[key]]".
  /// </summary>
  public enum ConsentTypes
  {
    [EnumResourceDescription("RecolhaDeDados", typeof(Resources.External))]
    Recolha,
    [EnumResourceDescription("ProcessamentoDeDados", typeof(Resources.External))]
    Processamento,
    [EnumResourceDescription("DivulgacaoDeDados", typeof(Resources.External))]
    Divulgacao,
    [EnumResourceDescription("EnvioDeComunicacoes", typeof(Resources.External))]
    Comunicacao,
    [EnumResourceDescription("PARQConsents", typeof(Resources.External))]
    PARQ,
    [EnumResourceDescription("CertificadoDigitalCovid19", typeof(Resources.External))]
    CertificadoCovid,
    [EnumResourceDescription("Outros", typeof(Resources.External))]
    Outros,
    [EnumResourceDescription("Cookies", typeof(Resources.External))]
    Cookies,
    /// <summary>
    /// These last three members carry no resource attribute, so GetEnumDescription falls back to
    /// the member name, such as "Estrageiro".
    /// </summary>
    EnvioInformacaoPontoSituacaoAutomatico,
    Estrageiro,
    RemarketingCommunications,
  }

}
