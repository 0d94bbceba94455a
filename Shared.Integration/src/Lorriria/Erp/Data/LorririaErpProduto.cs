/*
 * Describes a product: its unit price as a non-nullable decimal, the article it maps to by id and
 * code, its application code and further code fields.
 */
namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpProduto
  {
    public int IdProduto { get; set; }
    public string CodProduto { get; set; }
    public string Produto { get; set; }
    public decimal VUnitProduto { get; set; }
    public int IdArtProduto { get; set; }
    public string CodArtProduto { get; set; }
    public string CodAplic { get; set; }
    public string TpGesProduto { get; set; }
    public string CodGesProduto { get; set; }
    public int AbateProduto { get; set; }
  }
}
