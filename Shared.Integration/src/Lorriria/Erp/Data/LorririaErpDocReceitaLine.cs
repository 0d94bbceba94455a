/*
 * One line of a revenue document. Its amount fields are nullable decimals, so a missing quantity,
 * price, rate or total stays distinct from zero, while the id fields read as 0 when unset.
 */
namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpDocReceitaLine
  {
    public int IdLinha { get; set; }
    public int Ordem { get; set; }
    public int IdArtigo { get; set; }
    public int IdProduto { get; set; }
    public string Descricao { get; set; }
    public decimal? Quantidade { get; set; }
    public decimal? ValUnit { get; set; }
    public int IdDesc { get; set; }
    public decimal? TaxaDesc { get; set; }
    public decimal? TaxaIVA { get; set; }
    public decimal? QtdDesc { get; set; }
    public decimal? ValorDesc { get; set; }
    public int SomaValor { get; set; }
    public decimal? Total { get; set; }
  }
}
