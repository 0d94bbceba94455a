/*
 * Describes a document type together with its area id and name, its application code, and its
 * service code and name.
 */
namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpTipoDoc
  {
    public int IdTpDocum { get; set; }
    public string TpDocum { get; set; }
    public int TpDoc { get; set; }
    public int IdArea { get; set; }
    public string Area { get; set; }
    public string CodAplic { get; set; }
    public string CodServico { get; set; }
    public string Servico { get; set; }
  }
}
