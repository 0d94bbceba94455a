/*
 * Holds one detail line of a document. Amounts are nullable decimals, so a missing price,
 * quantity, rate, discount or fine stays null instead of reading as zero; Header carries these as
 * its DocumentDetail array.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public class Documentdetail
    {
        public string descricao { get; set; }
        public string unidade { get; set; }
        public decimal? iva { get; set; }
        public string ivaDescricao { get; set; }
        public decimal? preco { get; set; }
        public decimal? descontoValor { get; set; }
        public decimal? quantidade { get; set; }
        public decimal? valor { get; set; }
        public decimal? descontoPercentagem { get; set; }
        public decimal? descontoQuantidade { get; set; }
        public decimal? multa { get; set; }
        public string observacoes { get; set; }
    }
}
