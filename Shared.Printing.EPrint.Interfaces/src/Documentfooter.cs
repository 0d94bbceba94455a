/*
 * Holds a document's totals and tax amounts as plain decimals, which read as zero when never set,
 * plus the total written out in words.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public class Documentfooter
    {
        public decimal iliquidoDocumento { get; set; }
        public decimal descontoDocumento { get; set; }
        public decimal totalDocumento { get; set; }
        public decimal ivaISentoDocumento { get; set; }
        public decimal ivaReduzidoDocumento { get; set; }
        public decimal ivaIntermedioDocumento { get; set; }
        public decimal ivaNormalDocumento { get; set; }
        public decimal ivaOutrosDocumento { get; set; }
        public decimal ivaTotalDocumento { get; set; }
        /// <summary>
        /// Read-only and recomputed on every get from totalDocumento via Extenso_Valor, so it
        /// always follows later changes to the total.
        /// </summary>
        public string valorPorExtenso
        {
            get
            {
                return Utils.Utilities.SharedGlobalization.Extenso_Valor(totalDocumento);
            }
        }
    }
}
