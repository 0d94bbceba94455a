/*
 * Holds a document id, a name, a DULPDF string and a raw byte array.
 */
namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpPDF64
  {
    public int IdDoc { get; set; }
    public string Name { get; set; }
    public string DULPDF { get; set; }
    public byte[] Bytes { get; set; }
  }
}
